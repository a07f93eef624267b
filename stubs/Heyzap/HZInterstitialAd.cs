// Stand-in for the ad network SDK's interstitial ads (namespace Heyzap): showing one prints it.
using UnityEngine;

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        private static int shownCount;

        public static void Show()
        {
            shownCount++;
            Debug.Log("[Ads] interstitial ad #" + shownCount + " shown");
        }
    }
}
