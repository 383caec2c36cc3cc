using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blob shadows of the scene (EffectManager.fxMgrShadow): every FXShadow adds its ground-projected
/// quad during Update, and LateUpdate builds them into this object's one mesh, which is cleared
/// for the next frame.
/// </summary>
public class FXMgrShadow : MonoBehaviour
{
    /// <summary>
    /// Texel size of the shadow texture used when the material has none.
    /// </summary>
    private const float DefaultTextureSize = 512f;

    private List<Vector3> m_Vertices = new List<Vector3>();
    private List<Vector2> m_UVs = new List<Vector2>();
    private List<Color> m_Colors = new List<Color>();
    private List<int> m_Triangles = new List<int>();

    private Mesh m_Mesh;

    /// <summary>
    /// Adds one quad. p1..p4 run front-right, front-left, back-left, back-right; uvRect is the
    /// shadow's texel rectangle (x, y, width, height) in the shadow texture.
    /// </summary>
    public void AddShadow(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, Vector4 uvRect, Color color)
    {
        float texWidth = DefaultTextureSize;
        float texHeight = DefaultTextureSize;
        Renderer r = GetComponent<Renderer>();
        if (null != r && null != r.material && null != r.material.mainTexture
            && r.material.mainTexture.width > 0 && r.material.mainTexture.height > 0)
        {
            texWidth = r.material.mainTexture.width;
            texHeight = r.material.mainTexture.height;
        }

        float u0 = uvRect.x / texWidth;
        float v0 = uvRect.y / texHeight;
        float u1 = (uvRect.x + uvRect.z) / texWidth;
        float v1 = (uvRect.y + uvRect.w) / texHeight;

        int first = m_Vertices.Count;
        m_Vertices.Add(p1);
        m_Vertices.Add(p2);
        m_Vertices.Add(p3);
        m_Vertices.Add(p4);
        m_UVs.Add(new Vector2(u1, v1));
        m_UVs.Add(new Vector2(u0, v1));
        m_UVs.Add(new Vector2(u0, v0));
        m_UVs.Add(new Vector2(u1, v0));
        for (int i = 0; i < 4; i++)
        {
            m_Colors.Add(color);
        }

        // Clockwise seen from above, so the quad faces up.
        m_Triangles.Add(first);
        m_Triangles.Add(first + 2);
        m_Triangles.Add(first + 1);
        m_Triangles.Add(first);
        m_Triangles.Add(first + 3);
        m_Triangles.Add(first + 2);
    }

    void LateUpdate()
    {
        if (null == m_Mesh)
        {
            MeshFilter mf = GetComponent<MeshFilter>();
            if (null == mf)
            {
                mf = gameObject.AddComponent<MeshFilter>();
            }
            m_Mesh = mf.mesh;
        }

        // The quads are in world space, so the object stays at the origin.
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;

        m_Mesh.Clear();
        m_Mesh.vertices = m_Vertices.ToArray();
        m_Mesh.uv = m_UVs.ToArray();
        m_Mesh.colors = m_Colors.ToArray();
        m_Mesh.triangles = m_Triangles.ToArray();

        m_Vertices.Clear();
        m_UVs.Clear();
        m_Colors.Clear();
        m_Triangles.Clear();
    }
}
