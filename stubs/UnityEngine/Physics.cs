// Stand-in for the Unity engine: rays, layer masks, box colliders and Physics.Raycast against them.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A box of the given local centre and size, placed by the object's transform.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider of an active object on a layer in the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            // Only BoxCollider components are cast against, so any other Collider subclass is
            // never hit; Unity's Raycast tests colliders of every shape.
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }
                Matrix toLocal = box.transform.localToWorld.Inverse();
                Vector3 origin = toLocal.MultiplyPoint(ray.origin);
                Vector3 direction = toLocal.MultiplyVector(ray.direction);
                if (Intersect(origin, direction, box.center - box.size * 0.5f, box.center + box.size * 0.5f, out float t))
                {
                    Vector3 point = ray.origin + ray.direction * t;
                    float distance = Vector3.Distance(ray.origin, point);
                    if (distance <= maxDistance && (!found || distance < hitInfo.distance))
                    {
                        hitInfo = new RaycastHit { collider = box, point = point, distance = distance };
                        found = true;
                    }
                }
            }
            return found;
        }

        private static bool Intersect(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float t)
        {
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            t = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(direction[axis]) < 1E-8f)
                {
                    if (origin[axis] < min[axis] || origin[axis] > max[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[axis] - origin[axis]) / direction[axis];
                float t2 = (max[axis] - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || far < 0)
            {
                return false;
            }
            // A ray that starts inside a box (near below 0, far at or above 0) hits it at distance
            // 0 in this stub; Unity's Raycast does not report a collider that contains the ray's
            // origin.
            t = near >= 0 ? near : 0;
            return true;
        }
    }
}
