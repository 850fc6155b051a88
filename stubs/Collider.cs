// Stand-in for the Unity engine (no Unity on these machines): box colliders, plain boxes in the object's space.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        // The Rigidbody on this object or the nearest parent, as Unity attaches it.
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // The world axis-aligned box around the eight corners.
        internal void GetWorldBounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }

        // Ray against the box in the object's own space; the ray's parameter stays the world distance.
        internal bool Raycast(Ray ray, float maxDistance, out float distance)
        {
            Vector3 origin = transform.InverseTransformPoint(ray.origin);
            Vector3 direction = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
            Vector3 min = center - size * 0.5f;
            Vector3 max = center + size * 0.5f;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            distance = 0f;
            if (!Slab(origin.x, direction.x, min.x, max.x, ref near, ref far)
                || !Slab(origin.y, direction.y, min.y, max.y, ref near, ref far)
                || !Slab(origin.z, direction.z, min.z, max.z, ref near, ref far))
                return false;
            // As in Unity, a ray that starts inside the box does not hit it.
            if (near < 0f || near > maxDistance)
                return false;
            distance = near;
            return true;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0f)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / direction;
            float t2 = (max - origin) / direction;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }
    }
}
