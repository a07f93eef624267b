// Stand-in for the Unity engine API (UnityEngine.EventSystems): UIBehaviour and EventSystem.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        // Enabled event systems in the order they were enabled; the first is current.
        static List<EventSystem> systems = new List<EventSystem>();

        GameObject selected;

        // host: whether the pointer (any finger) is over a UI object, as a hit test against the canvas would say.
        public bool pointerOverGameObject;

        public static EventSystem current
        {
            get { return systems.Count > 0 ? systems[0] : null; }
            set
            {
                if (systems.Remove(value)) systems.Insert(0, value);
            }
        }

        public GameObject currentSelectedGameObject { get { return selected; } }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return pointerOverGameObject;
        }

        void OnEnable()
        {
            systems.Add(this);
        }

        void OnDisable()
        {
            systems.Remove(this);
        }
    }
}
