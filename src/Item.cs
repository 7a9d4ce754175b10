using UnityEngine;

/// <summary>
/// An inventory item: its ID, and the texture that shows on the cursor while it is held.
/// </summary>
[System.Serializable]
public class Item
{
    public string itemID;
    public Texture2D cursorTexture;
}
