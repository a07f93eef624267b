namespace CyvoTro.GooglePlayGameServices
{
    /// <summary>
    /// Holds the game's social adapter: the GPGSAdapter in the loaded scenes, or a persistent one
    /// created on first use.
    /// </summary>
    public static class GameSocialAdapter
    {
        public static GPGSAdapter Instance
        {
            get { return GPGSAdapter.Instance; }
        }
    }
}
