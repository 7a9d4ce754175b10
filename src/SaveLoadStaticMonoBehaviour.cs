using UnityEngine;

/// <summary>
/// Save load static mono behaviour.
/// </summary>
public abstract class SaveLoadStaticMonoBehaviour : BaseSaveLoadMonoBehaviour
{
    /// <summary>
    /// Raises the start event.
    /// </summary>
    protected virtual void Start()
    {
        // Unlike SaveLoadMonoBehaviour, state is not read at start; it only changes when a load
        // event is raised.
        Subscribe();
    }
}
