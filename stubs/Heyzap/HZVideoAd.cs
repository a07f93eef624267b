// Stand-in for the ad network SDK's video ads (namespace Heyzap): a fetched video is shown once and printed.
using UnityEngine;

namespace Heyzap
{
    public static class HZVideoAd
    {
        private static bool loaded;
        private static int shownCount;

        public static void Fetch()
        {
            if (!loaded)
                Debug.Log("[Ads] video fetched");
            loaded = true;
        }

        public static void Show()
        {
            if (!loaded)
            {
                Debug.Log("[Ads] no video loaded");
                return;
            }
            loaded = false;
            shownCount++;
            Debug.Log("[Ads] video ad #" + shownCount + " shown");
        }
    }
}
