// Stand-in for the ad network that AdControl shows ads through. No ad is fetched: an ad shows at
// once and reports it was watched to the end, unless a test's own call set NextResult.
using System;
using UnityEngine;

namespace AdNetwork
{
    public enum AdResult
    {
        Watched,
        Skipped,
        Failed
    }

    public static class Ads
    {
        /// <summary>How the next ad ends; it goes back to Watched once that ad has shown.</summary>
        public static AdResult NextResult = AdResult.Watched;

        public static void ShowInterstitial(string placement, Action onClosed, Action onFailed)
        {
            Show("interstitial", placement, onClosed, onClosed, onFailed);
        }

        public static void ShowRewarded(string placement, Action onWatched, Action onSkipped, Action onFailed)
        {
            Show("rewarded", placement, onWatched, onSkipped, onFailed);
        }

        static void Show(string kind, string placement, Action onWatched, Action onSkipped, Action onFailed)
        {
            AdResult result = NextResult;
            NextResult = AdResult.Watched;
            Debug.Log("ad: " + kind + " " + placement + " " + result);
            (result == AdResult.Watched ? onWatched : result == AdResult.Skipped ? onSkipped : onFailed)();
        }
    }
}
