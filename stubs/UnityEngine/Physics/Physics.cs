// Stand-in for UnityEngine's Physics: the frame loop's Simulate(step) moves rigidbodies by their velocity, applies the
// position constraints, then tests every pair of enabled colliders for overlap (as spheres) and sends
// OnTriggerEnter/OnTriggerExit (a trigger in the pair) or OnCollisionEnter (two solid colliders, one on a non-kinematic
// body) to both colliders' objects and their bodies' objects, as Unity does. A pair touches only if one side has a
// Rigidbody, and never within one body. OverlapSphere answers the colliders that a sphere overlaps on the layers of a
// mask.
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
            public Vector3 a;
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
            var sphere = new Shape { a = position, r = radius };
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
            c.Round(out s.a, out s.r);
            return s;
        }

        static bool Overlap(Shape x, Shape y)
        {
            return (x.a - y.a).sqrMagnitude <= (x.r + y.r) * (x.r + y.r);
        }

        // Absolute world scale, per axis.
        internal static Vector3 Scale(Transform t)
        {
            Vector3 s = t.lossyScale;
            return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
        }
    }
}
