// Stand-in for the Unity engine (no Unity on these machines): the console, through Host.Log.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.Log(Text(message));

        public static void LogError(object message) => Host.LogError(Text(message));

        static string Text(object message) => message?.ToString() ?? "Null";
    }
}
