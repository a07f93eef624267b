// Stand-in for the Unity engine API (UnityEngine): IMGUI (GUI, GUILayout, GUIStyle, GUILayoutOption) and Gizmos; nothing is drawn.
namespace UnityEngine
{
    public class GUI
    {
        // Set by the host loop during OnGUI: the label of the button clicked this frame.
        internal static string hostClick;

        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static bool Button(Rect position, string text) { return text != null && text == hostClick; }

        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public class GUIStyle
    {
    }

    public class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
