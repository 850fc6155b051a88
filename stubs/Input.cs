// Stand-in for the Unity engine (no Unity on these machines): the pointer, fed by Host.
namespace UnityEngine
{
    public static class Input
    {
        static bool held, pressedSinceFrame, releasedSinceFrame, down, up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static bool GetMouseButton(int button) => button == 0 && (held || down);

        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        internal static void Press()
        {
            held = true;
            pressedSinceFrame = true;
        }

        internal static void Release()
        {
            held = false;
            releasedSinceFrame = true;
        }

        // The presses and releases since the last frame become this frame's edges.
        internal static void NextFrame()
        {
            down = pressedSinceFrame;
            up = releasedSinceFrame;
            pressedSinceFrame = releasedSinceFrame = false;
        }

        internal static void Reset()
        {
            held = pressedSinceFrame = releasedSinceFrame = down = up = false;
            mousePosition = Vector3.zero;
        }
    }
}
