// Stand-in for the Unity engine (no Unity on these machines): a plain perspective camera over the whole screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The first active, enabled camera on an object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Behaviour behaviour in Behaviour.all)
                    if (behaviour is Camera camera && camera.enabled && camera.gameObject.activeInHierarchy
                        && camera.gameObject.tag == "MainCamera")
                        return camera;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            var direction = new Vector3((position.x / Screen.width * 2f - 1f) * tan * aspect,
                (position.y / Screen.height * 2f - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }
}
