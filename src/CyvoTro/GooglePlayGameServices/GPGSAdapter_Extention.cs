/*
 * Extension overloads let callers name a leaderboard or achievement by enum instead of by string.
 * Each looks up the string id through GPGSId and passes it to the adapter's string-taking method,
 * so an enum value with no mapping arrives there as null.
 */
namespace CyvoTro.GooglePlayGameServices
{

    internal static class GPGSAdapter_Extention
    {
        public static void ShowLeaderboardUI
            (this GPGSAdapter adapter, GPGSId.Leaderboard leaderboardId_)
        {
            adapter.ShowLeaderboardUI(GPGSId.GetLeaderboardId(leaderboardId_));
        }

        public static void SetDefaultLeaderboardForUI
            (this GPGSAdapter adapter, GPGSId.Leaderboard leaderboardId_)
        {
            adapter.SetDefaultLeaderboardForUI(GPGSId.GetLeaderboardId(leaderboardId_));
        }

        public static void SubmitLeaderboardScore(this GPGSAdapter adapter, GPGSId.Leaderboard leaderboardId_, long score_)
        {
            adapter.SubmitLeaderboardScore(GPGSId.GetLeaderboardId(leaderboardId_), score_);
        }

        public static void UnlockAchievement(this GPGSAdapter adapter, GPGSId.Achievement achievementId_)
        {
            adapter.UnlockAchievement(GPGSId.GetAchievementId(achievementId_));
        }
    }
}
