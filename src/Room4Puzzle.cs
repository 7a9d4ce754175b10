/*
 * Tracks which item slots hold their correct item. When all do, it marks the puzzle done, stops
 * the music, takes the slots off the interactive layer and runs a timed chain: torch at 0.4
 * seconds, ghost sound at 1.2, skeleton animation at 4.8, music at 12.2. puzzleDone is saved under
 * the object's name; a loaded done puzzle only disables the slots and does not replay the chain.
 */
using UnityEngine;
using System.Collections.Generic;
using InDaMansion;

public class Room4Puzzle : SaveLoadMonoBehaviour
{
    public List<Room4Slot> room4Slots;
    public TorchIO leftTorch;
    public bool puzzleDone;
    public SkeletonIO skeletonIO;
    public string afterPuzzleAnswer;
    public AudioClip skeletonGhost;

    public override void OnSaveHandler()
    {
        Container.SaveLoadManager.SetBool(gameObject.name + ".puzzleDone", puzzleDone);
    }

    public override void OnLoadHandler()
    {
        puzzleDone = Container.SaveLoadManager.GetBool(gameObject.name + ".puzzleDone", puzzleDone);
        if(puzzleDone)
        {
            foreach(Room4Slot slot in room4Slots)
            {
                slot.slot.gameObject.layer = Tags.defaultLayer;
            }
        }
    }

    public void SetHasCorrectItemOnSlot(SlotRoom4IO slot, bool value)
    {
        // The slot must be in the list; Find returns null otherwise and the assignment throws.
        room4Slots.Find(x => x.slot == slot).hasCorrectItem = value;

        // An empty list counts as all correct.
        bool allSlotsCorrect = true;
        foreach (Room4Slot s in room4Slots)
        {
            if (!s.hasCorrectItem)
            {
                allSlotsCorrect = false;
                break;
            }
        }

        if(allSlotsCorrect)
        {
            puzzleDone = true;
            Container.GameManager.StopMusic();
            Invoke("OnTorches", 0.4f);
            Invoke("PlayGhostSound", 1.2f);
            foreach(Room4Slot s in room4Slots)
            {
                s.slot.gameObject.layer = Tags.defaultLayer;
            }
        }
    }

    public void OnTorches()
    {
        leftTorch.SetLight(true);
    }

    public void PlayGhostSound()
    {
        Container.SoundPlayer.PlayAudioClip2D(skeletonGhost, 1f, false);
        Invoke("PlaySkeletonPuzzleAnim", 3.6f);
        Invoke("ResumeMusic", 11f);
    }

    public void ResumeMusic()
    {
        Container.GameManager.StartPlayRoom4Sound();
    }

    public void PlaySkeletonPuzzleAnim()
    {
        skeletonIO.PlayPuzzleDoneAnim();
    }
}

/// <summary>
/// Pairs a slot with its correctness flag so the list can be filled in the inspector.
/// </summary>
[System.Serializable]
public class Room4Slot
{
    public SlotRoom4IO slot;
    public bool hasCorrectItem;
}
