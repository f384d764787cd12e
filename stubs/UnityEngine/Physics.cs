// Stand-in for the Unity engine: rigidbodies, box-shaped colliders, ray casts and the collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        Vector3 force;

        public Vector3 velocity;
        public bool useGravity = true;

        /// <summary>Force acts over the next physics step; Impulse changes the velocity at once (mass 1).</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) velocity += force;
            else this.force += force;
        }

        internal void Integrate(float deltaTime)
        {
            velocity += (force + (useGravity ? Physics.gravity : Vector3.zero)) * deltaTime;
            force = Vector3.zero;
            transform.position += velocity * deltaTime;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        protected abstract Vector3 Center { get; }
        protected abstract Vector3 HalfSize { get; }

        /// <summary>The world-space box around the turned shape.</summary>
        public Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 x = r * new Vector3(HalfSize.x, 0, 0), y = r * new Vector3(0, HalfSize.y, 0), z = r * new Vector3(0, 0, HalfSize.z);
                var extents = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
                return new Bounds(transform.position + r * Center, extents * 2);
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float height = 2;
        public float radius = 0.5f;

        protected override Vector3 Center => center;
        /// <summary>
        /// The capsule is sized as an upright box here, unlike Unity, which collides with a rounded
        /// capsule laid along its direction axis.
        /// </summary>
        protected override Vector3 HalfSize => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        protected override Vector3 Center => center;
        protected override Vector3 HalfSize => size / 2;
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        const float ContactOffset = 0.01f;
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static List<Collider> Live() => Engine.Running().OfType<Collider>().Where(c => c.enabled).ToList();

        /// <summary>The nearest collider on a layer in the mask that the ray meets within maxDistance; a ray that starts inside a collider does not meet it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            // Each collider is hit through its world-space axis-aligned box from bounds, unlike
            // Unity, which tests the collider's real shape, so a turned box or a capsule can be
            // hit where Unity would miss it.
            foreach (Collider c in Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                Bounds box = c.bounds;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = origin[axis], dir = d[axis], lo = box.min[axis], hi = box.max[axis];
                    if (dir == 0)
                    {
                        if (o < lo || o > hi) far = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near >= 0 && near <= far && near <= maxDistance && (hitInfo.collider == null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return hitInfo.collider != null;
        }

        static bool Overlap(Bounds a, Bounds b, float margin, bool withY = true) =>
            a.min.x < b.max.x + margin && b.min.x < a.max.x + margin && a.min.z < b.max.z + margin && b.min.z < a.max.z + margin
            && (!withY || (a.min.y < b.max.y + margin && b.min.y < a.max.y + margin));

        /// <summary>
        /// Moves rigidbodies by their velocity, stops a falling body on top of a solid collider, then sends the
        /// messages for pairs that started or stopped touching where one of the two has a Rigidbody.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            List<Collider> colliders = Live();
            foreach (Rigidbody body in Engine.Running().OfType<Rigidbody>())
            {
                Collider own = colliders.FirstOrDefault(c => c.gameObject == body.gameObject && !c.isTrigger);
                float bottomBefore = own == null ? 0 : own.bounds.min.y;
                body.Integrate(deltaTime);
                if (own == null || body.velocity.y > 0) continue;
                // Only a downward move onto the top of another solid collider is pushed back;
                // unlike Unity, sideways and upward overlaps are left as they are.
                foreach (Collider floor in colliders.Where(c => !c.isTrigger && c.GetComponentInParent<Rigidbody>() != body))
                {
                    Bounds mine = own.bounds, other = floor.bounds;
                    if (Overlap(mine, other, 0, false) && mine.min.y < other.max.y && bottomBefore >= other.max.y - ContactOffset)
                    {
                        body.transform.position += Vector3.up * (other.max.y - mine.min.y);
                        body.velocity.y = 0;
                    }
                }
            }

            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.GetComponentInParent<Rigidbody>(), bodyB = b.GetComponentInParent<Rigidbody>();
                    if ((bodyA != null || bodyB != null) && bodyA != bodyB && Overlap(a.bounds, b.bounds, ContactOffset)) touching.Add((a, b));
                }
            foreach (var (a, b) in touching.Except(contacts).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
                    Engine.SendToObject(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.SendToObject(a.gameObject, "OnCollisionEnter", new Collision(b));
                    Engine.SendToObject(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            }
            // Trigger pairs that part send nothing here, unlike Unity, which sends OnTriggerExit;
            // no Stay messages are sent either.
            foreach (var (a, b) in contacts.Except(touching).Where(p => !p.Item1.isTrigger && !p.Item2.isTrigger && !p.Item1.destroyed && !p.Item2.destroyed).ToList())
            {
                Engine.SendToObject(a.gameObject, "OnCollisionExit", new Collision(b));
                Engine.SendToObject(b.gameObject, "OnCollisionExit", new Collision(a));
            }
            contacts = touching;
        }
    }
}
