/// <summary>
/// Change value event handler.
/// </summary>
public delegate void ChangeValueEventHandler();
