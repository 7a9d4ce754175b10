using UnityEngine;

/// <summary>
/// An object whose click shows its close-up.
/// </summary>
public class InspectIO : InteractiveObject, IInspectable
{
    public GameObject inspectObject;

    public void Inspect()
    {
        Container.InspectManager.ShowInspectObject(inspectObject);
    }
}
