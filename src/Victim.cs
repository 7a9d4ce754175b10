/*
 * Sets this object's Animator flag isAwake to true when a collider tagged MainCamera enters its 2D
 * trigger.
 */
using UnityEngine;

public class Victim : MonoBehaviour
{
    private Animator anim;

    private void Awake()
    {
        this.anim = GetComponent<Animator>();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("HI");
        if (collision.gameObject.tag == "MainCamera")
        {
            this.anim.SetBool("isAwake", true);
        }
    }
}
