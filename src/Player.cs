/*
 * Drives a 2D character each frame: Update moves it horizontally from axis input, then hands mouse
 * and keyboard handling to the sibling PlayerInput. The flags CantMove, IsInDialog, IsInMenu and
 * IsInspecting gate movement and input, and their setters also reset the cursor and the inventory
 * canvas. Lamp state goes through the sibling PlayerLamp. Facing is flipped by negating the x
 * scale, which the wall raycast also uses as its direction. Four flags are written to and read
 * back from the save manager.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using InDaMansion;

/// <summary>
/// Awake needs a Rigidbody2D, SpriteRenderer, Animator, PlayerInput and PlayerLamp on this object
/// and a child named PlayerBox with a BoxCollider2D; the property setters below use PlayerInput and
/// PlayerLamp, so they must not run before Awake.
/// </summary>
public class Player : SaveLoadMonoBehaviour
{
    #region Vars
    /// <summary>
    /// Horizontal input in the smoothed axis range that becomes velocity each frame; setters, walls
    /// and animator states zero it so the character stops at once.
    /// </summary>
    float inputX;

    Rigidbody2D rb2D;

    /// <summary>
    /// Bounds of this child box give the front edge for the wall ray and the feet height for step
    /// sounds.
    /// </summary>
    BoxCollider2D bc2DPlayerBox;

    SpriteRenderer spriteRenderer;

    public Animator animator;

    bool wallAhead;

    public LayerMask wallLayer;

    bool hasLamp;
    /// <summary>
    /// The lamp canvas is shown or hidden through PlayerLamp before the field is stored, so loading
    /// a save through this property also restores the HUD.
    /// </summary>
    public bool HasLamp
    {
        get { return hasLamp; }
        set
        {
            PlayerLamp.SetLampCGActive(value);
            hasLamp = value;
        }
    }

    public PlayerInput PlayerInput { get; private set; }
    public PlayerLamp PlayerLamp { get; private set; }

    bool lookingBack;
    /// <summary>
    /// The animator is written only when the value changes, so assigning false every click costs
    /// nothing.
    /// </summary>
    public bool LookingBack
    {
        get { return lookingBack; }
        set
        {
            if (value != lookingBack)
            {
                lookingBack = value;
                animator.SetBool("look_back", lookingBack);
            }
        }
    }
    bool lookingUp;
    public bool LookingUp
    {
        get { return lookingUp; }
        set
        {
            if (value != lookingUp)
            {
                lookingUp = value;
                animator.SetBool("look_up", lookingUp);
            }
        }
    }

    /// <summary>
    /// Velocity x is inputX times this; for example inputX 0.5 and maxSpeed 2 give 1 unit per
    /// second.
    /// </summary>
    [SerializeField]
    float maxSpeed;

    /// <summary>
    /// CantMove is read only by HandleMovement; CantSelectObjects is read by PlayerInput to block
    /// selection and inventory keys.
    /// </summary>
    public bool CantMove { get; set; }
    public bool CantSelectObjects { get; set; }

    bool isInspecting;
    /// <summary>
    /// Any item being dragged (InventoryManager.from set) is put back and the inventory canvas is
    /// locked while inspecting. Entering stops walking and resets the cursor; leaving drops the
    /// selected object, which also resets the cursor.
    /// </summary>
    public bool IsInspecting
    {
        get { return isInspecting; }
        set
        {
            isInspecting = value;
            if (Container.InventoryManager != null)
            {
                if (InventoryManager.from != null)
                {
                    Container.InventoryManager.ReturnCurrentItemToSlot();
                }
                Container.InventoryManager.canvasGroup.interactable = !isInspecting;
                Container.InventoryManager.HideToolTip();
            }
            if (value)
            {
                inputX = 0f;
                PlayerInput.ResetCursor();
            }
            else
            {
                PlayerInput.DeselectCurrentInteractableObject();
            }
        }
    }

    bool isInDialog;
    /// <summary>
    /// Leaving a dialog runs mouse handling at once and clears both look poses; the lamp canvas is
    /// hidden during a dialog only when the player owns the lamp.
    /// </summary>
    public bool IsInDialog
    {
        get { return isInDialog; }
        set
        {
            isInDialog = value;
            if (isInDialog)
            {
                PlayerInput.ResetCursor();
            }
            else
            {
                PlayerInput.HandleMouseInput();
                this.LookingBack = false;
                this.LookingUp = false;
            }

            if (HasLamp)
            {
                PlayerLamp.SetLampCGActive(!isInDialog);
            }
        }
    }

    bool isInMenu;
    /// <summary>
    /// The cursor is reset on every assignment, and ResetCursor picks Default while this flag is
    /// set.
    /// </summary>
    public bool IsInMenu
    {
        get { return isInMenu; }
        set
        {
            isInMenu = value;
            if (Container.InventoryManager != null)
            {
                if (InventoryManager.from != null)
                {
                    Container.InventoryManager.ReturnCurrentItemToSlot();
                }
                if (Container.InventoryManager.canvasGroup != null)
                {
                    Container.InventoryManager.canvasGroup.interactable = !isInMenu;
                    Container.InventoryManager.HideToolTip();
                }
            }
            PlayerInput.ResetCursor();
        }
    }

    [SerializeField]
    DrawerController currentDrawerManager;
    /// <summary>
    /// Assigning disables the previous drawer controller and activates the new one, stopping the
    /// walk; assigning null only disables the old one. HandleMovement sets null when horizontal
    /// input arrives.
    /// </summary>
    public DrawerController CurrentDrawerManager
    {
        get { return currentDrawerManager; }
        set
        {
            if (currentDrawerManager != null)
            {
                currentDrawerManager.DisableThisDrawerManager();
            }
            currentDrawerManager = value;
            if (currentDrawerManager != null)
            {
                currentDrawerManager.SetThisDrawerManagerAsCurrent();
                inputX = 0f;
            }
        }
    }

    [SerializeField]
    AudioClip[] stepsClips;
    [SerializeField]
    AudioClip[] stepsReverbedClips;
    public bool useReverbedSteps;
    /// <summary>
    /// Id returned by SoundPlayer for the latest step, kept so the next step or a Flip can stop it.
    /// </summary>
    int lastStepPlayedID;
    [SerializeField]
    float maxSoundDistance = 3f;

    /// <summary>
    /// Flip changes this flag and the sign of localScale.x together, so the two stay in step.
    /// </summary>
    bool facingRight = true;
    public bool FacingRight
    {
        get { return facingRight; }
        // Only a change of value calls Flip, and Flip toggles the field itself.
        set
        {
            if (value != facingRight)
            {
                Flip();
            }
        }
    }

    public CacheRoom4IO room4PhotoEvent;

    /// <summary>
    /// Set after SetPlayerLamp queues the one-time lantern line, and saved so the line is not
    /// repeated after a load.
    /// </summary>
    public bool lampUsed;
    #endregion

    #region Base functions
    void Awake()
    {
        rb2D = GetComponent<Rigidbody2D>();
        bc2DPlayerBox = transform.FindChild("PlayerBox").GetComponent<BoxCollider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        PlayerInput = GetComponent<PlayerInput>();
        PlayerLamp = GetComponent<PlayerLamp>();
    }

    public override void OnSaveHandler()
    {
        // Keys carry the "Player." prefix; the same four keys are read in OnLoadHandler.
        Container.SaveLoadManager.SetBool("Player.facingRight", facingRight);
        Container.SaveLoadManager.SetBool("Player.hasLamp", hasLamp);
        Container.SaveLoadManager.SetBool("Player.lampUsed", lampUsed);
        Container.SaveLoadManager.SetBool("Player.useReverbedSteps", useReverbedSteps);
    }

    public override void OnLoadHandler()
    {
        // The current value is passed as the second argument. Restoring through Flip, not by
        // writing the field, keeps the scale in step with the flag.
        bool savedFacingRight = Container.SaveLoadManager.GetBool("Player.facingRight", facingRight);
        if (savedFacingRight != facingRight)
            Flip();

        this.HasLamp = Container.SaveLoadManager.GetBool("Player.hasLamp", hasLamp);
        lampUsed = Container.SaveLoadManager.GetBool("Player.lampUsed", lampUsed);
        useReverbedSteps = Container.SaveLoadManager.GetBool("Player.useReverbedSteps", useReverbedSteps);
    }

    void OnGUI()
    {
        GUIStyle style = new GUIStyle();
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = Screen.height * 2 / 100;
        style.normal.textColor = new Color(1f, 1f, 1f, 1f);
    }

    void Update()
    {
        // Movement runs first, then mouse, then keyboard, so both input handlers see the flags as
        // movement left them this frame.
        HandleMovement();
        PlayerInput.HandleMouseInput();
        PlayerInput.HandleKeyboardInput();
    }
    #endregion

    void HandleMovement()
    {

        // Movement runs only when no blocking flag is set; otherwise inputX is forced to 0.
        if (!CantMove && !IsInDialog && !IsInMenu && !IsInspecting)
        {
            // The raw axis cast to int is -1, 0 or 1 with no smoothing and tells whether a key is
            // held now.
            int currentInputX = (int)(Input.GetAxisRaw("Horizontal"));
            // The smoothed axis is read while a key is held or while inputX has not yet reached
            // zero. Once it is zero with no key held it stays zero, so a value zeroed elsewhere is
            // not revived by leftover smoothing.
            if (inputX != 0f || currentInputX != 0)
            {
                inputX = Input.GetAxis("Horizontal");
            }
            if (currentInputX != 0)
            {
                if (LookingBack)
                {
                    LookingBack = false;
                }
                // currentInputX is -1 or 1 here, so any horizontal press leaves the current
                // drawer.
                if (Mathf.Abs(currentInputX) > 0.3f && CurrentDrawerManager != null)
                {
                    CurrentDrawerManager = null;
                }
                // In a state tagged player_wtf a press only refreshes the cursor; in a state
                // tagged CantMove the input is dropped.
                if (animator.GetCurrentAnimatorStateInfo(0).IsTag("player_wtf"))
                {
                    PlayerInput.ResetCursor();
                }
                else if (animator.GetCurrentAnimatorStateInfo(0).IsTag("CantMove"))
                {
                    inputX = 0f;
                }
            }
        }
        else
        {
            inputX = 0f;
        }

        // Flips only when the input direction disagrees with facing; zero input never flips.
        if ((inputX > 0f && !FacingRight) ||
            (inputX < 0f && FacingRight))
        {
            Flip();
        }

        // The ray starts at the front edge of PlayerBox (right edge for positive scale, left
        // otherwise) at body height and reaches 0.05 units forward, hitting only wallLayer.
        float playerXAtSide = transform.localScale.x >= 0.0f ?  bc2DPlayerBox.bounds.max.x : bc2DPlayerBox.bounds.min.x;
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(playerXAtSide, transform.position.y), Vector2.right * transform.localScale.x, 0.05f, wallLayer.value);
        Debug.DrawRay(new Vector2(playerXAtSide, transform.position.y), Vector2.right  * transform.localScale.x, Color.red, 0.05f);

        wallAhead = hit.collider != null;

        // A wall within 0.05 units stops the walk before velocity is set.
        if (wallAhead)
        {
            inputX = 0f;
        }

        // The animator gets the speed, but velocity is applied only while the current state is
        // tagged walking, so transitions do not slide the body.
        animator.SetFloat("isWalking", Mathf.Abs(inputX));
        if (!animator.GetCurrentAnimatorStateInfo(0).IsTag("walking"))
        {
            inputX = 0f;
        }

        // Vertical velocity is kept, so falling is not affected.
        rb2D.velocity = new Vector2(inputX * maxSpeed, rb2D.velocity.y);
    }

    void PlayStepSound()
    {
        // The previous step is stopped and a random clip is picked from the reverbed or dry set;
        // Random.Range with ints excludes the upper bound, so the chosen array needs at least one
        // clip.
        Container.SoundPlayer.StopPlayingClip(lastStepPlayedID);
        AudioClip[] usedRunClips = useReverbedSteps ? stepsReverbedClips : stepsClips;
        lastStepPlayedID = 
            Container.SoundPlayer.PlayAudioClip3D(usedRunClips[UnityEngine.Random.Range(0, usedRunClips.Length)], 
                                                  new Vector3(transform.position.x,
                                                              transform.position.y - bc2DPlayerBox.bounds.extents.y,
                                                              transform.position.z),
                                                  maxSoundDistance, 
                                                  1f, 
                                                  false);
    }

    //Player interaction methods
    public void Flip()
    {
        // Negating the x scale mirrors the sprite and child colliders; the step sound is cut so it
        // does not carry over the turn.
        Container.SoundPlayer.StopPlayingClip(lastStepPlayedID);
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
        facingRight = !facingRight;
    }

    public void SetWTFed()
    {
        // PlayerInput fires this trigger when the cursor turns to Cross after a rejected item.
        animator.SetTrigger("wtfed");
    }

    public void SetMansionIntro()
    {
        animator.SetTrigger("mansion_intro");
    }

    public void SetPlayerLamp(bool value)
    {
        // Without the lamp nothing happens. This only sets the lamp_on animator bool; the light
        // itself changes through EnablePlayerLamp and DisablePlayerLamp. The first use queues the
        // localized line sp_lantern_00 after 2 seconds.
        if(HasLamp)
        {
            animator.SetBool("lamp_on", value);
            if (!lampUsed)
            {
                Container.DialogManager.AddANewLineToDialogQueueWithDelay(Container.LanguageManager.GetTextValue("sp_lantern_00"), 2f);
                lampUsed = true;
            }
        } 
    }

    public void SwitchPlayerLamp()
    {
        // The new value is the inverse of PlayerLamp.IsEnabled, which changes only through
        // SetLampEnabled.
        SetPlayerLamp(!PlayerLamp.IsEnabled);
    }

    public void EnablePlayerLamp()
    {
        PlayerLamp.SetLampEnabled(true);
    }

    public void DisablePlayerLamp()
    {
        PlayerLamp.SetLampEnabled(false);
    }

    public void InvokeEvent(string eventName)
    {
        // Only the exact name room4PhotoEvent with an assigned target does anything; other names
        // are ignored.
        if (eventName == "room4PhotoEvent" && room4PhotoEvent != null)
        {
            room4PhotoEvent.InvokeEvent();
        }
    }
}
