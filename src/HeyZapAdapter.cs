using UnityEngine;
using Heyzap;

/// <summary>
/// Shows the ads: an interstitial, or a rewarded video when one has been fetched. A video is
/// fetched on creation and again after each one shown.
/// </summary>
public class HeyZapAdapter : MonoBehaviour
{
    private static HeyZapAdapter sInstance;

    // Finds the adapter in the loaded scenes or creates a persistent one.
    public static HeyZapAdapter Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<HeyZapAdapter>();
                if (sInstance == null)
                {
                    sInstance = new GameObject("HeyZapAdapter").AddComponent<HeyZapAdapter>();
                }
                DontDestroyOnLoad(sInstance.gameObject);
            }
            return sInstance;
        }
    }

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
        if (HZVideoAd.IsAvailable())
        {
            HZVideoAd.Show();
            HZVideoAd.Fetch();
        }
        else
        {
            Debug.Log("HeyZap: no video ready");
        }
    }
}
