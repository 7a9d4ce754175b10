using UnityEngine;
using UnityEngine.Events;

namespace InDaMansion
{
    /// <summary>
    /// Room 4's photo cache; the photo animation's event reaches it through the player.
    /// </summary>
    public class CacheRoom4IO : MonoBehaviour
    {
        public UnityEvent onPhotoEvent = new UnityEvent();

        public void InvokeEvent()
        {
            onPhotoEvent.Invoke();
        }
    }
}
