using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's ads: a banner, an interstitial that is requested ahead and shown when one is loaded,
/// and a reward video loaded at start for a won level.
/// </summary>
public class adsJD : MonoBehaviour
{
    string gameId = "1234567";
    bool testMode = true;
    string interstitial = "video";
    string rewardedVideo = "rewardedVideo";
    string banner = "banner";

    void Awake()
    {
        Advertisement.Initialize(gameId, testMode);
        Advertisement.Load(rewardedVideo);
    }

    public void requestInterstitialAd()
    {
        Advertisement.Load(interstitial);
    }

    public void showInterstitialAd()
    {
        if (Advertisement.IsReady(interstitial))
        {
            Advertisement.Show(interstitial);
        }
    }

    public void showBannerAd()
    {
        Advertisement.Banner.Show(banner);
    }

    public void showRewardVideoAd()
    {
        if (Advertisement.IsReady(rewardedVideo))
        {
            Advertisement.Show(rewardedVideo);
        }
    }
}
