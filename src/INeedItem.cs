using UnityEngine;

/// <summary>
/// I need item.
/// </summary>
public interface INeedItem
{
    /// <summary>
    /// Uses the item to Object and returns false if object don`t need this item.
    /// </summary>
    bool UseItem(Item item);

    /// <summary>
    /// Raises the item needed event.
    /// </summary>
    void OnItemNeeded();
}
