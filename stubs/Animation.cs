// Stand-in for the Unity engine (no Unity on these machines): Animation and Animator hold what they were told to play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        // The name given to the last Play, "" for the default animation.
        public string lastPlayed = "";
        [SerializeField] bool playing;

        public bool isPlaying => playing;

        public bool Play() => Play("");

        public bool Play(string animation)
        {
            lastPlayed = animation;
            playing = true;
            return true;
        }

        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        // Not copied by Instantiate: a copy starts with fresh parameters, as in Unity.
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }
}
