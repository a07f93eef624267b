// Stand-in for the Unity engine API (UnityEngine.Social, UnityEngine.SocialPlatforms): the active social platform and its local user.
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        // Set by a platform stand-in when it activates; until then a local user that is not signed in.
        public static ISocialPlatform Active;

        static readonly ILocalUser unsigned = new LocalUser();

        public static ILocalUser localUser
        {
            get { return Active != null ? Active.localUser : unsigned; }
        }

        class LocalUser : ILocalUser
        {
            public string userName { get { return ""; } }
        }
    }
}
