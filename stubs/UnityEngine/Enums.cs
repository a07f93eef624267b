// Stand-in for the Unity engine API (UnityEngine): small enums shared by the engine types.
namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
