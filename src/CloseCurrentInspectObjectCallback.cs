/// <summary>
/// Close current inspect object callback.
/// </summary>
public delegate void CloseCurrentInspectObjectCallback();
