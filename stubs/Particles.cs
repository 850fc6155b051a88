// Stand-in for the Unity engine (no Unity on these machines): particle systems that only know whether they play.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying => playing;

        public void Play() => playing = true;

        public void Stop() => playing = false;
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}
