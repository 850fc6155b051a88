// Stand-in for the GameAnalytics SDK (no analytics service here): design events are kept in a list.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        // Every design event, in order (for the tests).
        public static readonly List<string> designEvents = new List<string>();

        public static void NewDesignEvent(string eventName) => designEvents.Add(eventName);
    }
}
