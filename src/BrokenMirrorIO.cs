using UnityEngine;

/// <summary>
/// A mirror to inspect, which the shadow breaks.
/// </summary>
public class BrokenMirrorIO : InspectIO
{
    public void BrokeMirror()
    {
        GetComponent<Animator>().SetTrigger("broke");
    }
}
