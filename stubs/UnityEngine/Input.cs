// Stand-in for the Unity engine API (UnityEngine): Input (one finger touch, mouse button 0, keys, axes), fed by EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        LeftShift = 304, LeftControl = 306
    }

    public static class Input
    {
        enum Kind { Down, Move, Up }

        static readonly Queue<KeyValuePair<Kind, Vector2>> touchEvents = new Queue<KeyValuePair<Kind, Vector2>>();
        static readonly List<KeyCode> pressed = new List<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool touching;
        static Touch current;
        static Touch[] frameTouches = new Touch[0];
        static bool mouseDown, mouseUp;
        static Vector3 mousePos;
        static List<KeyCode> keysDown = new List<KeyCode>(), keysUp = new List<KeyCode>();

        internal static void Clear()
        {
            touchEvents.Clear();
            pressed.Clear();
            axes.Clear();
            touching = false;
            frameTouches = new Touch[0];
            mouseDown = mouseUp = false;
            mousePos = Vector3.zero;
            keysDown = new List<KeyCode>();
            keysUp = new List<KeyCode>();
        }

        internal static void TouchDown(Vector2 p) { touchEvents.Enqueue(new KeyValuePair<Kind, Vector2>(Kind.Down, p)); }
        internal static void TouchMove(Vector2 p) { touchEvents.Enqueue(new KeyValuePair<Kind, Vector2>(Kind.Move, p)); }
        internal static void TouchUp() { touchEvents.Enqueue(new KeyValuePair<Kind, Vector2>(Kind.Up, Vector2.zero)); }
        internal static void PressKey(KeyCode key) { pressed.Add(key); }

        // Each queued touch event is seen by exactly one frame.
        internal static void NextFrame()
        {
            if (touching && current.phase == TouchPhase.Ended) touching = false;
            mouseDown = mouseUp = false;
            if (touchEvents.Count > 0)
            {
                KeyValuePair<Kind, Vector2> e = touchEvents.Dequeue();
                if (e.Key == Kind.Down)
                {
                    current = new Touch { fingerId = 0, position = e.Value, phase = TouchPhase.Began };
                    touching = true;
                    mouseDown = true;
                }
                else if (touching && e.Key == Kind.Move)
                {
                    current.position = e.Value;
                    current.phase = TouchPhase.Moved;
                }
                else if (touching && e.Key == Kind.Up)
                {
                    current.phase = TouchPhase.Ended;
                    mouseUp = true;
                }
            }
            else if (touching)
            {
                current.phase = TouchPhase.Stationary;
            }
            frameTouches = touching ? new Touch[] { current } : new Touch[0];
            if (touching) mousePos = new Vector3(current.position.x, current.position.y, 0f);

            keysUp = keysDown;
            keysDown = new List<KeyCode>(pressed);
            pressed.Clear();
        }

        public static int touchCount { get { return frameTouches.Length; } }

        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }

        public static Vector3 mousePosition { get { return mousePos; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
    }
}
