// Stand-in for UnityEngine.Mesh: takes the vertex data code sets; nothing is kept or uploaded.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        internal static Mesh Copy(Mesh source)
        {
            Mesh m = new Mesh();
            m.name = source.name;
            return m;
        }

        public Vector3[] vertices
        {
            set { }
        }

        public Vector2[] uv
        {
            set { }
        }

        public Color[] colors
        {
            set { }
        }

        public int[] triangles
        {
            set { }
        }

        public void Clear()
        {
        }
    }
}
