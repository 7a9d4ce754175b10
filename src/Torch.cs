using UnityEngine;
using System.Collections;

/// <summary>
/// Torch.
/// </summary>
public class Torch : MonoBehaviour
{
    private GameObject fireLight;
    private Animator anim;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // The child must be named exactly "fireLight", otherwise Awake fails on the missing child.
        fireLight = transform.FindChild("fireLight").gameObject;
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Raises the trigger enter 2D event.
    /// </summary>
    /// <param name="collision">Collision.</param>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("HI");
        // Only the object tagged MainCamera lights the torch, so the camera needs a 2D trigger
        // collider that overlaps the torch.
        if (collision.gameObject.tag == "MainCamera")
        {
            // The switch-on is delayed; a leaving camera stops it (see OnTriggerExit2D).
            StartCoroutine(SetTorchActive(true));
        }
    }

    /// <summary>
    /// Raises the trigger exit 2D event.
    /// </summary>
    /// <param name="collision">Collision.</param>
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "MainCamera")
        {
            StopAllCoroutines();
            StartCoroutine(SetTorchActive(false));
        }
    }

    /// <summary>
    /// Sets the torch active.
    /// </summary>
    /// <returns>The torch active.</returns>
    /// <param name="val">If set to <c>true</c> value.</param>
    IEnumerator SetTorchActive(bool val)
    {
        // Only switching on is delayed by 0.1 seconds; switching off happens at once.
        if (val == true)
            yield return new WaitForSeconds(0.1f);

        fireLight.SetActive(val);
        // The Animator needs a bool parameter named "isBurn".
        anim.SetBool("isBurn", val);
    }
}
