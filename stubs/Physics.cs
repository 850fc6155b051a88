// Stand-in for the Unity engine (no Unity on these machines): raycasts and trigger enters between box colliders.
using System.Collections.Generic;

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
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // Pairs that overlapped in the last frame.
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            // Every enabled box on an active object is tested whatever its layer, whereas Unity's
            // default mask skips the Ignore Raycast layer and Unity also tests colliders of other
            // shapes.
            foreach (BoxCollider box in ActiveBoxes())
                if (box.Raycast(ray, maxDistance, out float distance) && (!found || distance < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { collider = box, distance = distance };
                }
            return found;
        }

        // A pair that begins to overlap, with a Rigidbody on at least one side, sends OnTriggerEnter to both sides.
        internal static void Step()
        {
            List<BoxCollider> boxes = ActiveBoxes();
            var bodies = new Rigidbody[boxes.Count];
            var mins = new Vector3[boxes.Count];
            var maxs = new Vector3[boxes.Count];
            for (int i = 0; i < boxes.Count; i++)
            {
                bodies[i] = boxes[i].attachedRigidbody;
                boxes[i].GetWorldBounds(out mins[i], out maxs[i]);
            }
            var overlapping = new HashSet<(Collider, Collider)>();
            var enters = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // isTrigger is never checked, so two solid boxes also send OnTriggerEnter,
                    // where Unity sends collision messages instead; no Stay or Exit messages are
                    // sent.
                    if ((bodies[i] is null && bodies[j] is null) || ReferenceEquals(bodies[i], bodies[j]))
                        continue;
                    if (!(mins[i].x < maxs[j].x && mins[j].x < maxs[i].x && mins[i].y < maxs[j].y
                        && mins[j].y < maxs[i].y && mins[i].z < maxs[j].z && mins[j].z < maxs[i].z))
                        continue;
                    var pair = (boxes[i], boxes[j]);
                    overlapping.Add(pair);
                    if (!contacts.Contains(pair))
                        enters.Add(pair);
                }
            contacts = overlapping;
            foreach ((Collider a, Collider b) in enters)
            {
                SendTriggerEnter(a, b);
                SendTriggerEnter(b, a);
            }
        }

        internal static void Reset() => contacts.Clear();

        static void SendTriggerEnter(Collider self, Collider other)
        {
            if (!IsActive(self) || !IsActive(other))
                return;
            Host.Send(self.gameObject, c => c.OnTriggerEnter, other);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
                Host.Send(body.gameObject, c => c.OnTriggerEnter, other);
        }

        static bool IsActive(Collider collider) => !collider.destroyed && collider.enabled && collider.gameObject.activeInHierarchy;

        static List<BoxCollider> ActiveBoxes()
        {
            var boxes = new List<BoxCollider>();
            foreach (GameObject go in GameObject.all)
                if (go.activeInHierarchy)
                    foreach (Component component in go.components)
                        if (component is BoxCollider box && box.enabled)
                            boxes.Add(box);
            return boxes;
        }
    }
}
