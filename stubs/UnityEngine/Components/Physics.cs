// Stand-in for UnityEngine (engine): Physics.Raycast against the scene's box and sphere colliders, colliders, Rigidbody.
using System;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Cast(ray, out RaycastHit h) && h.distance <= maxDistance && (!found || h.distance < hitInfo.distance))
                {
                    h.collider = c; hitInfo = h; found = true;
                }
            }
            return found;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// The base gives no hit, so a collider type without its own Cast is never hit; Unity
        /// ray-tests every collider shape.
        /// </summary>
        internal virtual bool Cast(Ray ray, out RaycastHit hit) { hit = default; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        internal override bool Cast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin), d = toLocal.MultiplyVector(ray.direction);
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tIn) tIn = t1;
                if (t2 < tOut) tOut = t2;
            }
            if (tIn > tOut || tIn < 0f) return false;
            hit.distance = tIn;
            hit.point = ray.GetPoint(tIn);
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool Cast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            if (q < 0f || disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            hit.distance = t;
            hit.point = ray.GetPoint(t);
            return true;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Setting velocity moves nothing and gravity never changes it, unlike Unity's simulated
        /// body.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;

        // No physics is simulated: forces move nothing.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
        public void AddTorque(Vector3 torque) { }
    }

    public class Cloth : Component
    {
        public bool enabled = true;
    }
}
