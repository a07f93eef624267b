// Stand-in for the Unity engine API (UnityEngine): Application (scene loading, platform, URLs, quit, data folder).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        Android = 11
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;   // host: settable

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(EngineHost.dataDir);
                return EngineHost.dataDir;
            }
        }

        public static void LoadLevel(string name) { EngineHost.RequestLoad(name, null); }

        public static void LoadLevel(int index) { EngineHost.RequestLoad(EngineHost.SceneName(index), null); }

        // Loads at the end of the frame like LoadLevel; the operation is done once the scene is in.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            EngineHost.RequestLoad(name, op);
            return op;
        }

        public static void OpenURL(string url) { Console.Out.WriteLine("Application.OpenURL: " + url); }

        // host: true once the app has quit; the host ends the run.
        public static bool hostQuit { get; private set; }

        public static void Quit()
        {
            Console.Out.WriteLine("Application.Quit");
            hostQuit = true;
            EngineHost.SendToAll("OnApplicationPause", true);
            EngineHost.SendToAll("OnApplicationQuit", null);
        }
    }
}
