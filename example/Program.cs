/*
 * Drives the game from a text script. Main starts a fresh run through Host.Start, then feeds each
 * standard-input line to Host.Execute until input ends or the app has quit. Start prepares the
 * data folder, the camera devices and the screen image, registers the scenes, loads StartUpScene
 * and steps one frame. Most commands become touches, key presses, clicks or object moves, followed
 * by one or more engine steps of Frame seconds.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The host's part: registers the scenes, loads StartUpScene and runs the commands read from standard input.
    public static class Program
    {
        public static void Main()
        {
            Host.Start(null);
            string line;
            // The loop stops at end of input (ReadLine returns null) or as soon as Execute reports
            // that the app has quit.
            while ((line = Console.ReadLine()) != null && Host.Execute(line)) { }
            if (!Application.hostQuit) Application.Quit();   // the user closes the app
        }
    }

    public static class Host
    {
        /// <summary>
        /// One frame is 1/30 s, about 0.033 s, and every Step below advances by it.
        /// </summary>
        public const float Frame = 1f / 30f;

        // A fresh run of the game; dataDir holds PlayerPrefs and persistentDataPath (null: GAME_DATA_DIR or the default folder).
        public static void Start(string dataDir)
        {
            // An explicit dataDir wins; otherwise GAME_DATA_DIR is used, then a GameData folder
            // under local application data.
            if (dataDir == null)
                dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameData");
            Directory.CreateDirectory(dataDir);
            EngineHost.Reset(dataDir);
            // The device: a back and a front camera, and what the screen shows.
            WebCamTexture.hostDevices = new[] { new WebCamDevice("Back Camera", false), new WebCamDevice("Front Camera", true) };
            // One Color per screen pixel, all filled with the same value before being copied into
            // the framebuffer.
            Color[] shown = new Color[Screen.width * Screen.height];
            Array.Fill(shown, new Color(0.2f, 0.6f, 0.9f, 1f));   // a sky blue of its own, so a photo shows what was read
            Texture2D.hostFramebuffer = new Texture2D(Screen.width, Screen.height);
            Texture2D.hostFramebuffer.SetPixels(shown);
            Scenes.RegisterAll();
            EngineHost.LoadScene("StartUpScene");
            EngineHost.Step(Frame);
        }

        /// <summary>
        /// Parses with the invariant culture, so "1.5" reads the same under any locale. Text that
        /// is not a number throws FormatException.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        // Runs one command line; false once the app has quit.
        public static bool Execute(string line)
        {
            // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps, so
            // runs of spaces count as one.
            string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and # comments are skipped without an echo, and they keep the loop
            // going.
            if (a.Length == 0 || a[0].StartsWith("#")) return true;
            Console.WriteLine("> " + line.Trim());
            switch (a[0])
            {
                case "wait":
                    // wait 2 advances two seconds of game time in Frame-sized steps. A command
                    // that lacks an argument throws when a[1] is read.
                    EngineHost.Advance(F(a[1]), Frame);
                    break;
                case "click":
                    // The button name is rejoined with single spaces, so names that contain spaces
                    // still match.
                    Click(string.Join(" ", a, 1, a.Length - 1));
                    break;
                case "tap":
                    EngineHost.TouchDown(new Vector2(F(a[1]), F(a[2])));
                    // A tap spans two frames: one with the touch down and one after release.
                    EngineHost.Step(Frame);
                    EngineHost.TouchUp();
                    EngineHost.Step(Frame);
                    break;
                case "hold":
                    EngineHost.TouchDown(new Vector2(F(a[1]), F(a[2])));
                    EngineHost.Advance(F(a[3]), Frame);
                    EngineHost.TouchUp();
                    EngineHost.Step(Frame);
                    break;
                case "swipe":
                    Vector2 from = new Vector2(F(a[1]), F(a[2])), to = new Vector2(F(a[3]), F(a[4]));
                    EngineHost.TouchDown(from);
                    EngineHost.Step(Frame);
                    // The move goes through the midpoint, so swipe 0 0 100 50 passes (50, 25). The
                    // swipe takes four frames in all.
                    EngineHost.TouchMove(Vector2.Lerp(from, to, 0.5f));
                    EngineHost.Step(Frame);
                    EngineHost.TouchMove(to);
                    EngineHost.Step(Frame);
                    EngineHost.TouchUp();
                    EngineHost.Step(Frame);
                    break;
                case "key":
                    // The key name is matched without regard to case, and two frames follow the
                    // press.
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
                    EngineHost.Step(Frame);
                    EngineHost.Step(Frame);
                    break;
                case "gui":
                    EngineHost.ClickGui(string.Join(" ", a, 1, a.Length - 1));
                    EngineHost.Step(Frame);
                    break;
                case "move":
                    GameObject go = EngineHost.Find(a[1]);
                    if (go == null) { Console.WriteLine("no object " + a[1]); break; }
                    // z is kept unless a fourth number is given.
                    go.transform.position = new Vector3(F(a[2]), F(a[3]), a.Length > 4 ? F(a[4]) : go.transform.position.z);
                    EngineHost.Step(Frame);
                    break;
                case "load":
                    EngineHost.LoadScene(a[1]);
                    EngineHost.Step(Frame);
                    break;
                case "text":
                    // Only enabled texts on active objects are printed. No frame is stepped for
                    // this command or for quit.
                    foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
                        if (t.enabled && t.gameObject.activeInHierarchy)
                            Console.WriteLine(t.name + ": " + t.text);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("unknown command " + a[0]);
                    break;
            }
            // The return value tells Main whether to read another line.
            return !Application.hostQuit;
        }

        // A tap on a Button: its onClick, as the event system calls it.
        static void Click(string name)
        {
            foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>())
            {
                // Only the first button that has this name and is active, enabled and interactable
                // is clicked. Later matches are ignored.
                if (b.name == name && b.isActiveAndEnabled && b.interactable)
                {
                    b.onClick.Invoke();
                    EngineHost.Step(Frame);
                    return;
                }
            }
            Console.WriteLine("no active button " + name);
        }
    }
}
