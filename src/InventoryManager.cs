using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The carried items, shown in a row of slots that scrolls when there are more items than slots; an
/// item taken from a slot is held on the cursor.
/// </summary>
public class InventoryManager : MonoBehaviour
{
    public static bool itemCursor;
    public static InventorySlot from;

    public CanvasGroup canvasGroup;
    public GameObject toolTip;
    public List<InventorySlot> slots = new List<InventorySlot>();

    List<Item> items = new List<Item>();
    int firstShownItem;

    void Awake()
    {
        // A new scene starts with nothing held.
        itemCursor = false;
        from = null;
    }

    /// <summary>
    /// Puts the item after the others, so into the first free slot.
    /// </summary>
    public void AddItem(Item item)
    {
        items.Add(item);
        ShowItemsInSlots();
    }

    public void TryToGetItemFromSlot(int slotIndex)
    {
        if (slotIndex >= slots.Count || slots[slotIndex].CurrentItem == null)
            return;
        // A slot of its own holds the taken item, so that the wheel does not change what a click uses.
        from = new InventorySlot { CurrentItem = slots[slotIndex].CurrentItem };
        itemCursor = true;
        Texture2D texture = from.CurrentItem.cursorTexture;
        Container.GameManager.Player.PlayerInput.SetItemCursor(texture, new Vector2(texture.width / 2, texture.height / 2), CursorMode.Auto);
    }

    public void ReturnCurrentItemToSlot()
    {
        itemCursor = false;
        from = null;
        Container.GameManager.Player.PlayerInput.ResetCursor();
    }

    public void MoveSlotsLeft()
    {
        if (firstShownItem > 0)
        {
            firstShownItem--;
            ShowItemsInSlots();
        }
    }

    public void MoveSlotsRight()
    {
        if (firstShownItem + slots.Count < items.Count)
        {
            firstShownItem++;
            ShowItemsInSlots();
        }
    }

    public void HideToolTip()
    {
        toolTip.SetActive(false);
    }

    void ShowItemsInSlots()
    {
        for (int i = 0; i < slots.Count; i++)
            slots[i].CurrentItem = firstShownItem + i < items.Count ? items[firstShownItem + i] : null;
    }
}

/// <summary>
/// One inventory slot and the item it shows.
/// </summary>
[System.Serializable]
public class InventorySlot
{
    public Item CurrentItem { get; set; }
}
