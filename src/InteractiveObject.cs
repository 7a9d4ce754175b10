using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An object that the player hovers and clicks while standing in its trigger box; its state picks what a
/// click does.
/// </summary>
public abstract class InteractiveObject : MonoBehaviour
{
    public IOState state;
    public InteractLookType interactLookType;
    [HideInInspector]
    public SpriteRenderer spriteRenderer;

    /// <summary>
    /// Raised after each interaction; the scene wires it (the tutorial waits on it).
    /// </summary>
    public UnityEvent onInteract = new UnityEvent();

    bool playerInTriggerBox;

    protected virtual void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == Tags.player)
            playerInTriggerBox = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == Tags.player)
            playerInTriggerBox = false;
    }

    public bool IsPlayerInTriggerBox()
    {
        return playerInTriggerBox;
    }

    /// <summary>
    /// Shows or hides the highlight, the child "outline".
    /// </summary>
    public void SetSelected(bool value)
    {
        transform.FindChild("outline").gameObject.SetActive(value);
    }

    /// <summary>
    /// Runs the action of the current state, where the object has it (a slot only takes items).
    /// </summary>
    public void Interact()
    {
        switch (state)
        {
            case IOState.Inspect:
                (this as IInspectable)?.Inspect();
                break;
            case IOState.Use:
                (this as IUsable)?.Use();
                break;
            case IOState.GiveItem:
                (this as IGiveItem)?.GiveItem();
                break;
            case IOState.Move:
                (this as IMove)?.Move();
                break;
        }
        onInteract.Invoke();
    }
}
