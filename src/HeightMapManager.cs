/*
 * Holds the baked terrain grids in a lazily created singleton and answers point and segment
 * queries against them. HeightMap fills the arrays and bounds, then sets Inited. Each lookup turns
 * world x and z into the row-major index (z - m_Bottom) * width + (x - m_Left). It falls back to a
 * default when a map is null or the index lies outside the array. UnInit drops the arrays so the
 * next bake starts empty.
 */
using UnityEngine;

public class HeightMapManager  
{

    public float[] m_HeightMap;

    public Vector3[] m_NormalMap;

    public Collider[] m_ColliderMap;

    public bool[] m_CollideGardbar;

    public int m_Left;
    public int m_Right;
    public int m_Top;
    public int m_Bottom;


    /// <summary>
    /// Set only after every row has been sampled; bValidate reports it.
    /// </summary>
    public bool Inited;

    private static HeightMapManager instance = null;

    public static HeightMapManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HeightMapManager();
            }
            return instance;
        }
    }

    public bool bValidate
    {
        get { return Inited; }
    }

    public float Height(float x, float z)
    {
        if (Instance.m_HeightMap == null)
        {
            // A null map or an out-of-range index returns -1000, which is below the no-ground
            // height that HeightMap writes.
            return -1000f;
        }
        // Adding 0.5 then flooring rounds to the nearest cell, negative coords too (-0.7 gives -1).
        int xint = Mathf.FloorToInt(x + 0.5f);
        int zint = Mathf.FloorToInt(z + 0.5f);
        // Only the flattened index is range-checked, so an x past the right edge reads a cell in
        // the next row instead of returning -1000.
        int index = (zint - m_Bottom) * (m_Right - m_Left) + (xint - m_Left);
        if (index < Instance.m_HeightMap.Length && index >= 0)
        {
            return Instance.m_HeightMap[index];
        }
        return -1000f;
    }

    public Vector3 Normal(float x, float y, float z)
    {
        if (Instance.m_NormalMap == null)
        {
            return Vector3.up;
        }
        // Mathf.RoundToInt sends exact halves to the even integer. At x = 2.5 this picks cell 2,
        // while Height picks cell 3.
        int xint = Mathf.RoundToInt(x);
        int zint = Mathf.RoundToInt(z);
        Vector3 vResult = Vector3.up;
        int index = (zint - m_Bottom) * (m_Right - m_Left) + (xint - m_Left);
        if (index < Instance.m_NormalMap.Length && index >= 0)
        {
            vResult = Instance.m_NormalMap[index];
        }        
        return vResult;
    }

    public Collider Collider(float x, float y, float z)
    {
        Collider colliderResult = null;
        int xint = Mathf.FloorToInt(x + 0.5f);
        int zint = Mathf.FloorToInt(z + 0.5f);
        int index = (zint - m_Bottom) * (m_Right - m_Left) + (xint - m_Left);
        // Like the other lookups this checks for a null map, so it returns null after UnInit
        // or before the first Update.
        if (Instance.m_ColliderMap != null && index < Instance.m_ColliderMap.Length && index >= 0)
        {
            colliderResult = Instance.m_ColliderMap[index];
        }
        return colliderResult;
    }

    public bool CollideGardbar(float x, float z ) //碰撞障碍
    {
        // A missing grid, or a point off the grid, counts as blocked.
        if (Instance.m_CollideGardbar == null)
        {
            return true;
        }
        int xint = Mathf.FloorToInt(x + 0.5f);
        int zint = Mathf.FloorToInt(z + 0.5f);
        int index =  (zint - m_Bottom) * (m_Right - m_Left) + (xint - m_Left);
        if (index >= 0 && index < Instance.m_CollideGardbar.Length)
        {
            return Instance.m_CollideGardbar[index];
        }
        return true;
    }

    /// <summary>
    /// Walks from (x1, z1) toward (x2, z2), sampling every step units, and stops at the first
    /// blocked cell. From (0, 0) to (3, 0) with step 1 it checks x = 0, 1 and 2, so the end point
    /// itself is not sampled. A zero-length segment returns false, and step must be positive for
    /// the loop to advance. Unlike the point overload, samples off the grid count as free.
    /// </summary>
    public bool CollideGardbar(float x1, float z1, float x2, float z2, float step)
    {
        if (Instance.m_CollideGardbar == null)
        {
            return true;
        }

        Vector2 start = new Vector2(x1, z1);
        Vector2 end = new Vector3(x2, z2);

        Vector2 dir = end - start;

        float dis = dir.magnitude;
        dir.Normalize();
        bool bCollide = false;
        for (float s = 0f; s < dis; s += step)
        {
            float xnow = start.x + dir.x * s;
            float znow = start.y + dir.y * s;
            int xint = Mathf.FloorToInt(xnow + 0.5f);
            int zint = Mathf.FloorToInt(znow + 0.5f);
            int index = (zint - m_Bottom) * (m_Right - m_Left) + (xint - m_Left);
            if (index >= 0 && index < Instance.m_CollideGardbar.Length && Instance.m_CollideGardbar[index])
            {                
                bCollide = true;
                break;
            }
        }
        return bCollide;
    }

    /// <summary>
    /// Leaves the bounds unchanged; the next HeightMap's Start overwrites them.
    /// </summary>
    public void UnInit()
    {

        Instance.m_HeightMap = null;
        Instance.m_NormalMap = null;
        Instance.m_ColliderMap = null;
        Instance.m_CollideGardbar = null;
        Instance.Inited = false;
    }
}
