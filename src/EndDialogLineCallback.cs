/// <summary>
/// End dialog line callback.
/// </summary>
public delegate void EndDialogLineCallback();
