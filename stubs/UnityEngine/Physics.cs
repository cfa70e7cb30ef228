// Stand-in for the Unity engine's colliders and physics queries: Collider, BoxCollider, MeshCollider,
// Collider2D, BoxCollider2D (enabled, size, world bounds computed from the transform), Ray, RaycastHit,
// Physics.Raycast and PrimitiveType. There is no physics world here: a ray hits nothing and no collision or
// trigger message is ever sent.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        // The world-space box around the collider's shape.
        public Bounds bounds
        {
            get { return Bounds.AroundLocalBox(transform, Vector3.zero, size); }
        }
    }

    public class MeshCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds
        {
            get { return Bounds.AroundLocalBox(transform, Vector3.zero, Vector3.zero); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        // Flat: no depth.
        public override Bounds bounds
        {
            get { return Bounds.AroundLocalBox(transform, Vector3.zero, new Vector3(size.x, size.y, 0f)); }
        }
    }

    public struct Ray
    {
    }

    public struct RaycastHit
    {
        public Collider collider { get; }
    }

    public static class Physics
    {
        // Nothing is ever hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public enum PrimitiveType
    {
        Cube = 3,
        Plane = 4
    }
}
