/*
 * Runs a torch-order puzzle. Each lit torch appends its symbol to keyCurrent and its list index to
 * torchSequence. When the key reaches the length of key1Correct it is compared with both answers.
 * A first match schedules the matching dialog 0.5 seconds later and disables the trigger object,
 * and the dialog callback starts the cutscene coroutine. Any other full-length key puts out the
 * torches and clears both strings, and SubtractLastSymbol undoes one step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using InDaMansion;

public class Room3Puzzle : MonoBehaviour
{
    public string key1Correct;
    public string key2Correct;
    [SerializeField]
    string keyCurrent;
    [SerializeField]
    string torchSequence;
    public List<TorchRoom3IO> torches;
    bool onKey1CorrectInvoked;
    bool onKey2CorrectInvoked;
    public Room3Cutscene room3Cutscene;

    public string sp_onKey1Invoked;
    public string sp_onKey2Invoked;

    public GameObject trigger_gluhStena;

    public bool IsDone
    {
        // True once either answer has matched.
        get { return onKey1CorrectInvoked || onKey2CorrectInvoked; }
    }

    public void AppendSymbolToKey(string s, TorchRoom3IO torch)
    {
        // Other lit torches leave the interactive layer, so only the torch just lit stays
        // clickable.
        DisableAllEnabledTorchesExcept(torch);

        keyCurrent += s;
        torchSequence += torches.IndexOf(torch);

        // The check happens only at key1Correct's length, so key2Correct can match only if it is
        // as long.
        if (keyCurrent.Length == key1Correct.Length)
        {
            if (keyCurrent == key1Correct && !onKey1CorrectInvoked)
            {
                onKey1CorrectInvoked = true;
                // Invoke finds the method by its name string, so that name must match the method
                // below.
                Invoke("StartDialogOnKey1Correct", 0.5f);
                trigger_gluhStena.SetActive(false);
            }
            else if (keyCurrent == key2Correct && !onKey2CorrectInvoked)
            {
                onKey2CorrectInvoked = true;
                Invoke("StartDialogOnKey2Correct", 0.5f);
				trigger_gluhStena.SetActive(false);
            }
            else
            {
                // Both strings are cleared at once; the coroutine only puts the torches out 0.5
                // seconds later.
                StartCoroutine(OnKeyIncorrect());
                keyCurrent = string.Empty;
                torchSequence = string.Empty;
            }
        }
    }

    public void StartDialogOnKey1Correct()
    {
        Container.DialogManager.AddANewLineToDialogQueue(Container.LanguageManager.GetTextValue(sp_onKey1Invoked), () =>
        {
            StartCoroutine(OnKey1Correct());
        }, false);
    }

    public void StartDialogOnKey2Correct()
    {
        Container.DialogManager.AddANewLineToDialogQueue(Container.LanguageManager.GetTextValue(sp_onKey2Invoked), () =>
        {
            StartCoroutine(OnKey2Correct());
        }, false);
    }

    public void SubtractLastSymbol()
    {
        if(!string.IsNullOrEmpty(keyCurrent))
        {
            // Both strings lose one character, keeping one character per step.
            keyCurrent = keyCurrent.Remove(keyCurrent.Length - 1);
            torchSequence = torchSequence.Remove(torchSequence.Length - 1);
        }
        // The lookup reads one character, so it matches the appended index only while that index
        // is a single digit.
        if(!string.IsNullOrEmpty(torchSequence))
        {
            // Makes the torch now last in the sequence clickable again (the interactive layer) after
            // a step is undone.
            torches[torchSequence[torchSequence.Length - 1] - '0'].gameObject.layer = Tags.ioLayer;
        }
    }

    /// <summary>
    /// Starts the cutscene, burns every torch with Burn1, and puts them all out 5.2 seconds later.
    /// </summary>
    IEnumerator OnKey1Correct()
    {
        room3Cutscene.StartRoom3Cutscene();
        foreach (TorchRoom3IO torch in torches)
        {
            torch.Burn1();
        }
        yield return new WaitForSeconds(5.2f);
        foreach (TorchRoom3IO torch in torches)
        {
            torch.TurnOff();
        }
    }

    /// <summary>
    /// Same sequence as OnKey1Correct but with Burn2.
    /// </summary>
    IEnumerator OnKey2Correct()
    {
        room3Cutscene.StartRoom3Cutscene();

        foreach (TorchRoom3IO torch in torches)
        {
            torch.Burn2();
        }
        yield return new WaitForSeconds(5.2f);
        foreach (TorchRoom3IO torch in torches)
        {
            torch.TurnOff();
        }
    }

    IEnumerator OnKeyIncorrect()
    {
        foreach (TorchRoom3IO torch in torches)
        {
            // The default layer makes the torches unclickable while they go out.
            torch.gameObject.layer = Tags.defaultLayer;
        }

        yield return new WaitForSeconds(0.5f);

        foreach (TorchRoom3IO torch in torches)
        {
            torch.TurnOff();
        }
    }

    void DisableAllEnabledTorchesExcept(TorchRoom3IO except)
    {
        foreach (TorchRoom3IO torch in torches)
        {
            if (torch != except && torch.isBurn)
            {
                torch.gameObject.layer = Tags.defaultLayer;
            }
        }
    }
}
