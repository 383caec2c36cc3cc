/*
 * Builds tyre tracks as a mesh behind two tyre objects. Init creates a child TrailMesh object with
 * its own renderer. While enabled, Update records a node whenever the tyres' midpoint has moved
 * more than 0.1 units, projecting four edge points (two per tyre) down onto layer 8. Each frame,
 * nodes older than NODE_AGE are dropped. LateUpdate then rebuilds the mesh as two strips, one per
 * tyre, fading alpha with age and mapping distance to texture U so the pattern stays fixed on the
 * ground.
 */
using System;
using System.Collections;
using UnityEngine;

public class FXTrail : MonoBehaviour
{
    /// <summary>
    /// Snapshot of the tyres at one sample. age counts down from NODE_AGE, dis is the running
    /// distance when recorded, leftL/rightL are the left tyre's edges, leftR/rightR the right
    /// tyre's, and center is the tyre midpoint.
    /// </summary>
    public struct TrailNode
    {
        public float age;
        public float dis;
        public Vector3 leftL;
        public Vector3 rightL;
        public Vector3 leftR;
        public Vector3 rightR;
        public Vector3 center;
    }

    bool _Enabled = false;
    /// <summary>
    /// Nodes, oldest first; this stays null until Init runs.
    /// </summary>
    ArrayList _Trail = null;
    Mesh _Mesh;
    public GameObject _TyreLeft;
    public GameObject _TyreRight;
    /// <summary>
    /// Running sum of midpoint movement, measured each enabled frame, including frames too short to
    /// record a node.
    /// </summary>
    float _Distance = 0.0f;
    /// <summary>
    /// Half-width of each track: its edges lie this far left and right of each tyre.
    /// </summary>
    public float _TrailWidth = 0.1f;

    /// <summary>
    /// Seconds a node lives.
    /// </summary>
    private static float NODE_AGE = 1.0f; //1ÃëµÄ°¼¼Ó
	
	public void EnableTrail(bool bEnabled)
    {
		if (_Enabled != bEnabled)
		{
        	_Enabled = bEnabled;
		}
	}
	
	public bool IsTrailEnabled()
    {
        return _Enabled;
    }
	
	/// <summary>
	/// Only the first call has any effect; later calls return because _Trail already exists. The
	/// mesh object is parented to root when one is given and placed at its local origin.
	/// </summary>
	public void Init(Material mtl, GameObject root)
    {
        if (null != _Trail)
            return;

        _Trail = new ArrayList();

        GameObject mesh = new GameObject();
        mesh.name = "TrailMesh";
        if (null != root)
            mesh.transform.parent = root.transform;
        mesh.transform.localPosition = Vector3.zero;
        mesh.transform.localRotation = Quaternion.identity;
        mesh.transform.localScale = Vector3.one;
        MeshFilter meshFilter = mesh.AddComponent(typeof(MeshFilter)) as MeshFilter;
        _Mesh = meshFilter.mesh;
        MeshRenderer meshRender = mesh.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        meshRender.material = mtl;

        meshRender.castShadows = false;
        meshRender.receiveShadows = false;
    }

    private bool GetProjected(Vector3 pt, out Vector3 ptHit)
    {
        RaycastHit hit;
        // Layer 8 mask (value 256); the ray goes down for up to 10000 units.
        int Layer = 1 << 8;
        bool hasHit = Physics.Raycast(pt, -Vector3.up, out hit, 10000f, Layer);
        if (hasHit)
        {
            ptHit = hit.point;
            return true;
        }
        ptHit = Vector3.zero;
        return false;
    }

    private void RecordTrail()
    {
        Transform tsL = _TyreLeft.transform;
        Transform tsR = _TyreRight.transform;

        TrailNode node = new TrailNode();
        bool bRecord = false;
        Vector3 center = (tsL.position + tsR.position) * 0.5f;
        // The first node is always attempted. After that, a node is taken only once the midpoint
        // has moved more than 0.1 units from the last node.
        if (_Trail.Count <= 0)
        {
            bRecord = true;
        }
        else
        {
            TrailNode tail = (TrailNode)_Trail[_Trail.Count - 1];
            float dis = (center - tail.center).magnitude;
            if (dis > 0.1f)
                bRecord = true;
            // Distance is added even when no node is recorded, so the next node's dis includes all
            // movement since the last one.
            _Distance += dis;
        }
        if (!bRecord)
            return;

        Vector3 pt = tsL.position - tsL.right * _TrailWidth;
        // If any of the four rays misses, no node is recorded this frame.
        bool bOk = GetProjected(pt, out node.leftL);
        if (!bOk)
            return;
        pt = tsL.position + tsL.right * _TrailWidth;
        bOk = GetProjected(pt, out node.rightL);
        if (!bOk)
            return;

        pt = tsR.position - tsR.right * _TrailWidth;
        bOk = GetProjected(pt, out node.leftR);
        if (!bOk)
            return;
        pt = tsR.position + tsR.right * _TrailWidth;
        bOk = GetProjected(pt, out node.rightR);
        if (!bOk)
            return;

        // Raises the points 0.06 units above the surface.
        node.leftL += Vector3.up * 0.06f;
        node.rightL += Vector3.up * 0.06f;
        node.leftR += Vector3.up * 0.06f;
        node.rightR += Vector3.up * 0.06f;

        if (bRecord)
        {
            node.age = NODE_AGE; //ÀúÊ·¼Ç¼ÄÜ´æ»îµÄ×îÐ¡¸öÊý 1Ãë¸½½ü
            node.dis = _Distance;
            node.center = center;
            _Trail.Add(node);
        }
    }
	
