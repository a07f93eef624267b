// Stand-in for the Unity engine API (UnityEngine): colliders, rigidbodies and Physics — box overlap messages and raycasts, no simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's ForceMode also has VelocityChange (2); this enum leaves it out, and AddForce treats
    /// any value it does not name as a direct change of velocity.
    /// </summary>
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1 }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // World axis-aligned box: position plus scaled center, scaled size; rotation ignored.
        internal void WorldBox(out Vector3 c, out Vector3 half)
        {
            Vector3 s = transform.lossyScale;
            c = transform.position + Vector3.Scale(center, s);
            Vector3 e = Vector3.Scale(size, s);
            half = new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z)) * 0.5f;
        }
    }

    public class CharacterController : Collider { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset = Vector2.zero;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal void WorldBox(out Vector2 c, out Vector2 half)
        {
            Vector3 s = transform.lossyScale;
            Vector3 p = transform.position;
            c = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f;
        }
    }

    /// <summary>
    /// Carries no data, unlike Unity's Collision, which gives the other collider, its game object,
    /// contact points and relative velocity.
    /// </summary>
    public class Collision { }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    /// <summary>
    /// Only distance and collider are set; Unity's RaycastHit also gives the point, normal and
    /// transform.
    /// </summary>
    public struct RaycastHit
    {
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    // Holds its values; AddForce changes the velocity, nothing moves the body.
    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public float mass = 1f;
        public bool isKinematic;

        /// <summary>
        /// The velocity changes at once and isKinematic is not checked, whereas Unity applies the
        /// force at the next physics step and ignores it on a kinematic body.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f;
            if (mode == ForceMode.Force) velocity += force * (Time.fixedDeltaTime / m);
            else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
            else if (mode == ForceMode.Impulse) velocity += force * (1f / m);
            else velocity += force;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity = Vector2.zero;
        public float mass = 1f;
        public float drag;
    }

    public static class Physics
    {
        internal static double fixedAccumulator;
        // Touching pairs (lower id first) and whether they touched as triggers.
        static Dictionary<KeyValuePair<Component, Component>, bool> contacts = new Dictionary<KeyValuePair<Component, Component>, bool>();

        internal static void Clear()
        {
            fixedAccumulator = 0;
            contacts = new Dictionary<KeyValuePair<Component, Component>, bool>();
        }

        static bool Usable(Behaviour c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        // One fixed step: Enter/Stay/Exit messages for overlapping boxes, 3D with 3D and 2D with 2D.
        internal static void Step()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            List<BoxCollider2D> boxes2D = new List<BoxCollider2D>();
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is BoxCollider b && Usable(b)) boxes.Add(b);
                    else if (c is BoxCollider2D b2 && Usable(b2)) boxes2D.Add(b2);
                }
            }
            // Any two usable boxes on different objects get messages here, with or without a
            // rigidbody, while Unity sends trigger and collision messages only when at least one
            // of the pair has a rigidbody attached.
            Dictionary<KeyValuePair<Component, Component>, bool> now = new Dictionary<KeyValuePair<Component, Component>, bool>();
            for (int i = 0; i < boxes.Count; i++)
            {
                boxes[i].WorldBox(out Vector3 ca, out Vector3 ha);
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (boxes[i].gameObject == boxes[j].gameObject) continue;
                    boxes[j].WorldBox(out Vector3 cb, out Vector3 hb);
                    if (Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && Math.Abs(ca.z - cb.z) < ha.z + hb.z)
                        now[Pair(boxes[i], boxes[j])] = boxes[i].isTrigger || boxes[j].isTrigger;
                }
            }
            for (int i = 0; i < boxes2D.Count; i++)
            {
                boxes2D[i].WorldBox(out Vector2 ca, out Vector2 ha);
                for (int j = i + 1; j < boxes2D.Count; j++)
                {
                    if (boxes2D[i].gameObject == boxes2D[j].gameObject) continue;
                    boxes2D[j].WorldBox(out Vector2 cb, out Vector2 hb);
                    if (Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y)
                        now[Pair(boxes2D[i], boxes2D[j])] = boxes2D[i].isTrigger || boxes2D[j].isTrigger;
                }
            }
            Dictionary<KeyValuePair<Component, Component>, bool> before = contacts;
            contacts = now;
            foreach (KeyValuePair<KeyValuePair<Component, Component>, bool> p in before)
                if (!now.ContainsKey(p.Key) && Usable((Behaviour)p.Key.Key) && Usable((Behaviour)p.Key.Value))
                    Send(p.Key, "Exit", p.Value);
            foreach (KeyValuePair<KeyValuePair<Component, Component>, bool> p in now)
                Send(p.Key, before.ContainsKey(p.Key) ? "Stay" : "Enter", p.Value);
        }

        static KeyValuePair<Component, Component> Pair(Component a, Component b)
        {
            return a.id < b.id ? new KeyValuePair<Component, Component>(a, b) : new KeyValuePair<Component, Component>(b, a);
        }

        static void Send(KeyValuePair<Component, Component> pair, string phase, bool trigger)
        {
            Deliver(pair.Key, pair.Value, phase, trigger);
            Deliver(pair.Value, pair.Key, phase, trigger);
        }

        // To every component on self's object: OnTrigger<phase>[2D](other) or OnCollision<phase>[2D](collision with other).
        static void Deliver(Component self, Component other, string phase, bool trigger)
        {
            bool flat = self is Collider2D;
            string name = (trigger ? "OnTrigger" : "OnCollision") + phase + (flat ? "2D" : "");
            object arg = trigger ? (object)other
                : flat ? new Collision2D { collider = (Collider2D)other } : (object)new Collision();
            foreach (Component c in self.gameObject.components.ToArray())
                if (!c.destroyed) EngineHost.Call(c, name, arg);
        }

        // ---- raycasts against 3D boxes ----

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        // Nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            Vector3 o = ray.origin, d = ray.direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is BoxCollider b) || !Usable(b)) continue;
                    b.WorldBox(out Vector3 center, out Vector3 half);
                    if (Slab(o, d, center - half, center + half, out float t) && t <= maxDistance)
                        hits.Add(new RaycastHit { distance = t, collider = b });
                }
            }
            // Sorted nearest first, while Unity's RaycastAll returns hits in no set order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // Entry distance of a ray starting outside the box; false when it misses or starts inside.
        static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                if (Math.Abs(da) < 1e-9f)
                {
                    if (oa < lo || oa > hi) { t = 0f; return false; }
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                near = Math.Max(near, t1);
                far = Math.Min(far, t2);
            }
            t = near;
            return near <= far && near >= 0f;
        }
    }
}
