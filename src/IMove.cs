/// <summary>
/// I move.
/// </summary>
public interface IMove
{
    /// <summary>
    /// Takes no arguments, so the implementing object holds the move target.
    /// </summary>
    void Move();
}
