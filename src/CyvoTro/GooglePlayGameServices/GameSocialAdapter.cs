namespace CyvoTro.GooglePlayGameServices
{
    using UnityEngine;

    /// <summary>
    /// Holds the game's social adapter: the GPGSAdapter in the loaded scenes, or a persistent one
    /// created on first use.
    /// </summary>
    public static class GameSocialAdapter
    {
        private static GPGSAdapter sInstance;

        public static GPGSAdapter Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = Object.FindObjectOfType<GPGSAdapter>();
                    if (sInstance == null)
                    {
                        sInstance = new GameObject("GPGSAdapter").AddComponent<GPGSAdapter>();
                    }
                    Object.DontDestroyOnLoad(sInstance.gameObject);
                }
                return sInstance;
            }
        }
    }
}
