// Stand-in for the Unity engine's colliders and physics queries: Collider, BoxCollider, MeshCollider,
// Collider2D, BoxCollider2D (enabled, size, world bounds computed from the transform), Ray, RaycastHit,
// Physics.Raycast and PrimitiveType; and the 2D contacts that Unity's physics step reports (Contacts2D). There
// is no 3D physics world here: a ray hits nothing and no 3D collision message is ever sent.
using System.Collections.Generic;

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

    // The 2D contacts, stepped by EngineLoop before Update, as Unity's physics step runs before it: every two
    // enabled Collider2D on objects active in the hierarchy whose world bounds overlap in x and y touch, unless
    // they are of one body (one object is the other or lies under it). No layers, rigidbodies or exit message.
    // Each object's scripts, disabled ones too as in the engine, get OnTriggerEnter2D(the other collider) in
    // the first frame of a touch and OnTriggerStay2D(the other) in each later frame while it lasts.
    static class Contacts2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in GameObject.LiveObjects)
            {
                foreach (Component c in go.ComponentList)
                {
                    if (c is Collider2D col && Touchable(col))
                    {
                        colliders.Add(col);
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Bounds ab = a.bounds, bb = b.bounds;
                    if (ab.min.x <= bb.max.x && bb.min.x <= ab.max.x && ab.min.y <= bb.max.y && bb.min.y <= ab.max.y
                        && !Under(a.transform, b.transform) && !Under(b.transform, a.transform))
                    {
                        now.Add((a, b));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach ((Collider2D a, Collider2D b) in now)
            {
                string message = before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Tell(a, b, message);
                Tell(b, a, message);
            }
        }

        // An earlier message may have disabled, deactivated or destroyed either side.
        static void Tell(Collider2D to, Collider2D other, string message)
        {
            if (!Touchable(to) || !Touchable(other))
            {
                return;
            }
            foreach (MonoBehaviour script in to.GetComponents<MonoBehaviour>())
            {
                Messages.Send(script, message, other);
            }
        }

        // Whether t is root or lies under it.
        static bool Under(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }

        static bool Touchable(Collider2D col)
        {
            return !col.isDestroyed && col.enabled && col.gameObject.activeInHierarchy;
        }
    }
}
