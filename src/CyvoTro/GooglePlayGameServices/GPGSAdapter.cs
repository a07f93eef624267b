namespace CyvoTro.GooglePlayGameServices
{
    using UnityEngine;
    using GooglePlayGames;
    using Analytics;

    /// <summary>
    /// Sign-in, leaderboards and achievements through the play games platform, which it makes the
    /// active social platform. IDs are raw strings here; GPGSAdapter_Extention takes GPGSId enums.
    /// </summary>
    public class GPGSAdapter : MonoSingleton<GPGSAdapter>
    {
        void Awake()
        {
            PlayGamesPlatform.Activate();
        }

        public bool Authenicated
        {
            get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
        }

        /// <summary>
        /// Login(false) is the silent sign-in, which only succeeds for a player who signed in
        /// before; Login(true) asks the player to sign in.
        /// </summary>
        public void Login(bool interactive)
        {
            PlayGamesPlatform.Instance.Authenticate(null, !interactive);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
            PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI(leaderboardId);
        }

        public void SubmitLeaderboardScore(string leaderboardId, long score)
        {
            PlayGamesPlatform.Instance.ReportScore(score, leaderboardId, null);
        }

        public void UnlockAchievement(string achievementId)
        {
            PlayGamesPlatform.Instance.UnlockAchievement(achievementId, null);
        }
    }
}
