namespace InDaMansion
{
    /// <summary>
    /// A room 4 slot: it takes any item and tells its puzzle whether it was the right one.
    /// </summary>
    public class SlotRoom4IO : InteractiveObject, INeedItem
    {
        public Room4Puzzle room4Puzzle;
        public string correctItemID;

        Item placedItem;

        public bool UseItem(Item item)
        {
            placedItem = item;
            OnItemNeeded();
            return true;
        }

        public void OnItemNeeded()
        {
            room4Puzzle.SetHasCorrectItemOnSlot(this, placedItem.itemID == correctItemID);
        }
    }
}
