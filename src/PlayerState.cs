/// <summary>
/// Player state.
/// </summary>
public enum PlayerState
{
    /// <summary>
    /// Acting is the first value, so a field of this type starts as Acting.
    /// </summary>
    Acting,
    Spectating
}
