using UnityEngine;
using Analytics;
using Heyzap;

/// <summary>
/// Shows the ads: an interstitial, or a rewarded video when one has been fetched. A video is
/// fetched on creation and again after each one shown.
/// </summary>
public class HeyZapAdapter : MonoSingleton<HeyZapAdapter>
{
    void Awake()
    {
        HZVideoAd.Fetch();
    }

    public void ShowHeyZap()
    {
        HZInterstitialAd.Show();
    }

    public void ShowHeyzapvideo()
    {
        HZVideoAd.Show();
        HZVideoAd.Fetch();
    }
}
