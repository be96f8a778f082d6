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
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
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

        /// <summary>Moves the object and stops it on top of a collider below it.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            isGrounded = false;
            if (motion.y <= 0)
                foreach (Collider c in Physics.All().Where(c => c.gameObject != gameObject))
                {
                    Vector3 min, max;
                    c.Box(out min, out max);
                    bool above = to.x + radius > min.x && to.x - radius < max.x && to.z + radius > min.z && to.z - radius < max.z;
                    if (above && from.y - height / 2 >= max.y - 0.01f && to.y - height / 2 <= max.y)
                    {
                        to.y = max.y + height / 2;
                        isGrounded = true;
                    }
                }
            transform.position = to;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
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
