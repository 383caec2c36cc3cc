/*
 * Draws fading skid marks behind two tyres as two ribbon meshes on a child object. While drifting
 * is enabled, Update adds a node each time the tyres' midpoint has moved more than 0.1 since the
 * last node. Each node holds four points found by raycasting down onto layer 8 under the tyres,
 * and every node ages and is dropped after about one second. LateUpdate rebuilds the whole mesh
 * from the current node list, left tyre strip first, then right. Init must run before Update,
 * since RecordDrift uses the node list that Init creates.
 */
using UnityEngine;
using System.Collections;

// 上层使用注意：EnableDirft
public class FXDrift : MonoBehaviour
{
    public GameObject m_TyreLeft;
    public GameObject m_TyreRight;

    private Mesh m_Mesh;


    /// <summary>
    /// One cross-section of the marks: a lower and a raised point for each tyre, the running path
    /// length used as the texture U coordinate, the remaining age in seconds, and the midpoint used
    /// to space nodes.
    /// </summary>
    public struct DriftNode
    {
        public float age;
        public Vector3 downL;
        public Vector3 upL;
        public Vector3 downR;
        public Vector3 upR;
        public float distance;  // 长度
        public Vector3 center;
    };
    // 代码节点数组
    private ArrayList m_DriftList = null;


    private static float NODE_AGE = 1.0f;
    private bool m_Enabled = false;
    /// <summary>
    /// Half-width of each mark: points are taken this far along the tyre's up axis on both sides
    /// before being dropped to the ground.
    /// </summary>
    public  float m_DriftWidth = 0.1f;
    private float m_Distance = 0;


    public void EnableDirft(bool bEnabled)
    {
        if (m_Enabled != bEnabled)
        {
            m_Enabled = bEnabled;
        }
    }


    public void Init(Material mtl, GameObject root)
    {
        // A second Init does nothing, so the Drift object and its mesh are created only once.
        if (m_DriftList != null)
        {
            return;
        }
		m_DriftList = new ArrayList();
		
        GameObject newObj = new GameObject();
        newObj.name = "Drift";
        //------------------------------------
        if (null != root)
        {
            newObj.transform.parent = root.transform;
        }
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.localRotation = Quaternion.identity;
        newObj.transform.localScale = Vector3.one;
        //------------------------------------
        MeshFilter mf = newObj.AddComponent(typeof(MeshFilter)) as MeshFilter;
        m_Mesh = mf.mesh;
        MeshRenderer renderer = newObj.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        renderer.material = mtl;
        renderer.castShadows = false;
        renderer.receiveShadows = false;
    }


    public void Update()
    {
        float deltaTime = Time.deltaTime;

        // Nodes are recorded before aging, so a new node loses one frame of age at once;
        // generateMesh in LateUpdate then sees the updated list.
        if (m_Enabled)
        {
            this.RecordDrift();
        }

        this.UpdateDrift(deltaTime);
    }


    public void LateUpdate()
    {
        this.generateMesh();
    }


    private void generateMesh()
    {
        if (m_Mesh == null)
        {
            return;
        }

        // Clearing first stops old triangle indices from pointing past a shorter new vertex array;
        // with no nodes the mesh stays empty.
        m_Mesh.Clear();

        int listSize = m_DriftList.Count;
        if (listSize < 1)
        {
            return;
        }

        // Each node adds two vertices to the left strip (indices 0 to 2n−1) and two to the right
        // strip (from 2n). Each pair of neighbouring nodes forms a quad of two triangles per
        // strip. Example: 3 nodes give 12 vertices and (3−1)·2·3·2 = 24 indices; the left quads
        // use 0,1,2 / 1,2,3 and 2,3,4 / 3,4,5.
        Vector3[] vertices = new Vector3[listSize * 4];
        Vector2[] uvs = new Vector2[listSize * 4];
        Color[] colors = new Color[listSize * 4];
        int[] triangles = new int[(listSize - 1) * 2 * 3 * 2];

        DriftNode node = (DriftNode)m_DriftList[0];
        vertices[0] = node.downL;
        vertices[1] = node.upL;
        uvs[0] = new Vector2(node.distance, 0);
        uvs[1] = new Vector2(node.distance, 1);
        colors[0] = this.GetColor(node.age);
        colors[1] = this.GetColor(node.age);
        for (int i = 1; i < listSize; i++)
        {
            node = (DriftNode)m_DriftList[i];

            vertices[i * 2] = node.downL;
            vertices[i * 2 + 1] = node.upL;
            uvs[i * 2] = new Vector2(node.distance, 0);
            uvs[i * 2 + 1] = new Vector2(node.distance, 1);
            colors[i * 2] = this.GetColor(node.age);
            colors[i * 2 + 1] = this.GetColor(node.age);

            int index = i - 1;
            int ti = (i - 1) * 6;
            triangles[ti + 0] = index * 2 + 0;
            triangles[ti + 1] = index * 2 + 1;
            triangles[ti + 2] = index * 2 + 2;
            triangles[ti + 3] = index * 2 + 1;
            triangles[ti + 4] = index * 2 + 2;
            triangles[ti + 5] = index * 2 + 3;
        }

        node = (DriftNode)m_DriftList[0];
        int offset = listSize * 2;
        vertices[offset] = node.downR;
        vertices[offset + 1] = node.upR;
        uvs[offset] = new Vector2(node.distance, 0);
        uvs[offset + 1] = new Vector2(node.distance, 1);
        colors[offset] = this.GetColor(node.age);
        colors[offset + 1] = this.GetColor(node.age);
        // Right-strip triangle indices begin after the left strip's (n−1)·6 entries.
        int offset2 = (listSize - 1) * 2 * 3;
        for (int i = 1; i < listSize; i++)
        {
            node = (DriftNode)m_DriftList[i];

            vertices[offset + i * 2] = node.downR;
            vertices[offset + i * 2 + 1] = node.upR;
            uvs[offset + i * 2] = new Vector2(node.distance, 0);
            uvs[offset + i * 2 + 1] = new Vector2(node.distance, 1);
            colors[offset + i * 2] = this.GetColor(node.age);
            colors[offset + i * 2 + 1] = this.GetColor(node.age);

            int index = i - 1;
            int ti = (i - 1) * 6 + offset2;
            triangles[ti + 0] = offset + index * 2 + 0;
            triangles[ti + 1] = offset + index * 2 + 1;
            triangles[ti + 2] = offset + index * 2 + 2;
            triangles[ti + 3] = offset + index * 2 + 1;
            triangles[ti + 4] = offset + index * 2 + 2;
            triangles[ti + 5] = offset + index * 2 + 3;
        }

        m_Mesh.vertices = vertices;
        m_Mesh.colors = colors;
        m_Mesh.uv = uvs;
        m_Mesh.triangles = triangles;
    }


