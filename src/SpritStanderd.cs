/// <summary>
/// Draws up to m_Cap coloured, textured quads as a single mesh through a dedicated orthographic
/// camera. Start calls Init, which puts the object on layer 11, adds a MeshFilter and a
/// MeshRenderer using m_Material, and allocates the sprite buffer. Init also creates a camera that
/// sees only that layer, with a projection in screen pixels. Start then passes the component to an
/// FxLeaf, which must be on the same GameObject. Quads are added or changed in the buffer, and
/// while m_Enable is set, each LateUpdate rebuilds the whole mesh from it.
/// </summary>
public class SpritStanderd : UnityEngine.MonoBehaviour {
    protected SpritStanderd.Sprite[] m_Buf;
    protected int m_Cap = 32;
    protected int m_Size;
    protected UnityEngine.Mesh m_Mesh;
    protected UnityEngine.Camera m_Camera;
    private UnityEngine.Transform m_objTransform;
    public UnityEngine.Material m_Material;
    public bool m_Enable;
    protected UnityEngine.CameraClearFlags m_ClearFlags = UnityEngine.CameraClearFlags.Nothing;
    private float m_alpha = 1f;
    /// <summary>
    /// Reads the sprite camera, so it works only after Init has run.
    /// </summary>
    public float GetScrWidth() {
        return (float) this.m_Camera.pixelWidth;
    }
    public float GetScrHeight() {
        return (float) this.m_Camera.pixelHeight;
    }
    public void Start() {
        this.Init(this.m_Cap, UnityEngine.CameraClearFlags.Nothing);
        this.gameObject.GetComponent<FxLeaf>().Init(this);
    }
    public void AddSprite(UnityEngine.Vector3 lt, UnityEngine.Vector3 rt, UnityEngine.Vector3 rb, UnityEngine.Vector3 lb, UnityEngine.Color clr) {
        // Once the buffer is full, further sprites are dropped silently. Reset empties the buffer.
        if (this.m_Size >= this.m_Cap)
            return;
        SpritStanderd.Sprite sprite;
        sprite.lt = lt;
        sprite.rt = rt;
        sprite.rb = rb;
        sprite.lb = lb;
        sprite.clr = clr;
        this.m_Buf[this.m_Size] = sprite;
        ++this.m_Size;
    }
    public void UpdateSprite(int num, UnityEngine.Vector3 lt, UnityEngine.Vector3 rt, UnityEngine.Vector3 rb, UnityEngine.Vector3 lb, UnityEngine.Color clr) {
        // Only slots already filled by AddSprite can be changed.
        if (num >= this.m_Size)
            return;
        this.m_Buf[num].lt = lt;
        this.m_Buf[num].rt = rt;
        this.m_Buf[num].lb = lb;
        this.m_Buf[num].rb = rb;
        this.m_Buf[num].clr = clr;
    }
    public void Init(int Cap, UnityEngine.CameraClearFlags clearFlag) {
        int num = 11;
        // The camera's culling mask below uses this same layer, so it renders this mesh and other
        // objects on layer 11 only.
        this.gameObject.layer = num;
        this.m_Cap = Cap;
        this.m_ClearFlags = clearFlag;
        this.transform.position = UnityEngine.Vector3.zero;
        this.transform.rotation = UnityEngine.Quaternion.identity;
        this.transform.localScale = UnityEngine.Vector3.one;
        this.m_objTransform = this.transform;
        UnityEngine.MeshFilter component = this.gameObject.AddComponent(typeof (UnityEngine.MeshFilter)) as UnityEngine.MeshFilter;
        this.m_Mesh = component.mesh;
        UnityEngine.MeshRenderer meshRenderer = this.gameObject.AddComponent(typeof (UnityEngine.MeshRenderer)) as UnityEngine.MeshRenderer;
        meshRenderer.material = this.m_Material;
        meshRenderer.castShadows = false;
        meshRenderer.receiveShadows = false;
        this.m_Buf = new SpritStanderd.Sprite[this.m_Cap];
        this.m_Size = 0;
        // A new GameObject sits at the origin with no rotation, so the projection alone decides
        // where vertices land.
        this.m_Camera = new UnityEngine.GameObject().AddComponent(typeof (UnityEngine.Camera)) as UnityEngine.Camera;
        this.m_Camera.name = "__SpriteStanderd__";
        this.m_Camera.nearClipPlane = -1f;
        this.m_Camera.farClipPlane = 1f;
        this.m_Camera.orthographic = true;
        this.m_Camera.clearFlags = this.m_ClearFlags;
        this.m_Camera.cullingMask = 1 << num;
        float farClipPlane = this.m_Camera.farClipPlane;
        float nearClipPlane = this.m_Camera.nearClipPlane;
        float pixelWidth = (float) this.m_Camera.pixelWidth;
        float pixelHeight = (float) this.m_Camera.pixelHeight;
        UnityEngine.Matrix4x4 matrix4x4;
        // x and y are scaled by 2 over the pixel size with no offset, so one unit is one pixel and
        // the screen centre is at 0. On a 480-pixel-wide view, x = 240 reaches the right edge.
        matrix4x4.m00 = 2f / pixelWidth;
        matrix4x4.m10 = 0f;
        matrix4x4.m20 = 0f;
        matrix4x4.m30 = 0f;
        matrix4x4.m01 = 0f;
        matrix4x4.m11 = 2f / pixelHeight;
        matrix4x4.m21 = 0f;
        matrix4x4.m31 = 0f;
        matrix4x4.m02 = 0f;
        matrix4x4.m12 = 0f;
        // With near -1 and far 1, both m22 and m23 work out to 0.5.
        matrix4x4.m22 = 1f / (farClipPlane - nearClipPlane);
        matrix4x4.m32 = 0f;
        matrix4x4.m03 = 0f;
        matrix4x4.m13 = 0f;
        matrix4x4.m23 = -nearClipPlane / (farClipPlane - nearClipPlane);
        matrix4x4.m33 = 1f;
        this.m_Camera.projectionMatrix = matrix4x4;
    }
    /// <summary>
    /// This flag only gates the rebuild in LateUpdate. GetMeshEnable reads the GameObject's active
    /// flag instead.
    /// </summary>
    public void SetMeshEnable(bool enable) {
        this.m_Enable = enable;
    }
    public bool GetMeshEnable() {
        return this.gameObject.active;
    }
    public void TransformMesh() {
        // Each call lifts the mesh by a random 0 to 10 units, and the lifts add up. Reset moves
        // the mesh back to the origin.
        this.m_objTransform.position = this.m_objTransform.position + new UnityEngine.Vector3(0.0f, 10f * UnityEngine.Random.value, 0.0f);
    }
    public void SetAlpha(float alpha) {
        this.m_alpha = alpha;
    }
    public void UpdateShader() {
        this.renderer.material.SetFloat("_AlphaChange", this.m_alpha);
    }
    public void Reset() {
        this.m_Size = 0;
        this.m_objTransform.position = UnityEngine.Vector3.zero;
    }
    private void LateUpdate() {
        // The mesh is cleared every frame, so when disabled or empty nothing is drawn, yet the
        // buffer keeps its sprites.
        this.m_Mesh.Clear();
        if (!this.m_Enable || this.m_Size <= 0)
            return;
        UnityEngine.Vector3[] vector3Array = new UnityEngine.Vector3[this.m_Size * 4];
        UnityEngine.Vector2[] vector2Array = new UnityEngine.Vector2[this.m_Size * 4];
        UnityEngine.Color[] colorArray = new UnityEngine.Color[this.m_Size * 4];
        int[] numArray = new int[this.m_Size * 3 * 2];
        // Each sprite becomes four vertices (lb, rb, rt, lt) with UVs from (0,0) round to (0,1),
        // and two triangles that share the lb-rt diagonal. Sprite 2, for example, uses vertices 8
        // to 11 and indices 12 to 17, which are 8, 9, 10, 8, 10, 11.
        for (int index = 0; index < this.m_Size; ++index) {
            SpritStanderd.Sprite sprite = this.m_Buf[index];
            vector3Array[index * 4] = sprite.lb;
            vector3Array[index * 4 + 1] = sprite.rb;
            vector3Array[index * 4 + 2] = sprite.rt;
            vector3Array[index * 4 + 3] = sprite.lt;
            vector2Array[index * 4] = new UnityEngine.Vector2(0.0f, 0.0f);
            vector2Array[index * 4 + 1] = new UnityEngine.Vector2(1f, 0.0f);
            vector2Array[index * 4 + 2] = new UnityEngine.Vector2(1f, 1f);
            vector2Array[index * 4 + 3] = new UnityEngine.Vector2(0.0f, 1f);
            colorArray[index * 4] = colorArray[index * 4 + 1] = colorArray[index * 4 + 2] = colorArray[index * 4 + 3] = sprite.clr;
            numArray[index * 6] = index * 4;
            numArray[index * 6 + 1] = index * 4 + 1;
            numArray[index * 6 + 2] = index * 4 + 2;
            numArray[index * 6 + 3] = index * 4;
            numArray[index * 6 + 4] = index * 4 + 2;
            numArray[index * 6 + 5] = index * 4 + 3;
        }
        this.m_Mesh.vertices = vector3Array;
        this.m_Mesh.uv = vector2Array;
        this.m_Mesh.colors = colorArray;
        this.m_Mesh.triangles = numArray;
        // Pushes m_alpha into the material's _AlphaChange property after each rebuild.
        this.UpdateShader();
    }
    public struct Sprite {
        public UnityEngine.Vector3 lt;
        public UnityEngine.Vector3 rt;
        public UnityEngine.Vector3 lb;
        public UnityEngine.Vector3 rb;
        public UnityEngine.Color clr;
    }
}
