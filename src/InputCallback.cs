/// <summary>
/// Input callback.
/// </summary>
public delegate void InputCallback(string s);