	/// <summary>
	/// Builds a new list instead of removing in place. A node whose age would drop below zero is
	/// removed, so each node lives about NODE_AGE seconds of frame time.
	/// </summary>
	private void UpdateTrail(float timeDelta)
	{
		if (null == _Trail)
			return;
        if (_Trail.Count <= 0)
            return;

        ArrayList newTrail = new ArrayList();
        foreach (TrailNode it in _Trail)
        {
            if (it.age - timeDelta < 0.0f)
                continue;
			
			TrailNode node = it;
			node.age -= timeDelta;
			newTrail.Add(node);
        }
        _Trail = newTrail;
    }

    void Update()
    {
        float timeDelta = UnityEngine.Time.deltaTime;

        if (_Enabled)
        {
            RecordTrail();
        }
        // Ageing runs even while disabled, so existing tracks fade out after recording stops.
        UpdateTrail(timeDelta);
    }

    /// <summary>
    /// Alpha ramps linearly with remaining age and is then scaled by 0.35; e.g. age 0.5 gives 0.5 ×
    /// 0.35 = 0.175, and a fresh node gives 0.35.
    /// </summary>
    private Color getColor(float age)
    {
        Color color = Color.white;
        if (age < NODE_AGE)
        {
            color.a = Mathf.Lerp(0.0f, 1.0f, age / NODE_AGE);
        }
        color.a *= 0.35f;
        return color;
    }

    void LateUpdate()
    {
        if (null == _Mesh)
            return;

        // The mesh is cleared every frame, so a trail with zero or one node shows nothing; one
        // segment needs two nodes.
        _Mesh.Clear();

        int Cap = _Trail.Count;
        if (Cap <= 1)
            return;

        // Four vertices per node: the first Cap*2 slots hold the left tyre's strip and the next
        // Cap*2 the right's. Each strip has Cap-1 quads of two triangles (six indices), so the
        // index array holds twice that.
        Vector3[] vertices = new Vector3[Cap * 4];
        Vector2[] UVs = new Vector2[Cap * 4];
        Color[] colors = new Color[Cap * 4];
        int[] triangles = new int[(Cap - 1) * 2 * 3 * 2]; //Ö»»­ÍÏî ×óÓÒ±ß¸ù²»×ã0
        TrailNode node = (TrailNode)_Trail[0];
        vertices[0] = node.leftL;
        vertices[1] = node.rightL;
        colors[0] = getColor(node.age);
        colors[1] = getColor(node.age);
        // U is distance travelled times 1.25; V spans 206/256 to 255/256 across the track, a band
        // of the texture.
        UVs[0] = new Vector2(node.dis * 1.25f, (206f / 256f));
        UVs[1] = new Vector2(node.dis * 1.25f, (255f / 256f));
        for (int i = 1; i < Cap; ++i)
        {
            node = (TrailNode)_Trail[i];
            vertices[i * 2] = node.leftL;
            vertices[i * 2 + 1] = node.rightL;
            UVs[i * 2] = new Vector2(node.dis * 1.25f, (206f / 256f));
            UVs[i * 2 + 1] = new Vector2(node.dis * 1.25f, (255f / 256f));
            colors[i * 2] = getColor(node.age);
            colors[i * 2 + 1] = getColor(node.age);

            // Joins node u to node i with two triangles: (u left, u right, i right) and (u left, i
            // right, i left).
            int u = i - 1;
            int off = (i - 1) * 6;
            triangles[off + 0] = u * 2;
            triangles[off + 1] = u * 2 + 1;
            triangles[off + 2] = i * 2 + 1;
            triangles[off + 3] = u * 2;
            triangles[off + 4] = i * 2 + 1;
            triangles[off + 5] = i * 2;
        }

        node = (TrailNode)_Trail[0];
        int nOff = Cap * 2;
        vertices[nOff] = node.leftR;
        vertices[nOff + 1] = node.rightR;
        UVs[nOff] = new Vector2(node.dis * 1.25f, (206f / 256f));
        UVs[nOff + 1] = new Vector2(node.dis * 1.25f, (255f / 256f));
        colors[nOff] = getColor(node.age);
        colors[nOff + 1] = getColor(node.age);
        // The right strip's indices start after all the left strip's, at (Cap-1)*6.
        int nOff2 = (Cap - 1) * 2 * 3;
        for (int i = 1; i < Cap; ++i)
        {
            node = (TrailNode)_Trail[i];
            vertices[nOff + i * 2] = node.leftR;
            vertices[nOff + i * 2 + 1] = node.rightR;
            UVs[nOff + i * 2] = new Vector2(node.dis * 1.25f, (206f / 256f));
            UVs[nOff + i * 2 + 1] = new Vector2(node.dis * 1.25f, (255f / 256f));
            colors[nOff + i * 2] = getColor(node.age);
            colors[nOff + i * 2 + 1] = getColor(node.age);

            int u = i - 1;
            int off = nOff2 + (i - 1) * 6;
            triangles[off + 0] = nOff + u * 2;
            triangles[off + 1] = nOff + u * 2 + 1;
            triangles[off + 2] = nOff + i * 2 + 1;
            triangles[off + 3] = nOff + u * 2;
            triangles[off + 4] = nOff + i * 2 + 1;
            triangles[off + 5] = nOff + i * 2;
        }

        _Mesh.vertices = vertices;
        _Mesh.uv = UVs;
        _Mesh.colors = colors;
        _Mesh.triangles = triangles;
    }
}
