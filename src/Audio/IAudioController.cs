/*
 * Declares three audio contracts: a disposable controller for sound and music on/off flags,
 * volumes and global pause/resume; a sound player for 2D or 3D clips; and a music player. Both
 * players start a clip, return an int code for it, and take that code back to stop, query, pause
 * or move it.
 */
using System;
using UnityEngine;

namespace Audio
{
    public interface IAudioController : IDisposable
    {
        bool SoundEnabled { get; set; }
        bool MusicEnabled { get; set; }
        float SoundVolume { get; set; }
        float MusicVolume { get; set; }

        void PauseAllSounds();
        void UnPauseAllSounds();
    }

    public interface ISoundPlayer
    {
        /// <summary>
        /// The returned int is the code the other members take as audioCode.
        /// </summary>
        int PlayAudioClip2D(AudioClip clip, float volumeProportion = 1f, bool looped = false);
        int PlayAudioClip3D(AudioClip clip, Vector3 position, float maxSoundDistance, float volumeProportion = 1f,
            bool looped = false);
        void StopPlayingClip(int audioCode);
        bool IsAudioClipCodePlaying(int audioCode);
        void SetAudioListenerToPosition(Vector3 position);
        void SetSourcePositionTo(int audioCode, Vector3 destinationPos);
    }

    public interface IMusicPlayer
    {
        int PlayMusicClip(AudioClip clip, float volumeProportion = 1f);

        void StopPlayingMusicClip(int audioCode);

        void PausePlayingClip(int audioCode);

        void ResumeClipIfInPause(int audioCode);

        bool IsMusicClipCodePlaying(int audioCode);
    }
}
