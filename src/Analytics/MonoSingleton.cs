/*
 * Provides one scene-surviving instance of component type T on demand: Instance first searches
 * loaded objects for a T, otherwise creates a GameObject named after T, marks it to survive scene
 * loads and adds T to it. OnDestroy clears the cached reference and sets a flag that makes
 * Instance return null from then on.
 */
using UnityEngine;

namespace Analytics
{
    public class MonoSingleton<T> : MonoBehaviour
      where T : MonoBehaviour
    {
        /// <summary>
        /// Static fields of a generic class exist once per type argument, so each T keeps its own
        /// instance and flag.
        /// </summary>
        private static T s_Instance;

        // Keep track if Instance called after the application has quit
        private static bool s_IsDestroyed = false;

        /// <summary>
        /// Access singleton instance through this property.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (s_IsDestroyed)
                    return null;

                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType(typeof(T)) as T;
                    if (s_Instance == null)
                    {
                        GameObject gameObj = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(gameObj);
                        s_Instance = gameObj.AddComponent(typeof(T)) as T;
                    }
                }

                return s_Instance;
            }
        }

        protected virtual void OnDestroy()
        {
            if (s_Instance)
                Destroy(s_Instance);

            s_Instance = null;
            s_IsDestroyed = true;
        }
    }
}
