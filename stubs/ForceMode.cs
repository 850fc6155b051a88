// Stand-in for the Unity engine (no Unity on these machines): the force mode given to Rigidbody.AddForce.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force
    }
}
