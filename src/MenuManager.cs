using UnityEngine;

/// <summary>
/// The pause menu.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public bool isPaused;
    public CanvasGroup menuCanvasGroup;

    /// <summary>
    /// Opens the pause menu, or closes it when open; sounds pause with it.
    /// </summary>
    public void OnESCPressed()
    {
        isPaused = !isPaused;
        Container.GameManager.Player.IsInMenu = isPaused;
        menuCanvasGroup.alpha = isPaused ? 1f : 0f;
        menuCanvasGroup.interactable = isPaused;
        if (isPaused)
            Container.AudioController.PauseAllSounds();
        else
            Container.AudioController.UnPauseAllSounds();
    }
}
