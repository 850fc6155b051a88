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

    // What both ad kinds share: the ads available and the display listener.
    class AdUnit
    {
        public System.Action<string, string> listener;
        readonly HashSet<string> availableTags = new HashSet<string>();

        // Making an ad available fires "available".
        public void SetAvailable(string tag, bool available)
        {
            if (!available)
            {
                availableTags.Remove(tag);
                return;
            }

            availableTags.Add(tag);
            listener?.Invoke("available", tag);
        }

        public bool IsAvailable(string tag) => availableTags.Contains(tag);

        // Fires "show", the result if any, and "hide", and uses the ad up; "failed" when none is available.
        public void Show(string tag, string result)
        {
            if (!availableTags.Remove(tag))
            {
                listener?.Invoke("failed", tag);
                return;
            }

            listener?.Invoke("show", tag);
            if (result != null)
                listener?.Invoke(result, tag);
            listener?.Invoke("hide", tag);
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static readonly AdUnit unit = new AdUnit();

        public static void SetDisplayListener(AdDisplayListener displayListener) => unit.listener = (state, tag) => displayListener(state, tag);

        public static void Fetch()
        {
        }

        public static void SetAvailable(string tag, bool available) => unit.SetAvailable(tag, available);

        public static bool IsAvailable(string tag) => unit.IsAvailable(tag);

        public static void ShowWithOptions(HZShowOptions options) => unit.Show(options.Tag, null);
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static readonly AdUnit unit = new AdUnit();

        // Whether the next shown ad is watched to the end (set by the host or a test).
        public static bool completeNext = true;

        public static void SetDisplayListener(AdDisplayListener displayListener) => unit.listener = (state, tag) => displayListener(state, tag);

        public static void Fetch()
        {
        }

        public static void SetAvailable(string tag, bool available) => unit.SetAvailable(tag, available);

        public static void ShowWithOptions(HZIncentivizedShowOptions options) =>
            unit.Show(options.Tag, completeNext ? "incentivized_result_complete" : "incentivized_result_incomplete");
    }
}
