// Stand-in for the Unity engine: 2D physics. Axis-aligned shapes (a circle is pushed out as its box),
// gravity and velocity for dynamic bodies, push-out from solid colliders, contact and trigger messages
// to both sides, and the queries that the scripts make.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each Simulate step moves the bodies by their velocity, pushes dynamic ones out of solid
    /// colliders along the axis of least overlap in two passes, then compares this step's touching
    /// pairs with the last step's to choose Enter, Stay or Exit; Raycast and OverlapCircleAll read
    /// the same collider list.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public RigidbodyConstraints2D constraints;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Rigidbody2D attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var rb = t.gameObject.GetComponent<Rigidbody2D>(); if (rb) return rb; } return null; }
        }
        internal Vector2 Center => transform.TransformPoint(offset);
        internal abstract Vector2 HalfSize { get; }
        public Bounds bounds => new Bounds(Center, HalfSize * 2);
        internal bool Live => this && enabled && gameObject.inScene && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfSize { get { var s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) / 2; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 HalfSize => new Vector2(WorldRadius, WorldRadius);
    }

    /// <summary>
    /// Carries only the other collider and what follows from it; Unity's Collision2D also reports
    /// contact points, relative velocity and the own collider, which this stub never fills.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        internal Rigidbody2D rigidbody => collider.attachedRigidbody;
        public GameObject gameObject => rigidbody ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        const float ContactTolerance = 0.02f;
        internal static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Collider2D a, Collider2D b), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        internal static void Clear() { ignored.Clear(); contacts.Clear(); }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
            else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
        }

        static Collider2D[] Colliders() => Engine.SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToArray();

        static bool IsDynamic(Rigidbody2D rb) => rb && rb.bodyType == RigidbodyType2D.Dynamic;

        /// <summary>Overlap of the two boxes on each axis (negative: the gap).</summary>
        static Vector2 Overlap(Collider2D a, Collider2D b)
        {
            Vector2 d = a.Center - b.Center, ha = a.HalfSize, hb = b.HalfSize;
            return new Vector2(ha.x + hb.x - Math.Abs(d.x), ha.y + hb.y - Math.Abs(d.y));
        }

        internal static void Simulate(float dt)
        {
            var all = Colliders();
            var bodies = Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody2D>().ToArray();
            foreach (var rb in bodies)
            {
                if (rb.bodyType == RigidbodyType2D.Static) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * rb.gravityScale * dt;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) rb.velocity.x = 0;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) rb.velocity.y = 0;
                rb.position += rb.velocity * dt;
            }

            var solid = all.Where(c => !c.isTrigger).ToArray();
            for (int pass = 0; pass < 2; pass++)
                foreach (var c in solid.Where(c => IsDynamic(c.attachedRigidbody)))
                    foreach (var o in solid)
                    {
                        var rb = c.attachedRigidbody;
                        var other = o.attachedRigidbody;
                        if (o == c || other == rb || ignored.Contains((c, o))) continue;
                        Vector2 ov = Overlap(c, o);
                        if (ov.x <= 0 || ov.y <= 0) continue;
                        float share = IsDynamic(other) ? 0.5f : 1f;
                        Vector2 d = c.Center - o.Center;
                        Vector2 push = ov.x < ov.y ? new Vector2(Math.Sign(d.x == 0 ? 1 : d.x) * ov.x, 0) : new Vector2(0, Math.Sign(d.y == 0 ? 1 : d.y) * ov.y);
                        rb.position += push * share;
                        if (share < 1f) other.position -= push * share;
                        if (push.x != 0 && rb.velocity.x * push.x < 0) rb.velocity.x = 0;
                        if (push.y != 0 && rb.velocity.y * push.y < 0) rb.velocity.y = 0;
                    }

            var now = new Dictionary<(Collider2D a, Collider2D b), bool>();
            foreach (var a in all.Where(c => c.attachedRigidbody))
                foreach (var b in all)
                {
                    if (a == b || a.attachedRigidbody == b.attachedRigidbody || ignored.Contains((a, b))) continue;
                    if (now.ContainsKey((b, a))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    Vector2 ov = Overlap(a, b);
                    bool touching = trigger
                        ? ov.x > 0 && ov.y > 0
                        : (IsDynamic(a.attachedRigidbody) || IsDynamic(b.attachedRigidbody)) && ov.x > -ContactTolerance && ov.y > -ContactTolerance && Math.Max(ov.x, ov.y) > 0;
                    if (touching) now[(a, b)] = trigger;
                }

            var before = contacts;
            contacts = now;
            foreach (var kv in now)
                Notify(kv.Key.a, kv.Key.b, kv.Value, before.ContainsKey(kv.Key) || before.ContainsKey((kv.Key.b, kv.Key.a)) ? "Stay" : "Enter");
            foreach (var kv in before)
                if (!now.ContainsKey(kv.Key) && !now.ContainsKey((kv.Key.b, kv.Key.a))) Notify(kv.Key.a, kv.Key.b, kv.Value, "Exit");
        }

        static void Notify(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            Send(a, b, trigger, phase);
            Send(b, a, trigger, phase);
        }

        static void Send(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (!self || !self.gameObject.activeInHierarchy || !other) return;
            var receivers = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb && rb.gameObject != self.gameObject) receivers.Add(rb.gameObject);
            object arg = trigger ? (object)other : new Collision2D { collider = other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            foreach (var g in receivers)
                foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
                    if (m && m.gameObject.activeInHierarchy) Engine.Send(m, message, arg);
        }

        /// <summary>
        /// The default mask of -1 includes every layer; Unity's default is DefaultRaycastLayers,
        /// which leaves out the Ignore Raycast layer.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Touches(c, point, radius)).ToArray();

        static bool Touches(Collider2D c, Vector2 p, float r)
        {
            if (c is CircleCollider2D cc) return (c.Center - p).magnitude <= cc.WorldRadius + r;
            Vector2 h = c.HalfSize, d = p - c.Center;
            var nearest = new Vector2(Math.Clamp(d.x, -h.x, h.x), Math.Clamp(d.y, -h.y, h.y));
            return (d - nearest).magnitude <= r;
        }

        /// <summary>
        /// Tests every collider on every layer with no distance limit; Unity's overload defaults to
        /// DefaultRaycastLayers and so skips the Ignore Raycast layer, which this stub does not.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Vector2 dir = direction.normalized;
            var best = new RaycastHit2D { distance = float.MaxValue };
            foreach (var c in Colliders())
            {
                float? t = c is CircleCollider2D cc ? RayCircle(origin, dir, c.Center, cc.WorldRadius) : RayBox(origin, dir, c.Center, c.HalfSize);
                if (t.HasValue && t.Value < best.distance) best = new RaycastHit2D { collider = c, distance = t.Value, point = origin + dir * t.Value };
            }
            return best.collider ? best : default;
        }

        static float? RayBox(Vector2 o, Vector2 d, Vector2 center, Vector2 h)
        {
            float tmin = 0, tmax = float.MaxValue;
            for (int axis = 0; axis < 2; axis++)
            {
                float oo = axis == 0 ? o.x : o.y, dd = axis == 0 ? d.x : d.y, lo = (axis == 0 ? center.x - h.x : center.y - h.y), hi = (axis == 0 ? center.x + h.x : center.y + h.y);
                if (Math.Abs(dd) < 1e-8f) { if (oo < lo || oo > hi) return null; continue; }
                float t1 = (lo - oo) / dd, t2 = (hi - oo) / dd;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return null;
            }
            return tmin;
        }

        static float? RayCircle(Vector2 o, Vector2 d, Vector2 c, float r)
        {
            Vector2 m = o - c;
            float b = m.x * d.x + m.y * d.y, cc = m.x * m.x + m.y * m.y - r * r;
            if (cc <= 0) return 0;
            float disc = b * b - cc;
            if (b > 0 || disc < 0) return null;
            return -b - MathF.Sqrt(disc);
        }
    }
}
