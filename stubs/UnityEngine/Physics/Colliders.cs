// Stand-in for UnityEngine's 3D colliders (Collider, SphereCollider, BoxCollider, CapsuleCollider) and Collision:
// they hold their shape for the small overlap step in Physics.Simulate.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal Rigidbody Body => GetComponentInParent<Rigidbody>();

        // World shape as a segment a-b swept by radius r; false for a box.
        internal virtual bool Round(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = transform.position;
            r = 0f;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool Round(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = transform.TransformPoint(center);
            Vector3 s = Physics.Scale(transform);
            r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override bool Round(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = Physics.Scale(transform);
            Vector3 axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
            r = radius * (direction == 0 ? Mathf.Max(s.y, s.z) : direction == 1 ? Mathf.Max(s.x, s.z) : Mathf.Max(s.x, s.y));
            float along = direction == 0 ? s.x : direction == 1 ? s.y : s.z;
            float half = along > 0f ? Mathf.Max(0f, height * 0.5f * along - r) / along : 0f;
            a = transform.TransformPoint(center - axis * half);
            b = transform.TransformPoint(center + axis * half);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Round(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = default;
            r = 0f;
            return false;
        }

        // The point of the box nearest to a world point.
        internal Vector3 Closest(Vector3 world)
        {
            Vector3 p = transform.InverseTransformPoint(world);
            Vector3 min = center - size * 0.5f;
            Vector3 max = center + size * 0.5f;
            p = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            return transform.TransformPoint(p);
        }
    }

    public class Collision
    {
        public Collider collider { get; }

        public Collision(Collider other)
        {
            collider = other;
        }
    }
}
