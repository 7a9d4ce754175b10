/// <summary>
/// Interactive object state.
/// </summary>
public enum IOState
{
    /// <summary>
    /// Each value matches one interaction interface: inspect, use, give item or move.
    /// </summary>
    Inspect,
    Use,
    GiveItem,
    Move
}