    private Color GetColor(float age)
    {
        Color ret = Color.white;
        // Alpha fades with remaining age and is capped at 0.35: age 0.5 gives 0.5·0.35 = 0.175,
        // while a fresh node with age 1 gives 0.35.
        if (age < NODE_AGE)
        {
            ret.a = Mathf.Lerp(0, 1, age / NODE_AGE);
        }

        ret.a *= 0.35f;

        return ret;
    }


    bool GetProjected(Vector3 pt, float offset, out Vector3 recordpt)
    {
        RaycastHit hit;
        // Casts straight down up to 10000 units against layer 8 only; a miss returns false and
        // leaves the point at zero.
        if (Physics.Raycast(pt, -Vector3.up, out hit, 10000.0f, 1 << 8))
        {
            recordpt = hit.point;
            recordpt.y += offset;

            return true;
        }

        recordpt = Vector3.zero;
        return false;
    }

    private void RecordDrift()
    {
        DriftNode newNode = new DriftNode();
        Vector3 pt;

        bool rc = false;
        Transform t0 = m_TyreLeft.transform;
        Transform t1 = m_TyreRight.transform;

        Vector3 nodeCenter = (t0.position + t1.position) * 0.5f;
        if (m_DriftList.Count <= 0)
        {
            rc = true;
        }
        else
        {
            DriftNode lastNode = (DriftNode)m_DriftList[m_DriftList.Count - 1];

            float l = (nodeCenter - lastNode.center).magnitude;
            if (l > 0.1f)
            {
                rc = true;
            }

            // While the list is non-empty, the distance from the last recorded node is added on
            // every call, whether or not a node is recorded, and the total becomes the new node's
            // U coordinate.
            m_Distance += l;
        }

        if (rc == false)
        {
            return;
        }

        // The down points lie on the ground and the up points are raised by 0.3. If any of the
        // four rays misses, no node is added this frame.
        pt = t0.position - t0.up * m_DriftWidth;
        if (false == this.GetProjected(pt, 0, out newNode.downL))
        {
            return;
        }
        pt = t0.position + t0.up * m_DriftWidth;
        if (false == this.GetProjected(pt, 0.3f, out newNode.upL))
        {
            return;
        }

        pt = t1.position - t1.up * m_DriftWidth;
        if (false == this.GetProjected(pt, 0, out newNode.downR))
        {
            return;
        }
        pt = t1.position + t1.up * m_DriftWidth;
        if (false == this.GetProjected(pt, 0.3f, out newNode.upR))
        {
            return;
        }

        if (rc)
        {
            newNode.age = NODE_AGE;
            newNode.distance = m_Distance;
            newNode.center = nodeCenter;
            m_DriftList.Add(newNode);
        }
    }
    private void UpdateDrift(float timeDelta)
    {
		if(m_DriftList == null)
			return;
        if (m_DriftList.Count <= 0)
        {
            return;
        }

        ArrayList nodelist = new ArrayList();

        // Nodes are boxed structs, so each one is copied, aged and added to a fresh list, and a
        // node whose age would drop below zero is discarded. Example: a node with age 0.01 and a
        // delta of 0.016 is removed.
        foreach( DriftNode node in m_DriftList )
        {
            if (node.age - timeDelta < 0)
            {
                continue;
            }
            DriftNode newNode = node;
            newNode.age -= timeDelta;
            nodelist.Add(newNode);
        }
        m_DriftList = nodelist;
    }
};
