// Stand-in for UnityEngine.Renderer and its kinds (mesh, skinned, trail, particle) and MeshFilter: state only, nothing drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material m_SharedMaterial;
        // Instance id of the renderer whose own copy m_SharedMaterial is; a clone made by Instantiate gets its own on first use.
        private int m_MaterialOwner;
        public bool castShadows = true;
        public bool receiveShadows = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isVisible
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }

        // As in Unity: the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_SharedMaterial == null || m_MaterialOwner != GetInstanceID())
                {
                    m_SharedMaterial = m_SharedMaterial == null ? new Material((Shader)null) : new Material(m_SharedMaterial);
                    m_MaterialOwner = GetInstanceID();
                }
                return m_SharedMaterial;
            }
            set
            {
                m_SharedMaterial = value;
                m_MaterialOwner = GetInstanceID();
            }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set
            {
                m_SharedMaterial = value;
                m_MaterialOwner = 0;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class ParticleRenderer : Renderer
    {
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class MeshFilter : Component
    {
        private Mesh m_Mesh;
        // Instance id of the filter whose own copy m_Mesh is; a clone made by Instantiate gets its own on first use.
        private int m_MeshOwner;

        // As in Unity: the first read gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null || m_MeshOwner != GetInstanceID())
                {
                    m_Mesh = m_Mesh == null ? new Mesh() : Mesh.Copy(m_Mesh);
                    m_MeshOwner = GetInstanceID();
                }
                return m_Mesh;
            }
        }
    }
}
