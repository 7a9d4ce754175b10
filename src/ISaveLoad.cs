using UnityEngine;

/// <summary>
/// I save load.
/// </summary>
public interface ISaveLoad
{
    /// <summary>
    /// Raises the save handler event.
    /// </summary>
    void OnSaveHandler();

    /// <summary>
    /// Raises the load handler event.
    /// </summary>
    void OnLoadHandler();
}
