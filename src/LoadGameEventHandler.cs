///<summary>
/// Load game event handler.
///</summary>
public delegate void LoadGameEventHandler();
