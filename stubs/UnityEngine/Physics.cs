// Stand-in for the Unity engine's 2D physics: bodies hold velocity and mass, no simulation and no
// collision detection (the host moves shells and delivers collisions with SendMessage). The
// queries OverlapCircleAll and Linecast are computed from the colliders' positions and boxes.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public Vector2 centerOfMass;
        public bool isKinematic;

        // An impulse changes the velocity at once; a force acts over one physics step.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
        }
    }

    /// <summary>A box collider: offset and size, in the object's space.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
        /// <summary>
        /// Half-sizes take the world scale but not the rotation, so a turned box stays axis-aligned
        /// here, unlike Unity, whose bounds enclose the rotated box.
        /// </summary>
        internal Vector2 Half { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2); } }

        public Bounds bounds { get { return new Bounds { center = Center, extents = Half }; } }
    }

    public class FixedJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Vector3 ClosestPoint(Vector3 p)
        {
            // The result keeps the box centre's z, unlike Unity, which clamps z into the box as
            // well.
            return new Vector3(Mathf.Clamp(p.x, center.x - extents.x, center.x + extents.x), Mathf.Clamp(p.y, center.y - extents.y, center.y + extents.y), center.z);
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        /// <summary>
        /// Looks only on the collider's own object, unlike Unity, which gives the body attached to
        /// the collider, including one on a parent.
        /// </summary>
        public Rigidbody2D rigidbody { get { return collider.GetComponent<Rigidbody2D>(); } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Ground" };

        public static int NameToLayer(string name) { return System.Array.IndexOf(names, name); }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Engine.Active<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = ~4)
        {
            return Colliders(layerMask).Where(c => Vector2.Distance(c.bounds.ClosestPoint(point), point) <= radius).ToArray();
        }

        // The first collider the segment enters, by the slab method.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = ~4)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            Vector2 d = end - start;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Vector2 lo = c.Center - c.Half, hi = c.Center + c.Half;
                float t0 = 0, t1 = 1;
                bool hit = Slab(start.x, d.x, lo.x, hi.x, ref t0, ref t1) && Slab(start.y, d.y, lo.y, hi.y, ref t0, ref t1);
                if (hit && t0 < bestT)
                {
                    bestT = t0;
                    best = new RaycastHit2D { collider = c };
                }
            }
            return best;
        }

        static bool Slab(float s, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (Mathf.Abs(d) < 1e-7f) return s >= lo && s <= hi;
            float a = (lo - s) / d, b = (hi - s) / d;
            t0 = Mathf.Max(t0, Mathf.Min(a, b));
            t1 = Mathf.Min(t1, Mathf.Max(a, b));
            return t0 <= t1;
        }
    }
}
