// Stand-in for the Heyzap ad SDK (no ad network here): an ad is available only when the host or a test says so.
using System.Collections.Generic;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int flags)
        {
        }
    }

    public class HZShowOptions
    {
        public string Tag = "default";
    }

    public class HZIncentivizedShowOptions : HZShowOptions
    {
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        // Every tag fetched, in order (for the tests).
        public static readonly List<string> fetches = new List<string>();

        static readonly HashSet<string> availableTags = new HashSet<string>();
        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        public static void Fetch() => Fetch("default");

        public static void Fetch(string tag) => fetches.Add(tag);

        // Making an ad available fires "available".
        public static void SetAvailable(string tag, bool available)
        {
            if (!available)
            {
                availableTags.Remove(tag);
                return;
            }

            availableTags.Add(tag);
            listener?.Invoke("available", tag);
        }

        public static bool IsAvailable(string tag) => availableTags.Contains(tag);

        // Fires "show" then "hide" and uses the ad up, or "failed" when none is available.
        public static void ShowWithOptions(HZShowOptions options)
        {
            string tag = options.Tag;
            if (!availableTags.Remove(tag))
            {
                listener?.Invoke("failed", tag);
                return;
            }

            listener?.Invoke("show", tag);
            listener?.Invoke("hide", tag);
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        // Whether the next shown ad is watched to the end (set by the host or a test).
        public static bool completeNext = true;

        // Every tag fetched, in order (for the tests).
        public static readonly List<string> fetches = new List<string>();

        static readonly HashSet<string> availableTags = new HashSet<string>();
        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        public static void Fetch() => Fetch("default");

        public static void Fetch(string tag) => fetches.Add(tag);

        // Making an ad available fires "available".
        public static void SetAvailable(string tag, bool available)
        {
            if (!available)
            {
                availableTags.Remove(tag);
                return;
            }

            availableTags.Add(tag);
            listener?.Invoke("available", tag);
        }

        public static bool IsAvailable(string tag) => availableTags.Contains(tag);

        // Fires "show", the result (complete, or incomplete when completeNext is false) and "hide", and uses
        // the ad up; fires "failed" when none is available.
        public static void ShowWithOptions(HZIncentivizedShowOptions options)
        {
            string tag = options.Tag;
            if (!availableTags.Remove(tag))
            {
                listener?.Invoke("failed", tag);
                return;
            }

            listener?.Invoke("show", tag);
            listener?.Invoke(completeNext ? "incentivized_result_complete" : "incentivized_result_incomplete", tag);
            listener?.Invoke("hide", tag);
        }
    }
}
