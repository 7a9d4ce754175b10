/*
 * Tracks every clip it starts under an integer code, giving each clip a new GameObject with its
 * own AudioSource. Codes count up from 1 and are not reused by the same controller. A source's
 * volume is its channel volume, zero while that channel is disabled, times the proportion given at
 * play time, and every source is recomputed whenever a setting changes. Finished sources that are
 * not paused are destroyed at the start of the next play; stopping destroys at once, and an
 * unknown code is ignored.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Audio
{
    /// <summary>
    /// Plays each sound and music clip on an AudioSource of its own; sounds and music share one code space,
    /// so a music code can be stopped as a sound.
    /// </summary>
    public class AudioController : IAudioController, ISoundPlayer, IMusicPlayer
    {
        /// <summary>
        /// One record per code; paused keeps a paused source from being released as finished,
        /// because isPlaying is false while paused.
        /// </summary>
        class Playing
        {
            public AudioSource source;
            public bool music;
            public float volumeProportion;
            public bool paused;
        }

        readonly Dictionary<int, Playing> playing = new Dictionary<int, Playing>();
        int lastCode;
        bool soundEnabled = true, musicEnabled = true;
        float soundVolume = 1f, musicVolume = 1f;

        public AudioPresenter Presenter { get; private set; }

        public AudioController(AudioPresenter presenter)
        {
            Presenter = presenter;
        }

        public bool SoundEnabled { get { return soundEnabled; } set { soundEnabled = value; ApplyVolumes(); } }
        public bool MusicEnabled { get { return musicEnabled; } set { musicEnabled = value; ApplyVolumes(); } }
        public float SoundVolume { get { return soundVolume; } set { soundVolume = value; ApplyVolumes(); } }
        public float MusicVolume { get { return musicVolume; } set { musicVolume = value; ApplyVolumes(); } }

        public int PlayAudioClip2D(AudioClip clip, float volumeProportion = 1f, bool looped = false)
        {
            return Play(clip, volumeProportion, looped, false, null, 0f);
        }

        public int PlayAudioClip3D(AudioClip clip, Vector3 position, float maxSoundDistance, float volumeProportion = 1f,
            bool looped = false)
        {
            return Play(clip, volumeProportion, looped, false, position, maxSoundDistance);
        }

        public int PlayMusicClip(AudioClip clip, float volumeProportion = 1f)
        {
            return Play(clip, volumeProportion, true, true, null, 0f);
        }

        /// <summary>
        /// 3D plays put the source at the position with spatialBlend 1 and the given maxDistance;
        /// 2D plays leave it at the origin. The code is incremented before storing, so the first
        /// play returns 1.
        /// </summary>
        int Play(AudioClip clip, float volumeProportion, bool looped, bool music, Vector3? position, float maxDistance)
        {
            ReleaseEnded();
            GameObject go = new GameObject("AudioSource " + (lastCode + 1));
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = looped;
            if (position.HasValue)
            {
                go.transform.position = position.Value;
                source.spatialBlend = 1f;
                source.maxDistance = maxDistance;
            }
            Playing p = new Playing { source = source, music = music, volumeProportion = volumeProportion };
            playing[++lastCode] = p;
            ApplyVolume(p);
            source.Play();
            return lastCode;
        }

        public void StopPlayingClip(int audioCode)
        {
            if (playing.TryGetValue(audioCode, out Playing p))
            {
                p.source.Stop();
                Release(audioCode);
            }
        }

        public void StopPlayingMusicClip(int audioCode)
        {
            StopPlayingClip(audioCode);
        }

        public bool IsAudioClipCodePlaying(int audioCode)
        {
            return playing.TryGetValue(audioCode, out Playing p) && p.source.isPlaying;
        }

        public bool IsMusicClipCodePlaying(int audioCode)
        {
            return IsAudioClipCodePlaying(audioCode);
        }

        public void PausePlayingClip(int audioCode)
        {
            // Only a source that is actually playing is paused, so pausing twice or pausing a
            // finished code changes nothing.
            if (playing.TryGetValue(audioCode, out Playing p) && p.source.isPlaying)
            {
                p.source.Pause();
                p.paused = true;
            }
        }

        public void ResumeClipIfInPause(int audioCode)
        {
            if (playing.TryGetValue(audioCode, out Playing p) && p.paused)
            {
                p.source.UnPause();
                p.paused = false;
            }
        }

        /// <summary>
        /// Music entries are skipped, so music keeps playing while sounds are paused.
        /// </summary>
        public void PauseAllSounds()
        {
            foreach (int code in playing.Where(c => !c.Value.music).Select(c => c.Key).ToArray())
                PausePlayingClip(code);
        }

        public void UnPauseAllSounds()
        {
            foreach (int code in playing.Where(c => !c.Value.music).Select(c => c.Key).ToArray())
                ResumeClipIfInPause(code);
        }

        public void SetAudioListenerToPosition(Vector3 position)
        {
            Presenter.AudioListener.transform.position = position;
        }

        public void SetSourcePositionTo(int audioCode, Vector3 destinationPos)
        {
            if (playing.TryGetValue(audioCode, out Playing p))
                p.source.transform.position = destinationPos;
        }

        /// <summary>
        /// Releases every source.
        /// </summary>
        public void Dispose()
        {
            // Keys are copied first because StopPlayingClip removes entries from the dictionary.
            foreach (int code in playing.Keys.ToArray())
                StopPlayingClip(code);
        }

        void ApplyVolumes()
        {
            foreach (Playing p in playing.Values)
                ApplyVolume(p);
        }

        void ApplyVolume(Playing p)
        {
            // Music at volume 0.5 with a 0.8 proportion plays at 0.4; with music disabled it plays
            // at 0 but keeps its proportion for when it is enabled again.
            float volume = p.music ? (musicEnabled ? musicVolume : 0f) : (soundEnabled ? soundVolume : 0f);
            p.source.volume = volume * p.volumeProportion;
        }

        void ReleaseEnded()
        {
            // Looped sources keep playing until stopped, so in practice only one-shot clips that
            // have run out are released here.
            foreach (int code in playing.Where(c => !c.Value.paused && !c.Value.source.isPlaying).Select(c => c.Key).ToArray())
                Release(code);
        }

        void Release(int audioCode)
        {
            Object.Destroy(playing[audioCode].source.gameObject);
            playing.Remove(audioCode);
        }
    }
}
