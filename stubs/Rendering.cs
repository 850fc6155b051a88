// Stand-in for the Unity engine (no Unity on these machines): renderers hold materials; art is a named blank placeholder.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Sprite : Object
    {
    }
}
