// Stand-in for UnityEngine.Mesh: the vertex data code sets and reads; nothing is uploaded.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector2[] m_Uv = new Vector2[0];
        private Color[] m_Colors = new Color[0];
        private int[] m_Triangles = new int[0];

        public Mesh()
        {
        }

        internal static Mesh Copy(Mesh source)
        {
            Mesh m = new Mesh();
            m.name = source.name;
            m.m_Vertices = (Vector3[])source.m_Vertices.Clone();
            m.m_Uv = (Vector2[])source.m_Uv.Clone();
            m.m_Colors = (Color[])source.m_Colors.Clone();
            m.m_Triangles = (int[])source.m_Triangles.Clone();
            return m;
        }

        // As in Unity the arrays are copied in and out.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = (Vector2[])value.Clone(); }
        }

        public Color[] colors
        {
            get { return (Color[])m_Colors.Clone(); }
            set { m_Colors = (Color[])value.Clone(); }
        }

        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set { m_Triangles = (int[])value.Clone(); }
        }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Uv = new Vector2[0];
            m_Colors = new Color[0];
            m_Triangles = new int[0];
        }
    }
}
