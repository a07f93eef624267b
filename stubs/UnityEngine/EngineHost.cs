// Stand-in for the Unity engine's player loop: the host API (scenes, frame steps, injected input, reset) and lifecycle calls by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameData");

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static string pendingScene;
        static AsyncOperation pendingOp;
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> timedDestroys = new List<KeyValuePair<Object, double>>();
        static string guiClick;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static Dictionary<FieldInfo, object> statics;

        // ---- host API ----

        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void LoadScene(string name) { RequestLoad(name, null); }

        public static void Step(float dt)
        {
            Time.Advance(dt);
            Input.NextFrame();
            StartPending();
            float frameDelta = Time.deltaTime;
            Physics.fixedAccumulator += frameDelta;
            while (Physics.fixedAccumulator + 1e-7 >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                Physics.fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = frameDelta;
            CallAll("Update");
            Coroutines.RunFrame();
            CallAll("LateUpdate");
            GUI.hostClick = guiClick;
            // OnGUI runs once per step with at most one injected click, whereas Unity calls it
            // several times a frame, for layout and for each event.
            CallAll("OnGUI");
            GUI.hostClick = null;
            guiClick = null;
            Coroutines.RunEndOfFrame();
            RunDestroys();
            if (pendingScene != null) DoLoad();
        }

        public static void Advance(float seconds, float dt = 1f / 30f)
        {
            double left = seconds;
            while (left > 1e-6)
            {
                float step = (float)Math.Min(dt, left);
                Step(step);
                left -= step;
            }
        }

        public static void Reset(string dataDir)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            RestoreStatics();
            objects.Clear();
            scenes.Clear();
            pendingScene = null;
            pendingOp = null;
            destroyQueue.Clear();
            timedDestroys.Clear();
            guiClick = null;
            Coroutines.Clear();
            Input.Clear();
            Physics.Clear();
            Time.Reset();
            // Every reset seeds the generator with 0, so random sequences repeat from run to run;
            // Unity seeds it differently at each launch.
            Random.InitState(0);
            EngineHost.dataDir = dataDir;
            Directory.CreateDirectory(dataDir);
            PlayerPrefs.Load();
            Application.platform = RuntimePlatform.Android;
            Application.loadedLevelName = "";
            Application.loadedLevel = 0;
        }

        public static void TouchDown(Vector2 screenPos) { Input.TouchDown(screenPos); }
        public static void TouchMove(Vector2 screenPos) { Input.TouchMove(screenPos); }
        public static void TouchUp() { Input.TouchUp(); }
        public static void PressKey(KeyCode key) { Input.PressKey(key); }
        public static void ClickGui(string label) { guiClick = label; }

        // First object with that name, active or not.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
                if (!go.destroyed && !go.transform.root.gameObject.isAsset && go.name == name) return go;
            return null;
        }

        // host: makes go (and what is under it) a prefab: out of the scene (never woken, updated or found, kept across
        // loads), with an active root, so Instantiate gives active scene copies. Make it while it is inactive (or empty).
        public static void Prefab(GameObject go)
        {
            go.isAsset = true;
            go.keepOnLoad = true;
            go.selfActive = true;
        }

        // ---- scenes ----

        internal static string SceneName(int index)
        {
            return index >= 0 && index < scenes.Count ? scenes[index].Key : "#" + index;
        }

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            pendingScene = name;
            pendingOp = op;
        }

        static void DoLoad()
        {
            string name = pendingScene;
            AsyncOperation op = pendingOp;
            pendingScene = null;
            pendingOp = null;
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyTree(go);
            objects.RemoveAll(g => g.destroyed);
            Application.loadedLevelName = name;
            Application.loadedLevel = index;
            scenes[index].Value();
            if (op != null)
            {
                // The operation completes within a single step, once the scene's build has run;
                // Unity's asynchronous load spreads over several frames.
                op.isDone = true;
            }
        }

        // ---- lifecycle ----

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue(type, out Dictionary<string, MethodInfo> byName))
                methods[type] = byName = new Dictionary<string, MethodInfo>();
            if (byName.TryGetValue(name, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                        && (found == null || m.GetParameters().Length < found.GetParameters().Length))
                        found = m;
            byName[name] = found;
            return found;
        }

        // Calls the named method (any visibility, inherited included) with arg when it takes one; false when there is none.
        internal static bool Call(Component c, string name, object arg)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return false;
            Invoke(c, m, arg);
            return true;
        }

        static object Invoke(Component c, MethodInfo m, object arg)
        {
            try { return m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        // Brings c in line with its object's state: Awake on first activation, OnEnable/OnDisable on changes.
        internal static void Refresh(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken && c.go.activeInHierarchy)
            {
                c.awoken = true;
                Call(c, "Awake", null);
                if (c.destroyed) return;
            }
            bool active = c.go.activeInHierarchy;
            bool want = active && c.awoken && (!(c is Behaviour b) || b.enabled);
            if (want != c.live)
            {
                c.live = want;
                Call(c, want ? "OnEnable" : "OnDisable", null);
            }
            if (!active && c is MonoBehaviour mb) Coroutines.Stop(mb, co => true);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        static void StartPending()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.live || c.started || c.destroyed || Doomed(c)) continue;
                    c.started = true;
                    MethodInfo m = Method(c.GetType(), "Start");
                    if (m == null) continue;
                    object r = Invoke(c, m, null);
                    if (r is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
                }
            }
        }

        // A component whose object is already set to be destroyed (e.g. a singleton's copy in Awake) never starts, as in the engine.
        static bool Doomed(Component c)
        {
            if (destroyQueue.Contains(c)) return true;
            for (Transform t = c.transform; t != null; t = t.parent)
                if (destroyQueue.Contains(t.gameObject)) return true;
            return false;
        }

        static void CallAll(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components.ToArray())
                    if (c.live && c.started && !c.destroyed) Call(c, name, null);
            }
        }

        // OnApplicationPause / OnApplicationQuit to every live component.
        internal static void SendToAll(string name, object arg)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (c.live && !c.destroyed) Call(c, name, arg);
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f) timedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t));
            else destroyQueue.Add(obj);
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> p in timedDestroys.ToArray())
                if (Time.timeD + 1e-6 >= p.Value)
                {
                    timedDestroys.Remove(p);
                    destroyQueue.Add(p.Key);
                }
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) DestroyTree(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
            objects.RemoveAll(g => g.destroyed);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.live)
            {
                c.live = false;
                Call(c, "OnDisable", null);
            }
            if (c.awoken) Call(c, "OnDestroy", null);
            c.destroyed = true;
            c.go.components.Remove(c);
            if (c is MonoBehaviour mb) Coroutines.Forget(mb);
        }

        // OnDisable on the whole tree, then OnDestroy, then the objects go (components stay reachable meanwhile).
        static void DestroyTree(GameObject go)
        {
            if (go.destroyed || go.dying) return;
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree) g.dying = true;
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c.live && !c.destroyed)
                    {
                        c.live = false;
                        Call(c, "OnDisable", null);
                    }
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c.awoken && !c.destroyed) Call(c, "OnDestroy", null);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) Coroutines.Forget(mb);
                }
                g.destroyed = true;
            }
            Transform parent = go.transform.parent;
            if (parent != null) parent.children.Remove(go.transform);
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, tree);
        }

        // ---- reset of static fields ----

        static void RestoreStatics()
        {
            if (statics == null)
            {
                statics = new Dictionary<FieldInfo, object>();
                foreach (Type t in typeof(EngineHost).Assembly.GetTypes())
                {
                    if (t == typeof(EngineHost) || t.IsGenericType || t.Name.StartsWith("<") || t.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
                    try { RuntimeHelpers.RunClassConstructor(t.TypeHandle); }
                    catch (Exception) { continue; }
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral) statics[f] = CopyOf(f.GetValue(null));
                }
                return;
            }
            foreach (KeyValuePair<FieldInfo, object> p in statics)
            {
                FieldInfo f = p.Key;
                if (!f.IsInitOnly) f.SetValue(null, CopyOf(p.Value));
                else if (p.Value != null && IsCollection(p.Value))
                {
                    object current = f.GetValue(null);
                    if (current is Array a) Array.Copy((Array)p.Value, a, Math.Min(a.Length, ((Array)p.Value).Length));
                    else if (current != null)
                    {
                        current.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(current, null);
                        Fill(current, p.Value);
                    }
                }
            }
        }

        static bool IsCollection(object v)
        {
            if (v is Array) return true;
            Type t = v.GetType();
            if (!t.IsGenericType) return false;
            Type d = t.GetGenericTypeDefinition();
            return d == typeof(List<>) || d == typeof(Dictionary<,>) || d == typeof(HashSet<>) || d == typeof(Queue<>);
        }

        // Arrays and collections are copied; other values are kept as they are.
        static object CopyOf(object v)
        {
            if (v == null || !IsCollection(v)) return v;
            if (v is Array a) return a.Clone();
            object copy = Activator.CreateInstance(v.GetType());
            Fill(copy, v);
            return copy;
        }

        static void Fill(object target, object source)
        {
            if (target is IDictionary d)
            {
                foreach (DictionaryEntry e in (IDictionary)source) d.Add(e.Key, e.Value);
                return;
            }
            MethodInfo add = target.GetType().GetMethod(target is IList ? "Add" : target.GetType().GetMethod("Enqueue") != null ? "Enqueue" : "Add");
            foreach (object e in (IEnumerable)source) add.Invoke(target, new object[] { e });
        }
    }
}
