using UnityEngine;

/// <summary>
/// Set active for anims.
/// </summary>
public class SetActiveForAnims : MonoBehaviour
{
    /// <summary>
    /// Sets the active true.
    /// </summary>
    public void SetActiveTrue()
    {
        // Public with no arguments so an animation event can call it by name.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets the active false.
    /// </summary>
    public void SetActiveFalse()
    {
        // Deactivating stops this object's own scripts too, so nothing after this runs on it.
        gameObject.SetActive(false);
    }

}
