// Stand-in for the Unity engine API (UnityEngine): Screen, a display whose size the host sets.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    public static class Screen
    {
        public static int width { get; set; } = 800;    // host: settable
        public static int height { get; set; } = 480;   // host: settable
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }
}
