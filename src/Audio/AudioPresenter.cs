/*
 * Exposes an AudioListener reference as a public field on a component.
 */
using UnityEngine;


namespace Audio
{
    public class AudioPresenter:MonoBehaviour
    {
        public AudioListener AudioListener;
    }
} 
