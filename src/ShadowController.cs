/*
 * Drives this object's Animator with the mirror_01 trigger and passes mirror-breaking requests to
 * the assigned BrokenMirrorIO.
 */
using UnityEngine;

public class ShadowController : MonoBehaviour
{
    private Animator anim;
    public BrokenMirrorIO mirror;

    private void Awake()
    {
        this.anim = GetComponent<Animator>();
    }

    public void StartMirror01Anim()
    {
        this.anim.SetTrigger("mirror_01");
    }

    public void BrokeMirror()
    {
        this.mirror.BrokeMirror();
    }
}
