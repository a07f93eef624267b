// Stand-in for the Unity engine API (UnityEngine): coroutines and their yield instructions, and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Only isDone is kept; Unity's AsyncOperation also reports progress and has
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitingOn;
        internal int waitFrame;       // the frame it yielded in
        internal double resumeTime;   // WaitForSeconds: scaled time to resume at
        internal int endOfFrame;      // WaitForEndOfFrame: the frame whose end resumes it

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    // Runs the coroutines and Invoke timers; called by EngineHost at its points of the frame.
    internal static class Coroutines
    {
        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double time;
            public float repeat;
            public int frame;
        }

        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static bool inEndOfFrame;

        internal static void Clear()
        {
            running.Clear();
            invokes.Clear();
            inEndOfFrame = false;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            running.Add(co);
            Run(co);
            return co;
        }

        // Runs until the next yield that waits, or to the end.
        static void Run(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) Finish(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingOn = y;
                co.waitFrame = Time.frameCount;
                co.resumeTime = Time.timeD + (y is WaitForSeconds w ? w.seconds : 0f);
                co.endOfFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

        // After Update: coroutines waiting on null, WaitForSeconds, AsyncOperation or another coroutine; then Invoke timers.
        internal static void RunFrame()
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (!Alive(co.owner)) { Finish(co); continue; }
                object w = co.waitingOn;
                bool ready;
                if (w is WaitForEndOfFrame) ready = false;
                else if (w is AsyncOperation op) ready = op.isDone;
                else if (w is Coroutine other) ready = other.done;
                else if (w is WaitForSeconds) ready = Time.frameCount > co.waitFrame && Time.timeD + 1e-6 >= co.resumeTime;
                else ready = Time.frameCount > co.waitFrame;
                if (ready) Run(co);
            }

            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (Time.frameCount <= inv.frame || Time.timeD + 1e-6 < inv.time) continue;
                if (inv.repeat > 0f)
                {
                    inv.time += inv.repeat;
                    inv.frame = Time.frameCount;
                }
                else invokes.Remove(inv);
                if (!EngineHost.Call(inv.owner, inv.method, null))
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        internal static void RunEndOfFrame()
        {
            inEndOfFrame = true;
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (!Alive(co.owner)) { Finish(co); continue; }
                if (co.waitingOn is WaitForEndOfFrame && Time.frameCount >= co.endOfFrame) Run(co);
            }
            inEndOfFrame = false;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in running.ToArray())
                if (ReferenceEquals(co.owner, owner) && which(co)) Finish(co);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = Time.timeD + time, repeat = repeat, frame = Time.frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        // A destroyed behaviour loses its coroutines and timers.
        internal static void Forget(MonoBehaviour owner)
        {
            Stop(owner, c => true);
            CancelInvoke(owner, null);
        }
    }
}
