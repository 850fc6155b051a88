// Stand-in for the Unity engine (no Unity on these machines): simulated time, 1/60 s a frame.
namespace UnityEngine
{
    public static class Time
    {
        const float Step = 1f / Host.FramesPerSecond;
        // Time comparisons allow for the rounding of summed frame steps.
        internal const double Tolerance = 1e-5;

        internal static double timeAsDouble;
        static double realTime;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime { get; private set; } = Step;

        public static float time => (float)timeAsDouble;

        public static float realtimeSinceStartup => (float)realTime;

        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = Step * timeScale;
            timeAsDouble += deltaTime;
            realTime += Step;
        }

        internal static void Reset()
        {
            timeAsDouble = 0;
            realTime = 0;
            timeScale = 1f;
            frameCount = 0;
            deltaTime = Step;
        }
    }
}
