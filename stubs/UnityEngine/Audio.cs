// Stand-in for the Unity engine (not the engine itself): audio sources play silently for their clip's length.
namespace UnityEngine
{
    /// <summary>
    /// A sound (blank: a name and a length).
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays a clip: it is playing from Play until Stop, or until the clip's length has passed unless looped.
    /// </summary>
    public class AudioSource : Behaviour
    {
        double startTime;
        double pausedAt = -1;
        bool played;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float spatialBlend { get; set; }
        public float maxDistance { get; set; } = 500f;

        public bool isPlaying
        {
            get { return played && pausedAt < 0 && (loop || Engine.now - startTime < clip.length); }
        }

        public void Play()
        {
            played = clip != null;
            startTime = Engine.now;
            pausedAt = -1;
        }

        public void Stop() { played = false; }

        public void Pause()
        {
            if (isPlaying)
                pausedAt = Engine.now;
        }

        public void UnPause()
        {
            if (pausedAt >= 0)
            {
                startTime += Engine.now - pausedAt;
                pausedAt = -1;
            }
        }
    }

    /// <summary>
    /// Where the scene is heard from.
    /// </summary>
    public class AudioListener : Behaviour
    {
    }
}
