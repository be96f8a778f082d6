// Stand-in of the Unity engine, written from the calls in src/: plain physics. A collider is the box that
// its object's position and scale span; rigidbodies fall and report their first contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal virtual void Box(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale, h = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            min = transform.position - h;
            max = transform.position + h;
        }
        internal bool Overlaps(Collider other)
        {
            Vector3 a0, a1, b0, b1;
            Box(out a0, out a1);
            other.Box(out b0, out b1);
            return Physics.Overlap(a0, a1, b0, b1);
        }
    }

    public enum CollisionFlags { None = 0, Below = 4 }

    public sealed class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        public bool isGrounded { get; private set; }

        internal override void Box(out Vector3 min, out Vector3 max)
        {
            Vector3 h = new Vector3(radius, height / 2, radius);
            min = transform.position - h;
            max = transform.position + h;
        }

        /// <summary>
        /// Moves the object: falling, it stops on top of a box below it and is grounded; a sideways move that would
        /// take it into a box stops on that axis. The boxes are the other colliders and the solid cells of Physics.cells.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 h = new Vector3(radius, height / 2, radius), from = transform.position, to = from;
            List<Collider> others = Physics.All().Where(c => c.gameObject != gameObject).ToList();
            to.y += motion.y;
            isGrounded = false;
            if (motion.y <= 0)
                foreach (var b in Physics.Boxes(to - h - new Vector3(0, 0.01f, 0), from + h, others))
                    if (from.y - h.y >= b.max.y - 0.01f && to.y - h.y <= b.max.y)
                    {
                        to.y = b.max.y + h.y;
                        isGrounded = true;
                    }
            if (!Blocked(to, to + new Vector3(motion.x, 0, 0), h, others)) to.x += motion.x;
            if (!Blocked(to, to + new Vector3(0, 0, motion.z), h, others)) to.z += motion.z;
            transform.position = to;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }

        /// <summary>Whether the box at next meets a box that it does not meet at now (one it is in does not hold it).</summary>
        static bool Blocked(Vector3 now, Vector3 next, Vector3 h, List<Collider> others)
        {
            return Physics.Boxes(next - h, next + h, others).Any(b => !Physics.Overlap(b.min, b.max, now - h, now + h));
        }
    }

    public sealed class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public Vector3 velocity;
        [NonSerialized] Vector3 force;
        [NonSerialized] readonly HashSet<Collider> touching = new HashSet<Collider>();

        public void AddForce(Vector3 force) { this.force = this.force + force; }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            velocity = velocity + (force / mass + new Vector3(0, -9.81f, 0)) * dt;
            force = Vector3.zero;
            transform.position = transform.position + velocity * dt;
            Collider own = GetComponent<Collider>() ?? new Collider { go = gameObject };
            foreach (Collider c in Physics.All().Where(c => c.gameObject != gameObject))
            {
                if (!own.Overlaps(c)) touching.Remove(c);
                else if (touching.Add(c)) Host.Send(gameObject, "OnCollisionEnter", new Collision { collider = c }, SendMessageOptions.DontRequireReceiver, false);
            }
        }
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
        public float distance { get; set; }
        public Vector3 point { get; set; }
    }

    public struct LayerMask { }

    public class Physics
    {
        internal static IEnumerable<Collider> All() { return Host.Live().SelectMany(g => g.components.OfType<Collider>()).ToList(); }

        /// <summary>Unit boxes of the solid cells within a region, as the voxel map (stubs/Voxel) hands them in: characters meet them.</summary>
        internal static Func<Vector3, Vector3, IEnumerable<(Vector3 min, Vector3 max)>> cells = (min, max) => Enumerable.Empty<(Vector3, Vector3)>();

        internal static bool Overlap(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1)
        {
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }

        /// <summary>The boxes of the given colliders and of the solid cells that overlap the region.</summary>
        internal static IEnumerable<(Vector3 min, Vector3 max)> Boxes(Vector3 min, Vector3 max, List<Collider> colliders)
        {
            foreach (Collider c in colliders)
            {
                Vector3 a, b;
                c.Box(out a, out b);
                if (Overlap(a, b, min, max)) yield return (a, b);
            }
            foreach (var cell in cells(min, max)) yield return cell;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
        /// <summary>The nearest collider within the distance; as in Unity, a collider that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            bool found = false;
            foreach (Collider c in All())
            {
                Vector3 min, max;
                c.Box(out min, out max);
                float near = 0, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (v == 0) { if (o < lo || o > hi) far = -1; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                bool inside = origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z;
                if (!inside && near <= far && near <= maxDistance && (!found || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
                    found = true;
                }
            }
            return found;
        }
    }
}
