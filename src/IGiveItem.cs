/// <summary>
/// I give item.
/// </summary>
public interface IGiveItem
{
    /// <summary>
    /// Called with no argument, so the implementing object decides which item it gives.
    /// </summary>
    void GiveItem();
}
