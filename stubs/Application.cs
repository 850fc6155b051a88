// Stand-in for the Unity engine (no Unity on these machines): the app runs as an Android player.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static bool isEditor => false;
    }
}
