using AdNetwork;
using UnityEngine.Events;

/// <summary>
/// Shows interstitial and rewarded ads through the ad network and reports how each one ended.
/// </summary>
public class AdControl : ControlsBase<AdControl>
{
    public void ShowIntAd(string id, UnityAction onClosed, UnityAction onFailed)
    {
        Ads.ShowInterstitial(id, () => onClosed(), () => onFailed());
    }

    /// <summary>onWatched runs only when the ad was watched to the end.</summary>
    public void ShowRwAd(string id, UnityAction onWatched, UnityAction onSkipped, UnityAction onFailed)
    {
        Ads.ShowRewarded(id, () => onWatched(), () => onSkipped(), () => onFailed());
    }
}
