/*
 * Turns mouse and keyboard input into player actions and keeps the hardware cursor in step. Player
 * calls HandleMouseInput and then HandleKeyboardInput each frame. Mouse handling raycasts under
 * the pointer to select the interactive object whose trigger box the player stands in. A click
 * then interacts with it or, when an inventory item is on the cursor, offers that item.
 * ResetCursor derives the cursor from the player flags, the item cursor and the selected object's
 * state, and the CurrentCursorType setter touches the hardware cursor only when the type changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerInput : MonoBehaviour
{
    public LayerMask interactiveObjectsLayerMask;

    /// <summary>
    /// Item has no texture here; SetItemCursor supplies the image for that type.
    /// </summary>
    enum CursorTypes
    {
        Default,
        Inspect,
        Use,
        Pick,
        Cross,
        Move,
        Item
    }

    CursorTypes currentCursorType;
    CursorTypes CurrentCursorType
    {
        get
        {
            return currentCursorType;
        }
        // Because of the early return, the Cross case fires the wtfed trigger only once each time
        // the cursor enters Cross. The Item case leaves the image to SetItemCursor. The field is
        // stored after the switch.
        set
        {
            if (value == currentCursorType)
                return;

            switch (value)
            {
                case CursorTypes.Default:
                    Cursor.SetCursor(cursorDefault, cursorDefaultHotspot, CursorMode.Auto);
                    break;
                case CursorTypes.Inspect:
                    Cursor.SetCursor(cursorInspect, cursorInspectHotspot, CursorMode.Auto);
                    break;
                case CursorTypes.Use:
                    Cursor.SetCursor(cursorUse, cursorUseHotspot, CursorMode.Auto);
                    break;
                case CursorTypes.Pick:
                    Cursor.SetCursor(cursorPick, cursorPickHotspot, CursorMode.Auto);
                    break;
                case CursorTypes.Cross:
                    player.SetWTFed();
                    Cursor.SetCursor(cursorCross, cursorCrossHotspot, CursorMode.Auto);
                    break;
                case CursorTypes.Move:
                    Cursor.SetCursor(cursorMove, cursorMoveHotspot, CursorMode.Auto);
                    break;
                case CursorTypes.Item:
                    break;
                default:
                    Debug.Log("Not implemented cursor type");
                    break;
            }

            currentCursorType = value;
        }
    }

    /// <summary>
    /// Result of the latest point raycast under the mouse.
    /// </summary>
    RaycastHit2D hit;

    /// <summary>
    /// The selected object; it is set only while the player stands in its trigger box and cleared
    /// through DeselectCurrentInteractableObject.
    /// </summary>
    [SerializeField]
    InteractiveObject currentInteractiveObject;

    Player player;

     void Awake()
    {
        // Runs before player is assigned; Default is the first value and so the field's default,
        // and the setter returns early without reaching player.
        CurrentCursorType = CursorTypes.Default;
        player = GetComponent<Player>();
    }

    #region cursor icons
    public Texture2D cursorDefault;
    public Vector2 cursorDefaultHotspot;

    public Texture2D cursorInspect;
    public Vector2 cursorInspectHotspot;

    public Texture2D cursorUse;
    public Vector2 cursorUseHotspot;

    public Texture2D cursorPick;
    public Vector2 cursorPickHotspot;

    public Texture2D cursorCross;
    public Vector2 cursorCrossHotspot;

    public Texture2D cursorMove;
    public Vector2 cursorMoveHotspot;
    #endregion
    
    /// <summary>
    /// The position of a key in this list is the slot index; for example the third key tries slot
    /// 2.
    /// </summary>
    public List<KeyCode> inventoryBinds;
    /// <summary>
    /// Slot keys are blocked by the player flags; F, Escape and Space are checked whatever the
    /// flags.
    /// </summary>
    public void HandleKeyboardInput()
    {
        //inventory binds
        if (!player.CantSelectObjects && !player.IsInspecting && !player.IsInDialog && !player.IsInMenu)
        {
            for (int i = 0; i < inventoryBinds.Count; i++)
            {
                if (Input.GetKeyDown(inventoryBinds[i]))
                {
                    Container.InventoryManager.TryToGetItemFromSlot(i);
                }
            }
        }

        //player lamp
        if (Input.GetKeyDown(KeyCode.F))
        {
            player.SwitchPlayerLamp();
        }

        //esc
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // While inspecting, Escape closes only when the inspect canvas is interactive and the
            // game is not paused; otherwise it does nothing and never reaches the menu. The return
            // skips the Space check, so one frame cannot close twice.
            if (player.IsInspecting)
            {
                if (Container.InspectManager.inspectObjectsCanvasGroup.interactable && !Container.MenuManager.isPaused)
                {
                    Container.InspectManager.CloseCurrentInspectObject();
                    return;
                }
            }
            else if (InventoryManager.itemCursor)
            {
                // With an item on the cursor, Escape puts the item back instead of opening the
                // menu.
                Container.InventoryManager.ReturnCurrentItemToSlot();
            }
            else
            {
                Container.MenuManager.OnESCPressed();
            }
        }

        //space
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (player.IsInspecting && Container.InspectManager.inspectObjectsCanvasGroup.interactable && !Container.MenuManager.isPaused)
            {
                Container.InspectManager.CloseCurrentInspectObject();
            }
        }
    }

    /// <summary>
    /// Gated by the same four flags; the IsInDialog setter also calls this when a dialog ends.
    /// </summary>
    public void HandleMouseInput()
    {
        if (!player.CantSelectObjects && !player.IsInspecting && !player.IsInDialog && !player.IsInMenu)
        {
            // Hover selection runs first, so a click acts on the object selected this frame.
            HandleMouseOverInteractableObjects();
            if (Input.GetMouseButtonDown(0))
            {
                if (currentInteractiveObject != null)
                {
                    // Objects on the nrio layer do not turn the player toward them when clicked.
                    if (currentInteractiveObject.gameObject.layer != Tags.nrioLayer)
                    {
                        if ((currentInteractiveObject.transform.position.x > transform.position.x && !player.FacingRight) ||
                            (currentInteractiveObject.transform.position.x < transform.position.x && player.FacingRight))
                        {
                            player.Flip();
                        }
                    }
                    if (!InventoryManager.itemCursor)
                    {
                        // While the cursor shows Cross after a rejected item, clicks are ignored
                        // until ResetCursor changes it. The look pose comes from the object's
                        // interactLookType.
                        if (CurrentCursorType != CursorTypes.Cross)
                        {
                            if (currentInteractiveObject.interactLookType == InteractLookType.Default)
                            {
                                player.LookingBack = false;
                                player.LookingUp = false;
                            }
                            else if (currentInteractiveObject.interactLookType == InteractLookType.Up)
                            {
                                player.LookingBack = false;
                                player.LookingUp = true;
                            }
                            else if (currentInteractiveObject.interactLookType == InteractLookType.Back)
                            {
                                player.LookingUp = false;
                                // Back only looks back when the horizontal distance is within 30%
                                // of the object's sprite width; for example width 2 allows up to
                                // 0.6 units.
                                float distanceX = Mathf.Abs(currentInteractiveObject.transform.position.x - player.transform.position.x);
                                if (distanceX <= 0.3 * currentInteractiveObject.spriteRenderer.bounds.size.x)
                                {
                                    player.LookingBack = true;
                                }
                                else
                                {
                                    player.LookingBack = false;
                                }
                            }
                            // The cursor is reset after interacting because the object's state may
                            // have changed.
                            currentInteractiveObject.Interact();
                            ResetCursor();

                        }
                    }
                    else
                    {
                        if (InventoryManager.from == null)
                        {
                            // An item cursor with no source slot cannot be handled, so this
                            // throws.
                            throw new Exception("Inventory.from == null, but itemCursor = true");
                        }
                        // Objects implementing INeedItem get the dragged item; if UseItem returns
                        // false, or the object takes no items, the item goes back and the cursor
                        // shows Cross, which also plays the wtfed animation.
                        if (currentInteractiveObject is INeedItem)
                        {
                            INeedItem itemNeeder = currentInteractiveObject as INeedItem;
                            if (!itemNeeder.UseItem(InventoryManager.from.CurrentItem))
                            {
                                Container.InventoryManager.ReturnCurrentItemToSlot();
                                CurrentCursorType = CursorTypes.Cross;
                            }
                            else
                            {
                                ResetCursor();
                            }
                        }
                        else
                        {
                            Container.InventoryManager.ReturnCurrentItemToSlot();
                            CurrentCursorType = CursorTypes.Cross;
                        }
                    }

                }
            }

            // Scrolling up moves the slots left, down moves them right, and zero does nothing.
            if (Input.GetAxis("Mouse ScrollWheel") > 0f)
            {
                Container.InventoryManager.MoveSlotsLeft();
            }
            else if (Input.GetAxis("Mouse ScrollWheel") < 0f)
            {
                Container.InventoryManager.MoveSlotsRight();
            }
        }
    }

    void HandleMouseOverInteractableObjects()
    {
        // A zero-length ray at the mouse's world point works as a point test against the layer
        // mask.
        hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 0f, interactiveObjectsLayerMask.value);

        if (hit)
        {
            InteractiveObject currentCheckedInteractiveObject = hit.transform.GetComponent<InteractiveObject>();

            // Hovering the already-selected object changes nothing; a new object is selected only
            // if the player is in its trigger box, otherwise the selection is dropped.
            if (currentInteractiveObject != currentCheckedInteractiveObject && currentCheckedInteractiveObject != null)
            {
                if (currentCheckedInteractiveObject.IsPlayerInTriggerBox())
                {
                    DeselectCurrentInteractableObject();
                    currentInteractiveObject = currentCheckedInteractiveObject;
                    currentInteractiveObject.SetSelected(true);
                    // A held item keeps its cursor.
                    if (!InventoryManager.itemCursor)
                    {
                        ResetCursor();
                    }
                }
                else
                {
                    DeselectCurrentInteractableObject();
                }
            }
        }
        else
        {
            DeselectCurrentInteractableObject();
        }

        // The selection is also dropped when the player walks out of range while the pointer stays
        // on the object.
        if (currentInteractiveObject != null)
        {
            if (!currentInteractiveObject.IsPlayerInTriggerBox())
            {
                DeselectCurrentInteractableObject();
            }
        }
    }

    /// <summary>
    /// The cursor is reset even when nothing was selected.
    /// </summary>
    public void DeselectCurrentInteractableObject()
    {
        if (currentInteractiveObject != null)
        {
            currentInteractiveObject.SetSelected(false);
            currentInteractiveObject = null;
        }

        ResetCursor();
    }

    /// <summary>
    /// Priority: any blocking flag gives Default; an item cursor is left unchanged; a selected
    /// object picks by its state; otherwise Default. An unknown state leaves the previous cursor.
    /// </summary>
    public void ResetCursor()
    {
        if (player.IsInspecting || player.IsInDialog || player.IsInMenu)
        {
            CurrentCursorType = CursorTypes.Default;
            return;
        }

        if (!InventoryManager.itemCursor)
        {
            if (currentInteractiveObject != null)
            {
                switch (currentInteractiveObject.state)
                {
                    case IOState.Inspect:
                        CurrentCursorType = CursorTypes.Inspect;
                        break;
                    case IOState.Use:
                        CurrentCursorType = CursorTypes.Use;
                        break;
                    case IOState.GiveItem:
                        CurrentCursorType = CursorTypes.Pick;
                        break;
                    case IOState.Move:
                        CurrentCursorType = CursorTypes.Move;
                        break;
                    default:
                        Debug.Log("Not implemented cursor for iostate");
                        break;
                }
            }
            else
            {
                CurrentCursorType = CursorTypes.Default;
            }
        }
    }

    public void SetItemCursor(Texture2D cursor, Vector2 hotspot, CursorMode cursorMode)
    {
        // Setting the type to Item first means a later Default or other type differs and redraws
        // the hardware cursor; the image is set directly so repeated calls still change it.
        CurrentCursorType = CursorTypes.Item;

        // The texture centre is always the hotspot; the hotspot and cursorMode arguments are ignored.
        Cursor.SetCursor(cursor, new Vector2(cursor.width / 2, cursor.height / 2), CursorMode.Auto);
    }
}
