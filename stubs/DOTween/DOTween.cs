// Stand-in for the DOTween tween library (DG.Tweening): transform and material tweens advanced by the engine loop in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only two of the library's eases are defined; DOTween also offers InQuad, InOutQuad, OutBack,
    /// elastic, bounce and others, none of which exist here.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;   // the library's default ease
        internal TweenCallback onComplete;
        internal bool active = true;

        // Applies the eased progress 0..1 to the target.
        internal abstract void Apply(float t);

        public bool IsPlaying()
        {
            return active;
        }

        // Stops the tween; with complete it jumps to the end value and calls OnComplete first.
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete)
            {
                Finish();
                return;
            }
            active = false;
            DOTween.tweens.Remove(this);
        }

        internal void Step(float dt)
        {
            if ((object)target != null && target == null)
            {
                Kill();
                return;
            }
            elapsed += dt;
            if (elapsed >= duration)
            {
                Finish();
                return;
            }
            float t = elapsed / duration;
            Apply(ease == Ease.Linear ? t : t * (2f - t));
        }

        void Finish()
        {
            active = false;
            DOTween.tweens.Remove(this);
            Apply(1f);
            if (onComplete != null) onComplete();
        }
    }

    public class Tweener : Tween
    {
        readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            DOTween.Add(this);
        }

        internal override void Apply(float t)
        {
            apply(t);
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            // Made whenever missing, e.g. after the host's reset dropped every object.
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray())
                if (t.active) t.Step(dt);
        }
    }

    // Advances every tween once a frame.
    public class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    // Each tween runs from the value at creation to the target.
    public static class ShortcutExtensions
    {
        /// <summary>
        /// The start value is read at creation, whereas DOTween reads it when the tween starts on
        /// its first update, so a position set after DOMove but before that update becomes the
        /// start there, while here the tween still moves from the earlier one.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return new Tweener(target, duration, t => target.position = Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            float from = target.position.z;
            return new Tweener(target, duration, t =>
            {
                Vector3 p = target.position;
                p.z = from + (endValue - from) * t;
                target.position = p;
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = target.rotation;
            Quaternion to = Quaternion.Euler(endValue);
            return new Tweener(target, duration, t => target.rotation = t >= 1f ? to : Quaternion.Slerp(from, to, t));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return new Tweener(target, duration, t => target.localScale = Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color from = target.color;
            return new Tweener(target, duration, t => target.color = Color.LerpUnclamped(from, endValue, t));
        }
    }
}
