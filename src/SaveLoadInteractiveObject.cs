using UnityEngine;

/// <summary>
/// Save load interactive object. You can save your data in save event. At load you already have your data
/// </summary>
public abstract class SaveLoadInteractiveObject: InteractiveObject, ISaveLoad
{
    /// <summary>
    /// Raises the save handler event. Happens when game start saving (manual or from autosave event).
    /// </summary>
    public abstract void OnSaveHandler();

    /// <summary>
    /// Raises the load handler event. Happens when game loads.
    /// </summary>
    public abstract void OnLoadHandler();

    /// <summary>
    /// Awake mono behaviour.
    /// </summary>
    protected override void Awake()
    {
        // Kept as an override so subclasses chain to InteractiveObject's Awake through base.Awake.
        base.Awake();
    }

    /// <summary>
    /// Raises the start event. (Subscribe to managers events)
    /// </summary>
    protected virtual void Start()
    {
        // Same order as SaveLoadMonoBehaviour: subscribe to saves, then read saved state once.
        Subscribe();
        OnLoadHandler();
    }

    /// <summary>
    /// Subscribe this instance.
    /// </summary>
    public virtual void Subscribe()
    {
        // Load events are not subscribed, so a later load does not refresh this object.
        Container.SaveLoadManager.OnSaveGame += OnSaveHandler; 
    }

    /// <summary>
    /// UnSubscribe this instance.
    /// </summary>
    public virtual void Unsubscribe()
    {
        Container.SaveLoadManager.OnSaveGame -= OnSaveHandler; 
    }

    /// <summary>
    /// Raises the destroy event and unsubscribe.
    /// </summary>
    protected virtual void OnDestroy()
    {
        // Removing the handler keeps the manager from calling a destroyed object on the next save.
        Unsubscribe();
        Debug.Log(gameObject.name + " unsubscribed!");
    }
}
