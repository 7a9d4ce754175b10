///<summary>
/// Save game event handler.
///</summary>
public delegate void SaveGameEventHandler();
