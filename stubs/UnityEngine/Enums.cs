// Stand-in for the Unity engine API (UnityEngine): small enums shared by the engine types.
namespace UnityEngine
{
    public enum Space { Self = 1 }

    public enum SendMessageOptions { RequireReceiver = 0 }
}
