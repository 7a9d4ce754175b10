using UnityEngine;

/// <summary>
/// Save load mono behaviour.
/// </summary>
public abstract class BaseSaveLoadMonoBehaviour: MonoBehaviour, ISaveLoad
{
    /// <summary>
    /// Raises the save handler event.
    /// </summary>
    public abstract void OnSaveHandler();

    /// <summary>
    /// Raises the load handler event.
    /// </summary>
    public abstract void OnLoadHandler();

    /// <summary>
    /// Subscribe mono behaviour.
    /// </summary>
    public virtual void Subscribe()
    {
        // Subscribing to both events means a load broadcast overwrites this object's state
        // whenever the manager raises it, not only at start.
        Container.SaveLoadManager.OnSaveGame += OnSaveHandler; 
        Container.SaveLoadManager.OnLoadGame += OnLoadHandler;
    }

    /// <summary>
    /// UnSubscribe mono behaviour.
    /// </summary>
    public virtual void Unsubscribe()
    {
        Container.SaveLoadManager.OnSaveGame -= OnSaveHandler; 
        Container.SaveLoadManager.OnLoadGame -= OnLoadHandler;
    }

    /// <summary>
    /// Raises the destroy event and unsubscribes.
    /// </summary>
    protected virtual void OnDestroy()
    {
        // Unsubscribing here stops the manager's events from calling back into a destroyed object.
        Unsubscribe();
        Debug.Log(gameObject.name + " unsubscribed!");
    }
}
