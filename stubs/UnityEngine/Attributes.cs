// Stand-in for the Unity engine API (UnityEngine): the inspector attributes the scripts carry.
using System;

namespace UnityEngine
{
    // Marks a non-public field as serialized: Instantiate copies it into the clone.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
