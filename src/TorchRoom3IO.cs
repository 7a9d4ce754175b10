/*
 * Toggles a torch between lit and unlit, with a 3D sound when lit, and reports its letter to the
 * room puzzle until the puzzle is done. Using the item whose ID matches lights the torch.
 */
using UnityEngine;

public class TorchRoom3IO : InteractiveObject, IUsable, INeedItem
{
    public bool isBurn;
    private Animator anim;
    public Room3Puzzle room3puzzle;
    public string letter;

    public AudioClip burnSound;
    private int lastSoundPlayedID;
    public float maxSoundDistance = 3f;
    public string itemID;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void Use()
    {
        isBurn = !isBurn;
        if (isBurn)
        {
            PlayBurnSound();
        }
        anim.SetBool("isBurn", isBurn);
        // After the puzzle is done, toggling only changes the animation.
        if (!room3puzzle.IsDone)
        {
            // Lighting appends this torch's letter; putting it out removes the last symbol.
            if (isBurn)
                room3puzzle.AppendSymbolToKey(letter, this);
            else
                room3puzzle.SubtractLastSymbol();
        }
    }

    public void TurnOff()
    {
        isBurn = false;
        anim.SetBool("isBurn", false);
        gameObject.layer = Tags.ioLayer;
    }

    public void Burn1()
    {
        anim.SetTrigger("bigBurn1");
    }

    public void Burn2()
    {
        anim.SetTrigger("bigBurn2");
    }

    private void PlayBurnSound()
    {
        // Stops the previous burn clip first, so relighting quickly does not stack sounds.
        Container.SoundPlayer.StopPlayingClip(lastSoundPlayedID);
        lastSoundPlayedID = Container.SoundPlayer.PlayAudioClip3D(burnSound, transform.position, maxSoundDistance, 1f, false);
    }

    public bool UseItem(Item item)
    {
        // Returns false when the torch already burns, so the item cannot put it out.
        if (!isBurn && item.itemID == itemID)
        {
            OnItemNeeded();
            return true;
        }
        return false;
    }

    public void OnItemNeeded()
    {
        Use();
    }
}
