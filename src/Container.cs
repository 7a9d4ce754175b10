/*
 * Each service property runs FindObjectOfType on every access, so nothing is cached and a scene
 * without that component yields null. The audio controller is kept in a static field instead and
 * replaced whenever the AudioPresenter found differs from the one it was built with. SoundPlayer
 * and MusicPlayer return that same instance cast to each interface.
 */
using UnityEngine;
using Audio;

/// <summary>
/// Finds the active scene's services; every script reaches them through here.
/// </summary>
public static class Container
{
    static AudioController audioController;

    public static GameManager GameManager { get { return Object.FindObjectOfType<GameManager>(); } }
    public static SaveLoadManager SaveLoadManager { get { return Object.FindObjectOfType<SaveLoadManager>(); } }
    public static DialogManager DialogManager { get { return Object.FindObjectOfType<DialogManager>(); } }
    public static LanguageManager LanguageManager { get { return Object.FindObjectOfType<LanguageManager>(); } }
    public static InventoryManager InventoryManager { get { return Object.FindObjectOfType<InventoryManager>(); } }
    public static InspectManager InspectManager { get { return Object.FindObjectOfType<InspectManager>(); } }
    public static MenuManager MenuManager { get { return Object.FindObjectOfType<MenuManager>(); } }

    /// <summary>
    /// One controller for the scene's AudioPresenter; a new scene's presenter gets a new one.
    /// </summary>
    public static IAudioController AudioController
    {
        get
        {
            AudioPresenter presenter = Object.FindObjectOfType<AudioPresenter>();
            // This covers the first access and a new scene alike; the old controller's sources are
            // stopped and destroyed before the replacement is built.
            if (audioController == null || audioController.Presenter != presenter)
            {
                if (audioController != null)
                    audioController.Dispose();
                audioController = new AudioController(presenter);
            }
            return audioController;
        }
    }

    public static ISoundPlayer SoundPlayer { get { return (ISoundPlayer)AudioController; } }
    public static IMusicPlayer MusicPlayer { get { return (IMusicPlayer)AudioController; } }
}
