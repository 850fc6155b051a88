// Stand-in for the haptics plugin (a device feature): haptics are available, and what was played is kept in a list.
using System.Collections.Generic;

public static class HapticPlugin
{
    public enum Type
    {
        impact_light,
        notification_error
    }

    // Every haptic played, in order (for the tests).
    public static readonly List<Type> played = new List<Type>();

    public static bool IsHapticAvailable() => true;

    public static void Play(Type type) => played.Add(type);
}
