// Stand-in for the sign-in and leaderboard SDK (namespace GooglePlayGames): a local player signs in,
// scores and achievements are kept in PlayerPrefs as the service would keep them online.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private const string PlayerKey = "GPGS.Player";
        private const string ScoresKey = "GPGS.Scores.";
        private const string AchievementsKey = "GPGS.Achievements";

        private static PlayGamesPlatform instance;

        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        private string defaultLeaderboard;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                    instance = new PlayGamesPlatform();
                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Debug.Log("[PlayGames] activated as the social platform");
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public bool IsAuthenticated()
        {
            return user.signedIn;
        }

        /// <summary>
        /// This signs in from a name kept in PlayerPrefs or, when interactive, the operating-system
        /// user name, and the callback runs before Authenticate returns; the real SDK signs in an
        /// account through the service and calls back later.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            if (!user.signedIn)
            {
                string known = PlayerPrefs.GetString(PlayerKey, string.Empty);
                if (known != string.Empty)
                    SignIn(known);
                else if (!silent)
                    SignIn(Environment.UserName);
            }
            Debug.Log("[PlayGames] " + (silent ? "silent" : "interactive") + " sign-in "
                + (user.signedIn ? "succeeded as " + user.userName : "failed: no player signed in before"));
            if (callback != null)
                callback(user.signedIn);
        }

        public void ReportScore(long score, string leaderboardId, Action<bool> callback)
        {
            bool ok = user.signedIn && leaderboardId != null;
            if (ok)
            {
                Dictionary<string, long> scores = LoadScores(leaderboardId);
                long best;
                // Only a higher score replaces the kept one, while a Play Games leaderboard set to
                // smaller-is-better keeps the lower score.
                if (!scores.TryGetValue(user.userName, out best) || score > best)
                {
                    scores[user.userName] = score;
                    SaveScores(leaderboardId, scores);
                }
                Debug.Log("[PlayGames] score " + score + " reported to " + leaderboardId
                    + " (best " + scores[user.userName] + ")");
            }
            else
            {
                Debug.Log("[PlayGames] score " + score + " not reported: "
                    + (user.signedIn ? "no leaderboard id" : "not signed in"));
            }
            if (callback != null)
                callback(ok);
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
            defaultLeaderboard = leaderboardId;
        }

        /// <summary>
        /// The table is written to the log instead of opening the SDK's own leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            string id = leaderboardId ?? defaultLeaderboard;
            if (!user.signedIn || id == null)
            {
                Debug.Log("[PlayGames] leaderboard not shown: " + (user.signedIn ? "no leaderboard id" : "not signed in"));
                return;
            }
            List<KeyValuePair<string, long>> rows = LoadScores(id).OrderByDescending(r => r.Value).ToList();
            Debug.Log("[PlayGames] leaderboard " + id + ": " + rows.Count + " scores");
            for (int i = 0; i < rows.Count; i++)
                Debug.Log("[PlayGames]   " + (i + 1) + ". " + rows[i].Key + " " + rows[i].Value);
        }

        public void UnlockAchievement(string achievementId, Action<bool> callback)
        {
            // Any non-null id is accepted and stored, whereas the service knows only the
            // achievements set up for the game and fails others.
            bool ok = user.signedIn && achievementId != null;
            if (ok)
            {
                List<string> unlocked = PlayerPrefs.GetString(AchievementsKey, string.Empty)
                    .Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
                if (!unlocked.Contains(achievementId))
                {
                    unlocked.Add(achievementId);
                    PlayerPrefs.SetString(AchievementsKey, string.Join("\n", unlocked));
                    PlayerPrefs.Save();
                }
                Debug.Log("[PlayGames] achievement unlocked: " + achievementId);
            }
            else
            {
                Debug.Log("[PlayGames] achievement not unlocked: " + (user.signedIn ? "no achievement id" : "not signed in"));
            }
            if (callback != null)
                callback(ok);
        }

        private void SignIn(string name)
        {
            user.name = name;
            user.signedIn = true;
            PlayerPrefs.SetString(PlayerKey, name);
            PlayerPrefs.Save();
        }

        // One line per player: name, tab, best score.
        private static Dictionary<string, long> LoadScores(string leaderboardId)
        {
            Dictionary<string, long> scores = new Dictionary<string, long>();
            foreach (string line in PlayerPrefs.GetString(ScoresKey + leaderboardId, string.Empty).Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                int tab = line.LastIndexOf('\t');
                scores[line.Substring(0, tab)] = long.Parse(line.Substring(tab + 1));
            }
            return scores;
        }

        private static void SaveScores(string leaderboardId, Dictionary<string, long> scores)
        {
            PlayerPrefs.SetString(ScoresKey + leaderboardId, string.Join("\n", scores.Select(s => s.Key + "\t" + s.Value)));
            PlayerPrefs.Save();
        }
    }
}
