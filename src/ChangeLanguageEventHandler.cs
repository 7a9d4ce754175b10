/// <summary>
/// Change language event handler delegate.
/// </summary>
public delegate void ChangeLanguageEventHandler();
