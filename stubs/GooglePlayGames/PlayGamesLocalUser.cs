// Stand-in for the sign-in and leaderboard SDK's local player (namespace GooglePlayGames).
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        internal string name = string.Empty;
        internal bool signedIn;

        public string userName { get { return name; } }
    }
}
