// Stand-in for Unity's physics: Unity is a whole engine that can't be had here. Plain axis-aligned
// boxes and spheres: bodies fall, move and rest on static colliders, contacts send their messages,
// rays and spheres find colliders; shapes don't turn and nothing is pushed apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's ForceMode also has Acceleration and VelocityChange; this stub has only Force and
    /// Impulse.
    /// </summary>
    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float drag;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force / mass : force / mass * 0.02f;
        }

        // Away from the position (lowered by upwardsModifier), weaker with distance, none beyond the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            float distance = (transform.position - explosionPosition).magnitude;
            if (distance > explosionRadius)
                return;
            Vector3 away = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(away * explosionForce * (1 - distance / explosionRadius), mode);
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal abstract Vector3 Center { get; }
        internal abstract Vector3 Size { get; }

        /// <summary>
        /// These bounds stay axis-aligned whatever the object's rotation, unlike Unity's, which
        /// grow to enclose the turned shape.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position + Center, Size);

        // Its object's Rigidbody or its nearest parent's.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null)
                        return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Center => center;
        internal override Vector3 Size => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 Center => center;
        internal override Vector3 Size => new Vector3(2 * radius, 2 * radius, 2 * radius);
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents => size / 2;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        internal bool Overlaps(Bounds other, float slack)
        {
            for (int i = 0; i < 3; i++)
                if (min[i] >= other.max[i] + slack || other.min[i] >= max[i] + slack)
                    return false;
            return true;
        }

        // Where a ray from outside first enters these bounds, if it does.
        internal float? Hit(Ray ray)
        {
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float origin = ray.origin[i], direction = ray.direction[i];
                if (Math.Abs(direction) < 1e-9f)
                {
                    if (origin <= min[i] || origin >= max[i])
                        return null;
                    continue;
                }
                float t1 = (min[i] - origin) / direction, t2 = (max[i] - origin) / direction;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return null;
            }
            return near;
        }

        internal float Distance(Vector3 point)
        {
            var closest = new Vector3(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y), Math.Clamp(point.z, min.z, max.z));
            return (closest - point).magnitude;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collider collider { get; }
        public Vector3 relativeVelocity { get; }

        internal Collision(GameObject gameObject, Collider collider, Vector3 relativeVelocity)
        {
            this.gameObject = gameObject;
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    /// <summary>
    /// Unity's RaycastHit also gives the collider, distance and normal; this one holds only the
    /// point.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out _, maxDistance);
        }

        // The nearest bounds hit within the distance; bounds that hold the origin are not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float? nearest = null;
            foreach (Collider collider in Colliders())
            {
                Bounds bounds = collider.bounds;
                if (bounds.Distance(ray.origin) == 0)
                    continue;
                // Rays and OverlapSphere meet each collider's bounds box, so a sphere collider
                // counts as its enclosing cube, whereas Unity tests the sphere's real surface.
                float? hit = bounds.Hit(ray);
                if (hit <= maxDistance && (nearest == null || hit < nearest))
                    nearest = hit;
            }
            if (nearest != null)
                hitInfo.point = ray.origin + ray.direction * nearest.Value;
            return nearest != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => c.bounds.Distance(position) <= radius).ToArray();
        }

        static List<Collider> Colliders() => Host.Components<Collider>().FindAll(c => c.enabled);

        internal static void Reset()
        {
            contacts.Clear();
        }

        // One 0.02 s step: bodies fall, slow and move, rest on static tops, then contacts are told.
        internal static void Step()
        {
            List<Collider> colliders = Colliders();
            Rigidbody[] bodyOf = colliders.Select(c => c.attachedRigidbody).ToArray();
            foreach (Rigidbody body in Host.Components<Rigidbody>())
            {
                if (body.isKinematic)
                    continue;
                if (body.useGravity)
                    body.velocity.y -= 9.81f * 0.02f;
                body.velocity *= Math.Max(0, 1 - body.drag * 0.02f);
                var own = Enumerable.Range(0, colliders.Count).Where(i => bodyOf[i] == body && !colliders[i].isTrigger).ToList();
                var bottoms = own.Select(i => colliders[i].bounds.min.y).ToList();
                body.transform.position += body.velocity * 0.02f;
                float lift = 0;
                for (int k = 0; k < own.Count; k++)
                    for (int s = 0; s < colliders.Count; s++)
                    {
                        Bounds moved = colliders[own[k]].bounds, ground = colliders[s].bounds;
                        if (bodyOf[s] == null && !colliders[s].isTrigger && bottoms[k] >= ground.max.y - 0.001f && moved.Overlaps(ground, 0))
                            lift = Math.Max(lift, ground.max.y - moved.min.y);
                    }
                if (lift > 0)
                {
                    body.transform.position += Vector3.up * lift;
                    body.velocity.y = Math.Max(0, body.velocity.y);
                }
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int a = 0; a < colliders.Count; a++)
                for (int b = a + 1; b < colliders.Count; b++)
                    if (bodyOf[a] != bodyOf[b] && colliders[a].bounds.Overlaps(colliders[b].bounds, 0.01f))
                        now.Add((colliders[a], colliders[b]));
            foreach (var pair in now)
                Tell(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in contacts)
                if (!now.Contains(pair))
                    Tell(pair, "Exit");
            contacts = now;
        }

        static void Tell((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Tell(pair.a, pair.b, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger);
            Tell(pair.b, pair.a, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger);
        }

        // To every script, enabled or not, on the collider's object and on its Rigidbody's object.
        static void Tell(Collider self, Collider other, string message, bool trigger)
        {
            Rigidbody body = self.attachedRigidbody, otherBody = other.attachedRigidbody;
            Vector3 relative = (otherBody != null ? otherBody.velocity : new Vector3()) - (body != null ? body.velocity : new Vector3());
            object argument = trigger ? other : new Collision(otherBody != null ? otherBody.gameObject : other.gameObject, other, relative);
            var receivers = new List<Component>(self.gameObject.components);
            if (body != null && body.gameObject != self.gameObject)
                receivers.AddRange(body.gameObject.components);
            foreach (Component receiver in receivers)
                if (receiver is MonoBehaviour)
                    Host.Send(receiver, message, argument);
        }
    }
}
