// Stand-in for UnityEngine's Physics: the frame loop's Simulate(step) moves rigidbodies by their velocity, applies the
// position constraints, then tests every pair of enabled colliders for overlap (spheres and capsules exactly, boxes as
// oriented boxes, box against box by world bounds) and sends OnTriggerEnter/OnTriggerExit (a trigger in the pair) or
// OnCollisionEnter (two solid colliders, one on a non-kinematic body) to both colliders' objects and their bodies'
// objects, as Unity does. A pair touches only if one side has a Rigidbody, and never within one body. OverlapSphere
// answers the colliders that a sphere overlaps on the layers of a mask.
using System.Collections.Generic;
using UnityEngine.Animations;

namespace UnityEngine
{
    public static class Physics
    {
        struct Shape
        {
            public Collider c;
            public Rigidbody body;
            public BoxCollider box;
            public Vector3 a, b, min, max;
            public float r;
        }

        static Dictionary<(int, int), (Collider, Collider, bool)> sTouching = new Dictionary<(int, int), (Collider, Collider, bool)>();

        static Physics()
        {
            EngineLoop.OnReset += () => sTouching.Clear();
        }

        public static void Simulate(float step)
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (!rb.isKinematic && rb.velocity != Vector3.zero)
                {
                    rb.transform.position += rb.velocity * step;
                }
            }
            foreach (var pc in Object.FindObjectsOfType<PositionConstraint>())
            {
                pc.Apply();
            }

            var shapes = new List<Shape>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled)
                {
                    shapes.Add(MakeShape(c));
                }
            }

            var now = new Dictionary<(int, int), (Collider, Collider, bool)>();
            var entered = new List<(Shape, Shape, bool)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape x = shapes[i], y = shapes[j];
                    if ((x.body == null && y.body == null) || (x.body != null && x.body == y.body))
                    {
                        continue;
                    }
                    bool trigger = x.c.isTrigger || y.c.isTrigger;
                    if (!trigger && (x.body == null || x.body.isKinematic) && (y.body == null || y.body.isKinematic))
                    {
                        continue;
                    }
                    if (!Overlap(x, y))
                    {
                        continue;
                    }
                    var key = Key(x.c, y.c);
                    now[key] = (x.c, y.c, trigger);
                    if (!sTouching.ContainsKey(key))
                    {
                        entered.Add((x, y, trigger));
                    }
                }
            }

            var left = new List<(Collider, Collider, bool)>();
            foreach (var pair in sTouching)
            {
                if (!now.ContainsKey(pair.Key))
                {
                    left.Add(pair.Value);
                }
            }
            sTouching = now;

            foreach (var (x, y, trigger) in entered)
            {
                if (trigger)
                {
                    Send(x.c, x.body, "OnTriggerEnter", y.c);
                    Send(y.c, y.body, "OnTriggerEnter", x.c);
                }
                else
                {
                    Send(x.c, x.body, "OnCollisionEnter", new Collision(y.c));
                    Send(y.c, y.body, "OnCollisionEnter", new Collision(x.c));
                }
            }
            foreach (var (x, y, trigger) in left)
            {
                // Unity sends no exit for a collider destroyed, disabled or deactivated.
                if (trigger && Live(x) && Live(y))
                {
                    Send(x, x.Body, "OnTriggerExit", y);
                    Send(y, y.Body, "OnTriggerExit", x);
                }
            }
        }

        // The enabled colliders of active objects, on a layer of the mask, that a sphere overlaps.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            Vector3 r = new Vector3(radius, radius, radius);
            var sphere = new Shape { a = position, b = position, r = radius, min = position - r, max = position + r };
            var hits = new List<Collider>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(sphere, MakeShape(c)))
                {
                    hits.Add(c);
                }
            }
            return hits.ToArray();
        }

        static (int, int) Key(Collider x, Collider y)
        {
            int a = x.GetInstanceID(), b = y.GetInstanceID();
            return a < b ? (a, b) : (b, a);
        }

        static bool Live(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        static void Send(Collider c, Rigidbody body, string message, object arg)
        {
            if (c == null || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != c.gameObject)
            {
                body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
        }

        static Shape MakeShape(Collider c)
        {
            var s = new Shape { c = c, body = c.Body };
            if (c.Round(out s.a, out s.b, out s.r))
            {
                Vector3 r = new Vector3(s.r, s.r, s.r);
                s.min = Vector3.Min(s.a, s.b) - r;
                s.max = Vector3.Max(s.a, s.b) + r;
                return s;
            }
            s.box = (BoxCollider)c;
            s.min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            s.max = -s.min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 h = s.box.size * 0.5f;
                Vector3 p = c.transform.TransformPoint(s.box.center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                s.min = Vector3.Min(s.min, p);
                s.max = Vector3.Max(s.max, p);
            }
            s.a = s.b = (s.min + s.max) * 0.5f;
            return s;
        }

        static bool Overlap(Shape x, Shape y)
        {
            if (x.max.x < y.min.x || y.max.x < x.min.x || x.max.y < y.min.y || y.max.y < x.min.y || x.max.z < y.min.z || y.max.z < x.min.z)
            {
                return false;
            }
            if (x.box != null && y.box != null)
            {
                return true;
            }
            if (x.box != null || y.box != null)
            {
                Shape box = x.box != null ? x : y, round = x.box != null ? y : x;
                Vector3 p = OnSegment(round.a, round.b, box.a);
                Vector3 q = box.box.Closest(p);
                for (int i = 0; i < 3; i++)
                {
                    p = OnSegment(round.a, round.b, q);
                    q = box.box.Closest(p);
                }
                return (p - q).sqrMagnitude <= round.r * round.r;
            }
            return SegmentDistanceSq(x.a, x.b, y.a, y.b) <= (x.r + y.r) * (x.r + y.r);
        }

        static Vector3 OnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 d = b - a;
            float len = d.sqrMagnitude;
            return len < 1e-12f ? a : a + d * Mathf.Clamp01(Vector3.Dot(p - a, d) / len);
        }

        static float SegmentDistanceSq(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            float a = d1.sqrMagnitude, e = d2.sqrMagnitude, f = Vector3.Dot(d2, r);
            float s, t;
            if (a < 1e-12f && e < 1e-12f)
            {
                return r.sqrMagnitude;
            }
            if (a < 1e-12f)
            {
                s = 0f;
                t = Mathf.Clamp01(f / e);
            }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e < 1e-12f)
                {
                    t = 0f;
                    s = Mathf.Clamp01(-c / a);
                }
                else
                {
                    float b = Vector3.Dot(d1, d2), den = a * e - b * b;
                    s = den > 1e-12f ? Mathf.Clamp01((b * f - c * e) / den) : 0f;
                    t = (b * s + f) / e;
                    if (t < 0f)
                    {
                        t = 0f;
                        s = Mathf.Clamp01(-c / a);
                    }
                    else if (t > 1f)
                    {
                        t = 1f;
                        s = Mathf.Clamp01((b - c) / a);
                    }
                }
            }
            return (p1 + d1 * s - (p2 + d2 * t)).sqrMagnitude;
        }

        // Absolute world scale, per axis.
        internal static Vector3 Scale(Transform t)
        {
            Vector3 s = t.lossyScale;
            return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
        }
    }
}
