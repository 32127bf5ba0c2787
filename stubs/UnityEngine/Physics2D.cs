// A stand-in for the Unity engine, not the engine: plain 2D physics. Colliders are boxes and circles
// placed by their transform; a box is turned by its transform's world rotation about z (raycasts take
// boxes unturned). After each FixedUpdate, pairs that start, keep on or stop overlapping get the
// trigger or collision messages. No forces, gravity or push-out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 center => transform.TransformPoint(offset);

        /// <summary>Half extents of the shape in world units.</summary>
        internal virtual Vector2 extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(s.x) * 0.5f, Math.Abs(s.y) * 0.5f);
            }
        }

        internal virtual float circleRadius => -1;

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(s.x * size.x) * 0.5f, Math.Abs(s.y * size.y) * 0.5f);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override float circleRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override Vector2 extents => new Vector2(circleRadius, circleRadius);
    }

    /// <summary>Taken as the bounding box of its points.</summary>
    public class PolygonCollider2D : Collider2D
    {
        /// <summary>
        /// The half extents are the largest absolute x and y among the points, so the box stays
        /// centred on the collider's centre even when the points are not; Unity collides against
        /// the polygon's own outline.
        /// </summary>
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Vector2 extents
        {
            get
            {
                float w = 0, h = 0;
                foreach (Vector2 p in points)
                {
                    w = Math.Max(w, Math.Abs(p.x));
                    h = Math.Max(h, Math.Abs(p.y));
                }
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(s.x) * w, Math.Abs(s.y) * h);
            }
        }
    }

    /// <summary>
    /// Only MovePosition exists here, with no velocity, mass, gravity or body type, all of which
    /// the Unity class has.
    /// </summary>
    public class Rigidbody2D : Component
    {
        [NonSerialized] internal Vector2? target;

        /// <summary>Moves the object at the next physics step.</summary>
        public void MovePosition(Vector2 position) => target = position;
    }

    /// <summary>
    /// Carries only the other object; Unity's Collision2D also gives the contact points, both
    /// colliders, the rigidbody and the relative velocity.
    /// </summary>
    public class Collision2D
    {
        internal Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public float distance { get; set; }
        public Vector2 point { get; set; }
        public Collider2D collider { get; set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground" };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public static class Physics2D
    {
        static Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)> touching = new Dictionary<(int, int), (Collider2D, Collider2D, bool)>();

        static List<Collider2D> Active()
        {
            var found = new List<Collider2D>();
            foreach (GameObject go in World.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component component in go.components)
                {
                    if (component is Collider2D collider && collider.enabledRaw && !collider.destroyed) found.Add(collider);
                }
            }
            return found;
        }

        /// <summary>
        /// A collider's place this step: centre, half extents along its own x axis u and y axis
        /// (u turned a quarter left), radius (-1 for a box).
        /// </summary>
        struct Shape
        {
            public Vector2 c, e, u;
            public float r;

            public Shape(Collider2D collider)
            {
                c = collider.center;
                r = collider.circleRadius;
                e = collider.extents;
                Vector3 right = collider.transform.right;
                u = new Vector2(right.x, right.y);
            }

            /// <summary>How far the box reaches from its centre along the unit direction n.</summary>
            public float Reach(Vector2 n) => e.x * Math.Abs(u.x * n.x + u.y * n.y) + e.y * Math.Abs(u.x * n.y - u.y * n.x);
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.r >= 0 && b.r >= 0)
            {
                float dx = a.c.x - b.c.x, dy = a.c.y - b.c.y;
                return dx * dx + dy * dy < (a.r + b.r) * (a.r + b.r);
            }
            if (a.r < 0 && b.r < 0)
            {
                // Two boxes overlap unless one of their four edge directions separates them.
                foreach (Vector2 n in new[] { a.u, new Vector2(-a.u.y, a.u.x), b.u, new Vector2(-b.u.y, b.u.x) })
                {
                    if (Math.Abs((b.c.x - a.c.x) * n.x + (b.c.y - a.c.y) * n.y) >= a.Reach(n) + b.Reach(n)) return false;
                }
                return true;
            }
            // A circle against a box, in the box's own frame: the nearest point of the box.
            Shape circle = a.r >= 0 ? a : b, box = a.r >= 0 ? b : a;
            float cx = circle.c.x - box.c.x, cy = circle.c.y - box.c.y;
            float lx = cx * box.u.x + cy * box.u.y, ly = cy * box.u.x - cx * box.u.y;
            float nx = lx - Math.Clamp(lx, -box.e.x, box.e.x), ny = ly - Math.Clamp(ly, -box.e.y, box.e.y);
            return nx * nx + ny * ny < circle.r * circle.r;
        }

        /// <summary>Applies MovePosition, then sends the messages of the pairs that changed.</summary>
        internal static void Step()
        {
            foreach (GameObject go in World.objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && body.target.HasValue)
                {
                    Vector2 p = body.target.Value;
                    body.target = null;
                    go.transform.position = new Vector3(p.x, p.y, go.transform.position.z);
                }
            }
            List<Collider2D> colliders = Active();
            var bodies = new Rigidbody2D[colliders.Count];
            var shapes = new Shape[colliders.Count];
            for (int i = 0; i < colliders.Count; i++)
            {
                bodies[i] = colliders[i].attachedRigidbody;
                shapes[i] = new Shape(colliders[i]);
            }
            var now = new Dictionary<(int, int), (Collider2D, Collider2D, bool)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (!Overlap(shapes[i], shapes[j])) continue;
                    Collider2D a = colliders[i], b = colliders[j];
                    now[(Math.Min(a.id, b.id), Math.Max(a.id, b.id))] = (a, b, a.isTrigger || b.isTrigger);
                }
            }
            var before = touching;
            touching = now;
            foreach (var pair in now)
            {
                bool stay = before.ContainsKey(pair.Key);
                Notify(pair.Value.Item1, pair.Value.Item2, pair.Value.Item3, stay ? "Stay" : "Enter");
            }
            foreach (var pair in before)
            {
                if (!now.ContainsKey(pair.Key)) Notify(pair.Value.a, pair.Value.b, pair.Value.trigger, "Exit");
            }
        }

        static void Notify(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            if (trigger)
            {
                Send(a.gameObject, "OnTrigger" + phase + "2D", b);
                Send(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else if (phase != "Stay")
            {
                // Solid pairs get Enter and Exit here but never OnCollisionStay2D, which Unity
                // sends on each step while the contact lasts; trigger pairs do get their Stay
                // message.
                Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D(b.gameObject));
                Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D(a.gameObject));
            }
        }

        static void Send(GameObject go, string message, object argument)
        {
            if (go != null && go.activeInHierarchy) World.SendTo(go, message, argument);
        }

        /// <summary>The nearest hit on those layers; a ray that starts inside a collider hits it at 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (length == 0) return default;
            Vector2 d = new Vector2(direction.x / length, direction.y / length);
            RaycastHit2D best = default;
            float bestDistance = float.PositiveInfinity;
            foreach (Collider2D collider in Active())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                float t = Enter(collider, origin, d);
                if (t >= 0 && t <= distance && t < bestDistance)
                {
                    bestDistance = t;
                    best = new RaycastHit2D { distance = t, point = origin + d * t, collider = collider };
                }
            }
            return best;
        }

        static float Enter(Collider2D collider, Vector2 o, Vector2 d)
        {
            Vector2 c = collider.center;
            float r = collider.circleRadius;
            if (r >= 0)
            {
                float fx = o.x - c.x, fy = o.y - c.y;
                float cc = fx * fx + fy * fy - r * r;
                if (cc <= 0) return 0;
                float bb = fx * d.x + fy * d.y;
                float disc = bb * bb - cc;
                if (disc < 0) return -1;
                float t = -bb - (float)Math.Sqrt(disc);
                return t >= 0 ? t : -1;
            }
            Vector2 e = collider.extents;
            float tMin = 0, tMax = float.PositiveInfinity;
            if (!Slab(o.x, d.x, c.x - e.x, c.x + e.x, ref tMin, ref tMax)) return -1;
            if (!Slab(o.y, d.y, c.y - e.y, c.y + e.y, ref tMin, ref tMax)) return -1;
            return tMin;
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            tMin = Math.Max(tMin, t1);
            tMax = Math.Min(tMax, t2);
            return tMin <= tMax;
        }
    }
}
