// Stand-in for the Unity engine: 2D colliders, bodies and their contact messages, only the members
// the game's scripts and example/ call. No forces, gravity or pushing: only scripts move bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    /// <summary>A box of size, scaled by the transform and turned by its z angle.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }

        /// <summary>Unit normal pointing from the other collider toward the one receiving the message.</summary>
        public Vector2 normal { get; internal set; }
    }

    /// <summary>Describes the other side of a contact.</summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only the zero direction the scripts use: a point test that returns the first non-trigger
        /// collider under origin, or a hit whose collider is null.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var probe = new Circle { center = origin, radius = 0 };
            return new RaycastHit2D { collider = Live().FirstOrDefault(c => !c.isTrigger && Overlap(probe, Shape(c), out _, out _, true)) };
        }

        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => touching.Clear();

        static IEnumerable<Collider2D> Live() => EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled);

        static bool Dynamic(Collider2D c)
        {
            var body = c.GetComponent<Rigidbody2D>();
            return body != null && !body.isKinematic;
        }

        /// <summary>
        /// Tests every pair where one side has a non-kinematic body: a new overlap sends Enter to both
        /// objects, a lasting one Stay, a separation Exit. A pair that stops qualifying ends silently.
        /// </summary>
        internal static void Step()
        {
            var colliders = Live().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var messages = new List<Action>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Dynamic(a) && !Dynamic(b))
                    {
                        continue;
                    }
                    bool was = touching.Contains((a, b));
                    bool overlap = Overlap(Shape(a), Shape(b), out Vector2 point, out Vector2 normal, false);
                    if (overlap)
                    {
                        now.Add((a, b));
                    }
                    string phase = overlap ? (was ? "Stay" : "Enter") : was ? "Exit" : null;
                    if (phase != null)
                    {
                        messages.Add(() => Send(a, b, phase, point, normal));
                        messages.Add(() => Send(b, a, phase, point, -(Vector3)normal));
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            messages.ForEach(m => m());
        }

        static void Send(Collider2D self, Collider2D other, string phase, Vector2 point, Vector2 normal)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            object arg = trigger ? other : new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { point = point, normal = normal } } };
            foreach (MonoBehaviour b in self.gameObject.GetComponents<MonoBehaviour>())
            {
                EngineHost.Call(b, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
            }
        }

        class Circle
        {
            public Vector2 center;
            public float radius;
        }

        class Box : Circle
        {
            public Vector2 half;
            public float angle;
        }

        static Circle Shape(Collider2D c)
        {
            Vector3 s = c.transform.lossyScale;
            if (c is BoxCollider2D box)
            {
                return new Box { center = c.transform.position, half = new Vector2(box.size.x * Math.Abs(s.x) / 2, box.size.y * Math.Abs(s.y) / 2), angle = c.transform.worldZ };
            }
            return new Circle { center = c.transform.position, radius = ((CircleCollider2D)c).radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) };
        }

        /// <summary>Circle against circle or box; normal points from b toward a. Box against box never touches.</summary>
        static bool Overlap(Circle a, Circle b, out Vector2 point, out Vector2 normal, bool touchCounts)
        {
            point = normal = Vector2.zero;
            if (a is Box && b is Box)
            {
                return false;
            }
            if (a is Box)
            {
                bool hit = Overlap(b, a, out point, out normal, touchCounts);
                normal = -(Vector3)normal;
                return hit;
            }
            if (b is Box box)
            {
                Vector3 local = Transform.Rotate(a.center - (Vector3)box.center, -box.angle);
                var q = new Vector2(Mathf.Clamp(local.x, -box.half.x, box.half.x), Mathf.Clamp(local.y, -box.half.y, box.half.y));
                Vector2 n;
                if (q.x == local.x && q.y == local.y)
                {
                    // Centre inside: push out through the nearest side.
                    float dx = box.half.x - Math.Abs(local.x), dy = box.half.y - Math.Abs(local.y);
                    n = dx < dy ? new Vector2(Math.Sign(local.x) >= 0 ? 1 : -1, 0) : new Vector2(0, Math.Sign(local.y) >= 0 ? 1 : -1);
                    q = dx < dy ? new Vector2(n.x * box.half.x, local.y) : new Vector2(local.x, n.y * box.half.y);
                }
                else
                {
                    Vector3 d = local - (Vector3)q;
                    if (touchCounts ? d.magnitude > a.radius : d.magnitude >= a.radius)
                    {
                        return false;
                    }
                    n = Vector3.Normalize(d);
                }
                normal = Transform.Rotate(n, box.angle);
                point = (Vector3)box.center + Transform.Rotate(q, box.angle);
                return true;
            }
            Vector3 between = a.center - (Vector3)b.center;
            float dist = between.magnitude;
            if (touchCounts ? dist > a.radius + b.radius : dist >= a.radius + b.radius)
            {
                return false;
            }
            normal = dist > 0 ? between / dist : new Vector3(0, 1, 0);
            point = (Vector3)b.center + (Vector3)normal * b.radius;
            return true;
        }
    }
}
