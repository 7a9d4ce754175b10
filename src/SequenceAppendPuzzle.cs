/*
 * Keeps the last symbols up to keyCorrect's length, dropping the oldest; for key "ABC", inputs A,
 * A, B, C end at "ABC" and fire OnKeyCorrect once.
 */
using UnityEngine;
using UnityEngine.Events;

public class SequenceAppendPuzzle : MonoBehaviour
{
    public string keyCorrect;
    [SerializeField]
    string keyCurrent;

    public UnityEvent OnKeyCorrect;
    bool onKeyCorrectInvoked;

    public void AppendSymbolToKey (string s)
    {
        keyCurrent += s;

        if(keyCurrent.Length > keyCorrect.Length)
        {
            keyCurrent = keyCurrent.Remove(0, 1);
        }

        if (keyCurrent == keyCorrect && !onKeyCorrectInvoked)
        {
            onKeyCorrectInvoked = true;
            OnKeyCorrect.Invoke();
        }
    }
}
