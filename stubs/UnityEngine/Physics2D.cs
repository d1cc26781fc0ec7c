// A plain stand-in for the game engine, so that the scripts in src/ run here: box colliders, ray tests and
// the collision reports that a host builds. There is no physics simulation.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds => new Bounds(transform.position + (Vector3)offset, size);
    }

    public class Rigidbody2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // The nearest box of an active object on a layer in layerMask that the ray meets within distance;
        // a box that holds the origin is met at distance 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var dir = direction * (1f / length);
            var nearest = new RaycastHit2D();
            var boxes = Engine.objects.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0)
                .SelectMany(o => o.components).OfType<BoxCollider2D>().Where(b => b.enabled);
            foreach (var box in boxes)
            {
                Bounds b = box.bounds;
                float enter = 0, exit = distance;
                if (Slab(origin.x, dir.x, b.min.x, b.max.x, ref enter, ref exit)
                    && Slab(origin.y, dir.y, b.min.y, b.max.y, ref enter, ref exit)
                    && (!nearest || enter < nearest.distance))
                    nearest = new RaycastHit2D { collider = box, distance = enter };
            }
            return nearest;
        }

        // Narrows [enter, exit] to the stretch of the ray between min and max on one axis.
        static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
        {
            if (dir == 0)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
