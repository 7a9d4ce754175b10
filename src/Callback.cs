/// <summary>
/// Callback.
/// </summary>
public delegate void Callback();
