using UnityEngine;

/// <summary>
/// Speech on trigger enter 2D.
/// </summary>
public class SpeechOnTriggerEnter2D : SaveLoadMonoBehaviour
{
    public string speech_id;
    public bool speechInvoked;
    public AudioClip sound;
    public Transform soundPos;

    /// <summary>
    /// Raises the save handler event.
    /// </summary>
    public override void OnSaveHandler()
    {
        // The key comes from the object's name, so two objects with the same name share and
        // overwrite one saved flag.
        Container.SaveLoadManager.SetBool(gameObject.name+".speechInvoked",speechInvoked);
    }

    /// <summary>
    /// Raises the load handler event.
    /// </summary>
    public override void OnLoadHandler()
    {
        // The current field value is passed as the fallback, so a missing key keeps the Inspector
        // setting.
        speechInvoked = Container.SaveLoadManager.GetBool(gameObject.name + ".speechInvoked", speechInvoked);
    }

    /// <summary>
    /// Raises the trigger enter 2D event.
    /// </summary>
    /// <param name="other">Other.</param>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!speechInvoked && other.gameObject.tag == Tags.player)
        {
            // The speech waits for the clip length plus 0.3 seconds; a 2 second clip shows the
            // line after 2.3 seconds.
            Container.SoundPlayer.PlayAudioClip3D(sound, soundPos.position, 50, 1, false);
            Invoke("MakeSpeech", sound.length+0.3f);
            // Setting the flag right away makes later entries do nothing, even before the speech
            // appears.
            speechInvoked = true;
        }
    }

    /// <summary>
    /// Makes the speech.
    /// </summary>
    public void MakeSpeech()
    {
        Container.DialogManager.AddANewLineToDialogQueue(Container.LanguageManager.GetTextValue(speech_id), null, true);
    }
}
