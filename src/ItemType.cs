/// <summary>
/// Item type.
/// </summary>
public enum ItemType
{
    /// <summary>
    /// Key is the first value, so an item field left unset reads as Key.
    /// </summary>
    Key,
    Note,
    Other,
    TortureTool
}
