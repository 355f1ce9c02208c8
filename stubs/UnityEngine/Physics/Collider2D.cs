// Stand-in for UnityEngine's 2D colliders: the game only keeps a PolygonCollider2D as the camera's border shape
// (handed to Cinemachine's confiner); there is no 2D simulation.
namespace UnityEngine
{
    public class Collider2D : Component
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }
}
