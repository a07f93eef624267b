// Stand-in for the Unity engine API (UnityEngine): Animator with host-registered states, StateMachineBehaviour, legacy Animation clips.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int hash;
        internal string name;

        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + name); } }

        public bool IsName(string stateName)
        {
            int h = Animator.StringToHash(stateName);
            return h == hash || h == fullPathHash;
        }
    }

    // A ScriptableObject in the engine; the host creates them (new, or Activator) and hands them to Animator.AddState.
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        // One state of the single layer: its name and the behaviours attached to it.
        public class State
        {
            public string name;
            public int hash;
            public StateMachineBehaviour[] behaviours;
        }

        public float speed = 1f;
        [SerializeField] List<State> states = new List<State>();

        // Runtime state, fresh in every instance (a clone starts at the entry state, as in the engine).
        int current = -1;
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly List<int> triggers = new List<int>();      // set and not yet consumed, in order
        readonly List<int> requests = new List<int>();      // bools that turned true and name a state

        // host: registers a state; the first one added is the entry state, entered on the first update.
        public void AddState(string name, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new State { name = name, hash = StringToHash(name), behaviours = behaviours });
        }

        // The engine's hash is a CRC-32 of the UTF-8 name.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { if (!triggers.Contains(id)) triggers.Add(id); }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value)
        {
            if (value && !GetBool(id) && !requests.Contains(id)) requests.Add(id);
            bools[id] = value;
        }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return bools.TryGetValue(id, out v) && v; }

        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { floats[id] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return Info(current);
        }

        AnimatorStateInfo Info(int index)
        {
            if (index < 0) return new AnimatorStateInfo();
            return new AnimatorStateInfo { hash = states[index].hash, name = states[index].name };
        }

        int IndexOf(int hash)
        {
            for (int i = 0; i < states.Count; i++)
                if (states[i].hash == hash) return i;
            return -1;
        }

        // The engine evaluates animators after Update and coroutines, before LateUpdate scripts.
        void LateUpdate()
        {
            if (states.Count == 0) return;
            if (current < 0)
            {
                Enter(0);
                return;
            }
            // One transition per update: a pending trigger naming a state (consumed), else a bool that turned true.
            for (int i = 0; i < triggers.Count; i++)
            {
                int target = IndexOf(triggers[i]);
                if (target < 0) continue;
                triggers.RemoveAt(i);
                if (target != current) MoveTo(target);
                return;
            }
            while (requests.Count > 0)
            {
                int id = requests[0];
                requests.RemoveAt(0);
                int target = IndexOf(id);
                if (target >= 0 && target != current && GetBool(id))
                {
                    MoveTo(target);
                    return;
                }
            }
        }

        void MoveTo(int target)
        {
            AnimatorStateInfo old = Info(current);
            foreach (StateMachineBehaviour b in states[current].behaviours)
                b.OnStateExit(this, old, 0);
            Enter(target);
        }

        void Enter(int index)
        {
            current = index;
            AnimatorStateInfo info = Info(index);
            foreach (StateMachineBehaviour b in states[index].behaviours)
                b.OnStateEnter(this, info, 0);
        }

        // Disabling the animator drops its state; it starts again from the entry state when enabled.
        void OnDisable()
        {
            current = -1;
            triggers.Clear();
            requests.Clear();
        }
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate,
        BasedOnRenderers
    }

    public class AnimationClip : Object
    {
        public float length;
        public bool loop;   // host: stands for the clip's wrap mode (Loop or Once)
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        internal bool playing;

        public float speed = 1f;
        public float time;

        public float normalizedTime
        {
            get { return clip.length > 0f ? time / clip.length : 0f; }
            set { time = value * clip.length; }
        }
    }

    // Legacy animation: clips the host registers, played one at a time, advancing with scaled time.
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationCullingType cullingType;
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        [SerializeField] List<string> clipNames = new List<string>();
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            clips.Add(clip);
            clipNames.Add(newName);
            states.Remove(newName);
        }

        // host: registers a clip by name, length in seconds and whether it loops.
        public void AddClip(string name, float length, bool loop)
        {
            AddClip(new AnimationClip { name = name, length = length, loop = loop }, name);
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (states.TryGetValue(name, out s)) return s;
                int i = clipNames.LastIndexOf(name);
                if (i < 0) return null;
                s = new AnimationState { clip = clips[i] };
                states[name] = s;
                return s;
            }
        }

        IEnumerable<AnimationState> All()
        {
            foreach (string n in clipNames) yield return this[n];
        }

        public IEnumerator GetEnumerator()
        {
            return All().GetEnumerator();
        }

        // Plays the clip at once and stops the others; a clip already playing is not rewound.
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState o in All())
            {
                if (o != s && o.playing)
                {
                    o.playing = false;
                    o.time = 0f;
                }
            }
            if (!s.playing) s.time = 0f;
            s.playing = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in All())
            {
                s.playing = false;
                s.time = 0f;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.playing;
        }

        // The engine samples animations after Update and coroutines, before LateUpdate scripts.
        void LateUpdate()
        {
            foreach (AnimationState s in All())
            {
                if (!s.playing) continue;
                s.time += Time.deltaTime * s.speed;
                float len = s.clip.length;
                if (s.clip.loop)
                {
                    if (len > 0f && s.time >= len) s.time %= len;
                }
                else if (s.time >= len)
                {
                    // A one-shot clip stops at its end, holding normalizedTime 1.
                    s.time = len;
                    s.playing = false;
                }
            }
        }
    }
}
