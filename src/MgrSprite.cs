/*
 * Collects coloured quads into one fixed-capacity buffer and draws them as a single mesh, seen by
 * its own orthographic camera. Init must run first: it puts the object on layer 10, adds the mesh
 * components, allocates the buffer and creates a camera that renders only that layer. Callers
 * append quads with AddSprite, move them later by index with SetSprite, then call BuildMesh, which
 * rewrites the mesh only when something is marked dirty.
 */
using UnityEngine;

public class MgrSprite : MonoBehaviour
{
    public struct Sprite
    {
        public Vector3 lt;
        public Vector3 rt;
        public Vector3 lb;
        public Vector3 rb;
        public Color clr;
    }

    protected Material _Material;
    /// <summary>
    /// Holds up to _Cap quads; only the first _Size are in use.
    /// </summary>
    protected Sprite[] _Buf;
    protected int _Size;
    protected Mesh _Mesh;
    public int _Cap = 32;
    protected Camera _Camera;
    protected CameraClearFlags _ClearFlags = CameraClearFlags.Nothing;
    protected bool m_enable = false;

    public float GetScrWidth()
    {
        // Pixel size of the sprite camera, which exists only after Init.
        return _Camera.pixelWidth;
    }

    public float GetScrHeight()
    {
        return _Camera.pixelHeight;
    }

    /// <summary>
    /// Disabling clears the mesh at once; enabling marks it dirty so the next BuildMesh restores
    /// the quads.
    /// </summary>
    public void SetEnable(bool enable)
    {
        m_enable = enable;

        if (null != _Mesh)
        {
            if (!enable)
            {
                _Mesh.Clear();
            }
            else
            {
                m_bDirty = true;
            }
        }
    }

    /// <summary>
    /// A quad added beyond capacity is dropped without notice.
    /// </summary>
    public void AddSprite(Vector3 lt, Vector3 rt, Vector3 rb, Vector3 lb, Color clr)
    {
        if (_Size >= _Cap)
            return;
        Sprite sp;
        sp.lt = lt;
        sp.rt = rt;
        sp.rb = rb;
        sp.lb = lb;
        sp.clr = clr;
        _Buf[_Size] = sp;
        _Size++;
    }

    /// <summary>
    /// Starts true so the first BuildMesh writes the mesh.
    /// </summary>
    private bool m_bDirty = true;
    public void SetSprite(int index, Vector3 lt, Vector3 rt, Vector3 rb, Vector3 lb)
    {
        // Indexes outside the added range are ignored.
        if (index >= 0 && index < _Size)
        {
            _Buf[index].lt = lt;
            _Buf[index].rt = rt;
            _Buf[index].rb = rb;
            _Buf[index].lb = lb;
            m_bDirty = true;
        }
    }

    public void Init(Material mtl, int Cap, CameraClearFlags clearFlag)
	{
        int DefaultLayer = 10;
        gameObject.layer = DefaultLayer; 
        _Cap = Cap;
        _Material = mtl;
        // Depth-only clearing lets this camera draw over what other cameras have rendered.
        _ClearFlags = CameraClearFlags.Depth;
		
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
        transform.localScale = Vector3.one;

		MeshFilter meshFilter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
        _Mesh = meshFilter.mesh;

        MeshRenderer meshRender = gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        meshRender.material = _Material;
        meshRender.castShadows = false;
        meshRender.receiveShadows = false;

        _Buf = new Sprite[_Cap];
        _Size = 0;

        GameObject cam = new GameObject();
        _Camera = cam.AddComponent(typeof(Camera)) as Camera;
        _Camera.name = "__SpriteCamera__";
        // The orthographic range -1 to 1 keeps only geometry with z in that band.
        _Camera.nearClipPlane = -1f;
        _Camera.farClipPlane = 1f;
        _Camera.orthographic = true;
        _Camera.clearFlags = _ClearFlags;
        // Layer 10 gives mask 1024, so the camera sees only this object's layer.
        _Camera.cullingMask = 1 << DefaultLayer; //Ö»äÖÈ¾DefaultLayer
 		_Camera.aspect = 1.0f;
		
    }

    private Vector3[] vb = null;
    private Vector2[] uvs = null;
    private Color[] clrs = null;
    private int[] ib = null;
    public void BuildMesh()
    {
        // With no quads, the mesh is left as it is.
        if (_Size <= 0)
            return;

        if (m_bDirty)
            m_bDirty = false;
        else
            return;

        // Buffers are sized on the first build and sized again whenever _Size has changed since.
        if (null == vb || vb.Length != _Size * 4)
        {
            vb = new Vector3[_Size * 4];
            uvs = new Vector2[_Size * 4];
            clrs = new Color[_Size * 4];
            ib = new int[_Size * 3 * 2];
        }
        for (int i = 0; i < _Size; ++i)
        {
            Sprite sp = _Buf[i];

            // Vertex order per quad is lb, rb, rt, lt, with UVs (0,0), (0,1), (1,1), (1,0).
            vb[i * 4] = sp.lb;
            vb[i * 4 + 1] = sp.rb;
            vb[i * 4 + 2] = sp.rt;
            vb[i * 4 + 3] = sp.lt;

            uvs[i * 4] = new Vector2(0f, 0f);
            uvs[i * 4 + 1] = new Vector2(0f, 1f);
            uvs[i * 4 + 2] = new Vector2(1f, 1f);
            uvs[i * 4 + 3] = new Vector2(1f, 0f);

            clrs[i * 4] = sp.clr;
            clrs[i * 4 + 1] = sp.clr;
            clrs[i * 4 + 2] = sp.clr;
            clrs[i * 4 + 3] = sp.clr;
            // The rt and lt vertices keep 10% of the alpha, so each quad fades toward that edge;
            // e.g. alpha 0.95 becomes 0.095 there.
            clrs[i * 4 + 2].a *= 0.1f; //ÉÏ²¿·ÖÏòÉÏÉ¢
            clrs[i * 4 + 3].a *= 0.1f; //ÉÏ²¿·ÖÏòÉÏÉ¢

            // Two triangles per quad, (0,1,2) and (0,2,3), relative to i*4.
            ib[i * 6] = i * 4;
            ib[i * 6 + 1] = i * 4 + 1;
            ib[i * 6 + 2] = i * 4 + 2;

            ib[i * 6 + 3] = i * 4;
            ib[i * 6 + 4] = i * 4 + 2;
            ib[i * 6 + 5] = i * 4 + 3;
        }
        _Mesh.vertices = vb;
        _Mesh.uv = uvs;
        _Mesh.colors = clrs;
        _Mesh.triangles = ib;
    }
}
