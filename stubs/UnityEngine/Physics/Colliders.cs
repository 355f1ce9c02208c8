// Stand-in for UnityEngine's 3D colliders (Collider, SphereCollider, BoxCollider, CapsuleCollider) and Collision:
// a sphere holds its shape for the small overlap step in Physics.Simulate; the assets have no other shape, so
// BoxCollider and CapsuleCollider are only named (as a plain Collider, they are a point).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal Rigidbody Body => GetComponentInParent<Rigidbody>();

        // World shape as a sphere: centre a, radius r.
        internal virtual void Round(out Vector3 a, out float r)
        {
            a = transform.position;
            r = 0f;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void Round(out Vector3 a, out float r)
        {
            a = transform.TransformPoint(center);
            Vector3 s = Physics.Scale(transform);
            r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
        }
    }

    public class CapsuleCollider : Collider
    {
    }

    public class BoxCollider : Collider
    {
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
