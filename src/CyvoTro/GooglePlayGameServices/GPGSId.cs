/*
 * Maps leaderboard and achievement enum values to their string ids, using two dictionaries that
 * the static constructor builds.
 */
namespace CyvoTro.GooglePlayGameServices
{
    using System.Collections.Generic;

    public static partial class GPGSId
    {
        public enum Leaderboard
        {
            TOP_BAJRANGIS,
        }

        static Dictionary<Leaderboard, string> mLeaderboards;
        /// <summary>
        /// The runtime runs this before any static member is first used, so both dictionaries exist
        /// before any lookup.
        /// </summary>
        static GPGSId()
        {
            mLeaderboards = new Dictionary<Leaderboard, string>
            {
                {Leaderboard.TOP_BAJRANGIS, "YOUR_LEADERBOARD_ID"},
            };
            mAchievements = new Dictionary<Achievement, string>();
        }

        public static string GetLeaderboardId(Leaderboard lb_)
        {
            string id_ = null;
            // TryGetValue avoids the exception an indexer throws on a missing key. An enum value
            // without an entry yields null.
            return mLeaderboards.TryGetValue(lb_, out id_) ? id_ : null;
        }

        static Dictionary<Achievement, string> mAchievements;

        public static string GetAchievementId(Achievement ach_)
        {
            string id_ = null;
            return mAchievements.TryGetValue(ach_, out id_) ? id_ : null;
        }
    }
}
