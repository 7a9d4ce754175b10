/*
 * Runs a step-by-step tutorial by showing one GameObject from tutorialParts at a time, chosen by
 * currentPart. StartTutorial enters the sequence, and StartLampTutorial jumps to the final step.
 * StartCurrentPart sets each step up by locking the player, outlining objects or switching layers,
 * and EndCurrentPart undoes that and calls MoveToNextPart. Steps end on Invoke timers, on key
 * presses watched in Update, or on outside calls to EndCurrentPart. TutorialEnabledUpdated aborts
 * a running tutorial and restores the player and the object layers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tutorial controller.
/// </summary>
public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Ordered step objects; MoveToNextPart hides the current one before showing the next.
    /// </summary>
    public List<GameObject> tutorialParts;

    /// <summary>
    /// -1 means not started, so StartTutorial proceeds only from this value and the first advance
    /// lands on index 0.
    /// </summary>
    public int currentPart = -1;
    
    /// <summary>
    /// Objects of the first room whose layers steps 2 and 7 switch; null entries are skipped when
    /// ioLayer is restored.
    /// </summary>
    public List<GameObject> ioInRoom1;
    public GameObject mirror;
    public GameObject door;
    public GameObject rag;
    
    /// <summary>
    /// True from a start call until step 8 or 9 ends; TutorialEnabledUpdated acts only while it is
    /// set.
    /// </summary>
    private bool tutorialing = false;
    /// <summary>
    /// Guards for steps 0 and 9, so one key press schedules EndCurrentPart once; StartCurrentPart
    /// clears them.
    /// </summary>
    private bool adInvoked=false;
    private bool fInvoked = false;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        
    }

    /// <summary>
    /// Starts the tutorial.
    /// </summary>
    public void StartTutorial()
    {
        if (currentPart != -1)
            return;

        MoveToNextPart();
        tutorialing = true;
    }

    /// <summary>
    /// Starts the lamp tutorial.
    /// </summary>
    public void StartLampTutorial()
    {
        tutorialing = true;
        // Forces the index to 8 so the lines below hide step 8 and show step 9, without
        // MoveToNextPart's tutorialEnable check.
        currentPart = 8;

        if (currentPart >= 0)
            tutorialParts[currentPart].SetActive(false);
        currentPart++;
        tutorialParts[currentPart].SetActive(true);

        StartCurrentPart();
    }

    /// <summary>
    /// Updates the tutorial.
    /// </summary>
    void Update()
    {
        if (currentPart == 0 && adInvoked == false)
        {
            // Any left or right key ends step 0 one second later.
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                Invoke("EndCurrentPart", 1f);
                adInvoked = true;
            }
        }
        // Step 9, entered from StartLampTutorial, ends 0.3 s after F is pressed.
        if (currentPart == 9 && fInvoked == false)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                Invoke("EndCurrentPart", 0.3f);
                fInvoked = true;
            }
        }
    }

    /// <summary>
    /// Moves to next part of tutorial.
    /// </summary>
    public void MoveToNextPart()
    {
        // Advances only while a next index exists: with 10 parts and currentPart 9, 10 > 10 fails
        // and nothing changes.
        if (tutorialParts.Count > (currentPart + 1))
        {
            if (currentPart >= 0)
                tutorialParts[currentPart].SetActive(false);
            // With the tutorial disabled, the current step is still hidden but the index stays, so
            // no later step starts.
            if (SavableValues.tutorialEnable.Value == true)
            {
                currentPart++;
                tutorialParts[currentPart].SetActive(true);

                StartCurrentPart();
            }
        }
    }

    /// <summary>
    /// Tutorial enabled updated.
    /// </summary>
    public void TutorialEnabledUpdated()
    {
        // Runs only for a tutorial in progress that has just been disabled.
        if (tutorialing == true && SavableValues.tutorialEnable.Value == false)
        {
            Container.GameManager.Player.CantMove = false;
            Container.GameManager.Player.CantSelectObjects = false;
            Container.GameManager.StartPlayIntroSound();
            tutorialParts[currentPart].SetActive(false);

            adInvoked = true;
            fInvoked = true;
            mirror.transform.FindChild("outline").gameObject.SetActive(false);
            door.transform.FindChild("outline").gameObject.SetActive(false);
            if(rag != null)
                rag.transform.FindChild("outline").gameObject.SetActive(false);

            // Returns every remaining room object to ioLayer, undoing the defaultLayer moves made
            // during the steps.
            foreach (GameObject item in ioInRoom1)
            {
                if (item != null)
                {
                    item.gameObject.layer = Tags.ioLayer;
                }
            }
        }
    }

    /// <summary>
    /// Starts the current part, depends on current part.
    /// </summary>
    public void StartCurrentPart()
    {
        switch (currentPart)
       {
            // Step 0 blocks object selection and waits for the movement keys checked in Update.
            case 0:
                adInvoked = false;
                Container.GameManager.Player.CantSelectObjects = true;
                break;
            // Step 1 also freezes movement for 5 s; its end lifts both locks.
            case 1:
                Container.GameManager.Player.CantMove = true;
                Invoke("EndCurrentPart", 5f);
                break;
            // The mirror keeps its layer and gets an outline, while every other room object drops
            // to defaultLayer. Steps 2, 4, 5 and 6 set no timer and wait for an outside
            // EndCurrentPart call.
            case 2:
                foreach (GameObject item in ioInRoom1)
                {
                    if (item == mirror)
                        mirror.transform.FindChild("outline").gameObject.SetActive(true);
                    else
                        item.gameObject.layer = Tags.defaultLayer;

                }
                break;
            case 3:
                Invoke("EndCurrentPart", 3f);
                break;
            // Steps 4 to 6 each outline one object and put it on ioLayer.
            case 4:
                door.transform.FindChild("outline").gameObject.SetActive(true);
                door.layer = Tags.ioLayer;
                break;
            case 5:
                rag.transform.FindChild("outline").gameObject.SetActive(true);
                rag.layer = Tags.ioLayer;
                break;
            case 6:
                mirror.transform.FindChild("outline").gameObject.SetActive(true);
                mirror.layer = Tags.ioLayer;
                break;
            // Restores all room objects to ioLayer, starts intro music at 1.7 s and ends the step
            // at 3.5 s.
            case 7:
                foreach (GameObject item in ioInRoom1)
                {
                    if (item != null)
                    {
                        item.gameObject.layer = Tags.ioLayer;
                    }
                }
                Invoke("EndCurrentPart", 3.5f);
                Invoke("PlayIntroMusic", 1.7f);
                break;
            case 8:
                Invoke("EndCurrentPart", 3.5f);
                break;
            case 9:
               fInvoked = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Plays the intro music.
    /// </summary>
    public void PlayIntroMusic()
    {
        Container.GameManager.StartPlayIntroSound();
    }

    /// <summary>
    /// Ends the current part, depends on current part.
    /// </summary>
    public void EndCurrentPart()
    {
        switch (currentPart)
       {
            case 0:
                MoveToNextPart();
                break;
            case 1:
                Container.GameManager.Player.CantSelectObjects = false;
                Container.GameManager.Player.CantMove = false;
                MoveToNextPart();
                break;
            case 2:
                mirror.transform.FindChild("outline").gameObject.SetActive(false);
                mirror.layer = Tags.defaultLayer;
                MoveToNextPart();
                break;
            case 3:
                MoveToNextPart();
                break;
            case 4:
                door.transform.FindChild("outline").gameObject.SetActive(false);
                door.layer = Tags.defaultLayer;
                MoveToNextPart();
                break;
            case 5:
                // Step 5 hides its object at once and advances a second later.
                tutorialParts[currentPart].SetActive(false);
                Invoke("MoveToNextPart", 1f);
                break;
            case 6:
                mirror.transform.FindChild("outline").gameObject.SetActive(false);
                MoveToNextPart();
                break;
            case 7:
                MoveToNextPart();
                break;
            // Steps 8 and 9 close the tutorial without advancing.
            case 8:                
            case 9:
                tutorialParts[currentPart].SetActive(false);
                tutorialing = false;
                break;
            default:
                break;
        }
    }
}
