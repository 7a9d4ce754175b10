using UnityEngine;

/// <summary>
/// Save load mono behaviour. You can save your data in save event. At load you already have your data
/// </summary>
public abstract class SaveLoadMonoBehaviour : BaseSaveLoadMonoBehaviour
{
    /// <summary>
    /// Raises the start event. And subscribes to managers events.
    /// </summary>
    protected virtual void Start()
    {
        // Subscribe comes before the first load so a save raised later in the frame still reaches
        // this object.
        Subscribe();
        // State is read once at start, so saved data must already be in the manager before this
        // object starts.
        OnLoadHandler();
    }

    /// <summary>
    /// Subscribe this instance.
    /// </summary>
    public override void Subscribe()
    {
        // Only saving is subscribed; the load event never calls this object after start.
        Container.SaveLoadManager.OnSaveGame += OnSaveHandler; 
    }

    /// <summary>
    /// UnSubscribe this instance.
    /// </summary>
    public override void Unsubscribe()
    {
        Container.SaveLoadManager.OnSaveGame -= OnSaveHandler; 
    }
}
