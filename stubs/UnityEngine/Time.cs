// Stand-in for the Unity engine API (UnityEngine): Time, advanced by the host loop (EngineHost.Step).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledD;
        static float scale = 1f;

        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get { return (float)timeD; } }
        /// <summary>
        /// This is the sum of unscaled frame deltas, so it stays fixed within a frame. In Unity it
        /// is real elapsed time and keeps advancing.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaledD; } }
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            timeD = unscaledD = 0;
            scale = 1f;
            deltaTime = smoothDeltaTime = unscaledDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }

        // One frame of dt unscaled seconds.
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * scale;
            smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
            timeD += deltaTime;
            unscaledD += dt;
            frameCount++;
        }
    }
}
