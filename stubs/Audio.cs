// Stand-in for the Unity engine (no Unity on these machines): audio with no sound; a source holds what it is told.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        public float pitch = 1f;
        bool playing;

        // Every clip PlayOneShot was asked to play, in order (for the tests); a copy starts with none.
        [NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying => playing;

        public void Play() => playing = true;

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);

        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
    }
}
