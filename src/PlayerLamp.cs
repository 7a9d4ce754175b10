/*
 * Drives the lantern: a child light object named playerLamp and a HUD canvas named LampCanvas with
 * a background image and a fire animator. SetLampEnabled switches all of these and a sound
 * together and records IsEnabled. SetLampCGActive only shows or hides the HUD. Awake finds every
 * part by name, so the scene must contain them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerLamp : MonoBehaviour
{

    #region Vars

    GameObject playerLampGO;
    CanvasGroup lampCG;
    Light playerLampLight;
    Image lampBG;
    Animator fireAnim;

    public Sprite lampBG_ON;
    public Sprite lampBG_OFF;

    public AudioClip fireINSound;
    public AudioClip fireOUTSound;
    int currentSoundID;

    public bool IsEnabled { get; private set; }
    #endregion
    void Awake()
    {
        playerLampGO = transform.FindChild("playerLamp").gameObject;
        playerLampLight = playerLampGO.GetComponent<Light>();
        lampCG = GameObject.Find("LampCanvas").GetComponent<CanvasGroup>();
        lampBG = lampCG.transform.FindChild("bg").GetComponent<Image>();
        fireAnim = lampBG.transform.FindChild("fire").GetComponent<Animator>();

    }

    public void SetLampCGActive(bool val)
    {
            lampCG.alpha = val ? 1 : 0;
    }

    public void SetLampEnabled(bool val)
    {
        PlayFireSound(val);
        lampBG.sprite = val ? lampBG_ON : lampBG_OFF;
        fireAnim.SetBool("fireON", val);
        IsEnabled = val;
        playerLampGO.SetActive(val);
    }

    void PlayFireSound(bool IN)
    {
        // The previous fire sound is stopped so quick on/off switches do not overlap.
        Container.SoundPlayer.StopPlayingClip(currentSoundID);
        currentSoundID = Container.SoundPlayer.PlayAudioClip2D(IN ? fireINSound : fireOUTSound, 1f, false);
    }
}
