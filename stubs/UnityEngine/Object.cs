// Stand-in for the Unity engine API (UnityEngine): Object, the base of engine objects (fake null, Instantiate, Destroy, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // Unity's own serialization marks: [Serializable] classes and [NonSerialized] fields

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString()
        {
            return destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            return other is Object o && this == o;
        }

        public override int GetHashCode() { return id; }

        // ---- Instantiate ----

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Clone(original);
            Transform t = copy is GameObject g ? g.transform : copy is Component c ? c.transform : null;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original);
        }

        static Object Clone(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject g ? g : original is Component c ? c.gameObject : null;
            if (source == null)
            {
                // A copy of an object that is neither a GameObject nor a component is a shallow
                // member copy, so reference fields such as lists stay shared with the original,
                // whereas Unity copies such an object's serialized fields.
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++lastId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = CopyTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> p in map)
                if (p.Key is Component from)
                    CopyFields(from, p.Value, typeof(Component), map, 0);
            // The clone is a scene object at the original's world pose, woken once its fields are set.
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            root.selfActive = source.selfActive;
            EngineHost.RefreshTree(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(from.name);
            go.selfActive = parent != null && from.selfActive;   // the root stays asleep until the copy is done
            go.tag = from.tag;
            go.layer = from.layer;
            if (parent != null) go.transform.SetParent(parent, false);
            map[from] = go;
            foreach (Component c in from.components)
            {
                if (c.destroyed) continue;
                Component copy = c is Transform ? (c is RectTransform ? go.AddComponent<RectTransform>() : go.transform) : go.AddComponent(c.GetType());
                map[c] = copy;
            }
            foreach (Transform child in from.transform.children.ToArray())
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // Copies the serialized fields (public or [SerializeField]) of from's type hierarchy below stopAt.
        static void CopyFields(object from, object to, Type stopAt, Dictionary<object, object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.IsNotSerialized) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map, depth));
                }
            }
        }

        static object MapValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a && a.Rank == 1)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) list.Add(MapValue(e, map, depth));
                return list;
            }
            // Dictionary fields are copied entry by entry here, though Unity does not serialize
            // dictionaries and leaves such a field of the clone as its own initializer made it.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary dict = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) dict.Add(e.Key, MapValue(e.Value, map, depth));
                return dict;
            }
            // Serializable plain classes are copied by value, as the engine serializes them inline.
            if (t.IsClass && t != typeof(string) && (t.Attributes & TypeAttributes.Serializable) != 0
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly && depth < 7)
            {
                // Only [Serializable] classes from the assembly that holds this Object are copied
                // by value, and only to a nesting depth of seven; any other class keeps the same
                // reference, whereas Unity copies serializable classes from any assembly.
                object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, copy, null, map, depth + 1);
                return copy;
            }
            return v;
        }

        // ---- Destroy ----

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineHost.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is GameObject g ? g : target is Component c ? c.gameObject : null;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.keepOnLoad = true;
        }

        // ---- Find ----

        public static Object FindObjectOfType(Type type)
        {
            // Only components are searched, so asking for GameObject gives null here, while Unity
            // also finds GameObjects.
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }
    }
}
