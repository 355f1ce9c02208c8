// Stand-in for UnityEngine's Rigidbody: holds velocity and mass; Physics.Simulate moves non-kinematic bodies by their
// velocity (no gravity: the game's bodies float in its 2D plane) and decides which colliders may touch.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void Sleep()
        {
            velocity = Vector3.zero;
        }
    }
}
