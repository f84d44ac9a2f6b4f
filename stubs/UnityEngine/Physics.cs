/*
 * Stand-in for the Unity engine's physics (PhysicsModule), not the engine itself: colliders as
 * boxes around their objects for raycasts and trigger contacts, and a Rigidbody that holds what is
 * set on it. Only the members the game's scripts call.
 */
using System;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var dir = direction.normalized;
            foreach (var c in Host.all.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy))
            {
                Vector3 min = c.Min, max = c.Max;
                if (Enters(origin, dir, min, max, out float t) && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = t };
            }
            return hitInfo.collider != null;
        }

        // Where the ray enters the box; a ray that starts inside does not count.
        static bool Enters(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float near)
        {
            near = 0;
            float far = float.MaxValue;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                inside &= o[i] > min[i] && o[i] < max[i];
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            return !inside;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 Center => Vector3.zero;
        internal virtual Vector3 Extents => Vector3.zero;
        /// <summary>
        /// Every collider here is an axis-aligned box that ignores rotation and scale, and capsules
        /// and controllers become boxes of radius by half-height. Unity tests against the real,
        /// rotated shape.
        /// </summary>
        internal Vector3 Min => transform.position + Center - Extents;
        internal Vector3 Max => transform.position + Center + Extents;

        internal bool Overlaps(Collider other)
        {
            Vector3 a0 = Min, a1 = Max, b0 = other.Min, b1 = other.Max;
            for (int i = 0; i < 3; i++) if (a1[i] < b0[i] || b1[i] < a0[i]) return false;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center => center;
        internal override Vector3 Extents => size / 2;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        internal override Vector3 Extents => new Vector3(radius, height / 2, radius);
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f;
        internal override Vector3 Extents => new Vector3(radius, height / 2, radius);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public RigidbodyConstraints constraints;
        public bool isKinematic, useGravity = true;
        public float maxAngularVelocity = 7f;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The mode is ignored: the torque, turned to world space and scaled by the frame time,
            // goes straight into angular velocity. Unity scales it by the inertia tensor according
            // to the mode.
            angularVelocity = angularVelocity + transform.rotation * torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }
}
