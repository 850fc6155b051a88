// Stand-in for Unity Ads (no ad network here): placements are ready only when the host or a test says so.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // The result the next shown ad reports (set by the host or a test).
        public static ShowResult nextResult = ShowResult.Finished;

        static readonly HashSet<string> readyPlacements = new HashSet<string>();

        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static void SetReady(string placement, bool ready)
        {
            if (ready)
                readyPlacements.Add(placement);
            else
                readyPlacements.Remove(placement);
        }

        public static bool IsReady(string placement) => readyPlacements.Contains(placement);

        // Reports at once: nextResult, or Failed when the placement is not ready.
        public static void Show(string placement, ShowOptions options)
        {
            ShowResult result = IsReady(placement) ? nextResult : ShowResult.Failed;
            options.resultCallback?.Invoke(result);
        }
    }
}
