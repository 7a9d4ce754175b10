using UnityEngine;

/// <summary>
/// Shadow spawn trigger.
/// </summary>
public class ShadowSpawnTrigger : SaveLoadMonoBehaviour
{
    public bool speechInvoked;
    public Transform shadow;
    public Transform target;

    /// <summary>
    /// Raises the save handler event.
    /// </summary>
    public override void OnSaveHandler()
    {
        // The key comes from the object's name, so objects with the same name share one saved
        // flag.
        Container.SaveLoadManager.SetBool(gameObject.name+".speechInvoked",speechInvoked);
    }

    /// <summary>
    /// Raises the load handler event.
    /// </summary>
    public override void OnLoadHandler()
    {
        speechInvoked = Container.SaveLoadManager.GetBool(gameObject.name + ".speechInvoked", speechInvoked);
    }

    /// <summary>
    /// Raises the trigger enter 2D event.
    /// </summary>
    /// <param name="other">Other.</param>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!speechInvoked && other.gameObject.tag == Tags.player)
        {
            ShowShadow();
        }
    }

    /// <summary>
    /// Shows the shadow.
    /// </summary>
    void ShowShadow()
    {
        // The flag is set first so only the first player entry shows the shadow.
        speechInvoked = true;
        Transform player = Container.GameManager.Player.transform;
        // Only x follows the target, so the shadow keeps its own height and depth.
        shadow.position = new Vector3(target.position.x, shadow.position.y, shadow.position.z);
        // Copying the player's x scale makes the shadow face the same way as the player.
        shadow.localScale = new Vector3(player.localScale.x, shadow.localScale.y, shadow.localScale.z);
        shadow.gameObject.SetActive(true);
        // The shadow is shown for only 0.2 seconds.
        Invoke("HideShadow", 0.2f);
    }

    /// <summary>
    /// Hides the shadow.
    /// </summary>
    void HideShadow()
    {
        shadow.gameObject.SetActive(false);
    }
}
