// Stand-in for the Unity engine (no Unity on these machines): Animation holds whether it plays; Animator only takes its values.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        bool playing;

        public bool isPlaying => playing;

        public bool Play() => Play("");

        public bool Play(string animation)
        {
            playing = true;
            return true;
        }

        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }
    }
}
