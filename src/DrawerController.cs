using UnityEngine;

namespace InDaMansion
{
    /// <summary>
    /// A drawer's close-up, shown while it is the player's current drawer.
    /// </summary>
    public class DrawerController : MonoBehaviour
    {
        public CanvasGroup canvasGroup;

        public void SetThisDrawerManagerAsCurrent()
        {
            SetShown(true);
        }

        public void DisableThisDrawerManager()
        {
            SetShown(false);
        }

        void SetShown(bool value)
        {
            canvasGroup.alpha = value ? 1f : 0f;
            canvasGroup.interactable = value;
        }
    }
}
