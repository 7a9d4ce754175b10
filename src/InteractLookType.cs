/// <summary>
/// Interact look type.
/// </summary>
public enum InteractLookType
{
    /// <summary>
    /// Default is the first value, so a new field of this type starts as Default.
    /// </summary>
    Default,
    Back,
    Up
}
