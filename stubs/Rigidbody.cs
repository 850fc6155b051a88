// Stand-in for the Unity engine (no Unity on these machines): a Rigidbody that keeps what it is given; nothing moves it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float maxAngularVelocity = 7f;
        public Vector3 velocity;
        public readonly List<Vector3> forces = new List<Vector3>();
        public readonly List<Vector3> torques = new List<Vector3>();

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => forces.Add(force);

        public void AddTorque(Vector3 torque) => torques.Add(torque);
    }
}
