// Stands in for Unity's physics as the game uses it: colliders that mark touch areas (their
// centre and size are held) and ray casts from the camera. There is no physics engine here: a ray
// hits the enabled collider of the object the host's finger is on (Input.finger), and nothing else.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }

        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            Collider collider = Input.finger != null ? Input.finger.GetComponent<Collider>() : null;
            return collider != null && collider.enabled ? new[] { new RaycastHit(collider) } : new RaycastHit[0];
        }
    }
}
