using UnityEngine;

/// <summary>
/// An item lying in a room: a click puts it into the inventory and it is gone for good.
/// </summary>
public class ItemIO : SaveLoadInteractiveObject, IGiveItem
{
    public Item item;

    public void GiveItem()
    {
        Container.InventoryManager.AddItem(item);
        // Recorded at once, not on save: the object is gone by then.
        Container.SaveLoadManager.SetBool(gameObject.name + ".taken", true);
        Destroy(gameObject);
    }

    public override void OnSaveHandler()
    {
    }

    public override void OnLoadHandler()
    {
        if (Container.SaveLoadManager.GetBool(gameObject.name + ".taken", false))
            Destroy(gameObject);
    }
}
