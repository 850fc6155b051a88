// Stand-in for the Unity engine (no Unity on these machines): a Rigidbody that keeps its flags and forces; nothing moves it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float maxAngularVelocity = 7f;
        public readonly List<Vector3> forces = new List<Vector3>();

        public void AddForce(Vector3 force, ForceMode mode) => forces.Add(force);

        public void AddTorque(Vector3 torque)
        {
        }
    }
}
