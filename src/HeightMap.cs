/*
 * Bakes a terrain grid for the current scene and stores it on the HeightMapManager singleton.
 * Start clears the shared arrays, copies the bounds and loads the obstacle grid from a text
 * resource. Update then allocates the height, normal and collider arrays and has CreateMap fill up
 * to 20 rows per frame. When the last row is done it sets Inited and destroys itself. SaveSceneInf
 * builds the obstacle grid that LoadCollideTxt reads back, using raycasts.
 */
using UnityEngine;
using System;
using System.IO;

public class HeightMap : MonoBehaviour {

    /// <summary>
    /// Grid bounds in whole world units. Columns run m_Left..m_Right-1 along x and rows run
    /// m_Bottom..m_Top-1 along z, one cell per unit. Start copies them into HeightMapManager so its
    /// lookups use the same layout.
    /// </summary>
    public int m_Left;
    public int m_Right;
    public int m_Top;
    public int m_Bottom;

    /// <summary>
    /// Next z row to sample. Start sets it to m_Bottom and CreateMap advances it until it reaches
    /// m_Top, which ends the bake.
    /// </summary>
    private int m_Line;
    /// <summary>
    /// Length of the horizontal probe rays that SaveSceneInf casts around each ground point.
    /// </summary>
    public float m_CollideCheckRadius = 1f;


    /// <summary>
    /// For cells where the downward ray finds no ground, CreateMap stores one below this value.
    /// </summary>
    public static float m_InvalideHeight = -59;

    private void Start() 
    {
        // Clearing the shared arrays makes Update allocate them fresh for these bounds. Inited
        // stays false until every row is sampled, so readers can tell a partial map from a
        // finished one.
        m_Line = m_Bottom;
        HeightMapManager.Instance.m_HeightMap = null;
        HeightMapManager.Instance.m_NormalMap = null;
        HeightMapManager.Instance.m_ColliderMap = null;
        HeightMapManager.Instance.m_CollideGardbar = null;

        HeightMapManager.Instance.m_Left = m_Left;
        HeightMapManager.Instance.m_Right = m_Right;
        HeightMapManager.Instance.m_Top = m_Top;
        HeightMapManager.Instance.m_Bottom = m_Bottom;
        HeightMapManager.Instance.Inited = false;

        // This runs before the first Update, so the obstacle grid is allocated here and Update's
        // null check skips it.
        LoadCollideTxt();
    }

	void Update ()
    {	
        // Each array holds (m_Right - m_Left) * (m_Top - m_Bottom) cells. With bounds -100..100 by
        // -50..50 that is 200 * 100 = 20000.
        if (HeightMapManager.Instance.m_HeightMap == null)
        {
            HeightMapManager.Instance.m_HeightMap = new float[(m_Right - m_Left) * (m_Top - m_Bottom)];
        }
        if (HeightMapManager.Instance.m_NormalMap == null)
        {
            HeightMapManager.Instance.m_NormalMap = new Vector3[(m_Right - m_Left) * (m_Top - m_Bottom)];
        }
        if (HeightMapManager.Instance.m_ColliderMap == null)
        {
            HeightMapManager.Instance.m_ColliderMap = new Collider[(m_Right - m_Left) * (m_Top - m_Bottom)];
        }
        if (HeightMapManager.Instance.m_CollideGardbar == null)
        {//光环可碰撞的障碍物
            HeightMapManager.Instance.m_CollideGardbar = new bool[(m_Right - m_Left) * (m_Top - m_Bottom)];
        }
        // The bake is spread over frames. Each Update samples up to 20 rows and keeps the loading
        // object shown, so a 100-row map takes 5 frames before the else branch runs.
        if( m_Line < m_Top)
        {
            CreateMap();
            if (null != SceneUIManager.Instance.m_Loading)
            {
                SceneUIManager.Instance.m_Loading.SetActiveRecursively(true);
            }    
        }
        else
        {
            // Destroying the component stops further Updates, while the filled arrays stay on the
            // manager singleton.
            HeightMapManager.Instance.Inited = true;
            GameObject.Destroy(gameObject);
        }
	}

    /// <summary>
    /// Writes the obstacle grid as text under Assets/Resources, so LoadCollideTxt can load it by
    /// the same scene id without the .txt extension. Each line is one z row from m_Line to m_Top -
    /// 1. Each cell is a 1 or 0 followed by a tab, so every line ends with a trailing tab.
    /// </summary>
    private void SaveSceneInf()
    {
        string Path = "Assets/Resources/Config/scene/" + SceneManager.Instance.CurGameSceneId + "_collide.txt";
        StreamWriter file = new StreamWriter(Path);
        if (file != null)
        {
            int i = 0;
            int j = 0;
            for (i = m_Line; i < m_Top; ++i)
            {
                string strline = string.Empty;
                for (j = m_Left; j < m_Right; ++j)
                {                    
                    RaycastHit hit;
                    Vector3 OriginUp = new Vector3(j, 200, i);
                    bool bCollide = false;
                    // Layer mask 256 is layer 8 alone. The ray starts at height 200 and reaches
                    // down 1000 units, so it finds ground between y = 200 and y = -800.
                    if (Physics.Raycast(OriginUp, Vector3.down, out hit, 1000, 256))
                    {
                        Vector3 vPosition = hit.point;
                        // Probing 2 units above the hit point keeps the horizontal rays off the
                        // ground surface itself.
                        vPosition.y += 2f;
                        Vector3 vdirnow = new Vector3(1f,0,0);
                        // Eight directions are tried in turn: +x, then +x+z, +z, -x+z, -x, -x-z,
                        // -z and +x-z. The cell counts as blocked as soon as one ray hits layer 9
                        // (mask 512) within m_CollideCheckRadius. Cells with no ground below stay
                        // 0.
                        if(Physics.Raycast(vPosition, vdirnow, out hit, m_CollideCheckRadius, 512))
                        {
                            bCollide = true;
                        }
                        else
                        {
                            vdirnow.x = 1f;
                            vdirnow.z = 1f;
                            if (Physics.Raycast(vPosition, vdirnow, out hit, m_CollideCheckRadius, 512))
                            {
                                bCollide = true;
                            }
                            else
                            {
                                vdirnow.x = 0f;
                                vdirnow.z = 1f;
                                if (Physics.Raycast(vPosition, vdirnow, out hit, m_CollideCheckRadius, 512))
                                {
                                    bCollide = true;
                                }
                                else
                                {
                                    vdirnow.x = -1f;
                                    vdirnow.z = 1f;
                                    if (Physics.Raycast(vPosition, vdirnow, out hit, m_CollideCheckRadius, 512))
                                    {
                                        bCollide = true;
                                    }
                                    else
                                    {
                                        vdirnow.x = -1f;
                                        vdirnow.z = 0f;
                                        if (Physics.Raycast(vPosition, vdirnow, out hit, m_CollideCheckRadius, 512))
                                        {
                                            bCollide = true;
                                        }
                                        else
                                        {
                                            vdirnow.x = -1f;
                                            vdirnow.z = -1f;
                                            if (Physics.Raycast(vPosition, vdirnow, out hit, m_CollideCheckRadius, 512))
                                            {
                                                bCollide = true;
                                            }
                                            else
                                            {
                                                vdirnow.x = 0f;
                                                vdirnow.z = -1f;
                                                if (Physics.Raycast(vPosition, vdirnow, out hit, m_CollideCheckRadius, 512))
                                                {
                                                    bCollide = true;
                                                }
                                                else
                                                {
                                                    vdirnow.x = 1f;
                                                    vdirnow.z = -1f;
                                                    if (Physics.Raycast(vPosition, vdirnow, out hit, m_CollideCheckRadius, 512))
                                                    {
                                                        bCollide = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }                                              
                    }
                    if (bCollide)
                    {
                        strline = strline + "1" + '\t';
                    }
                    else
                    {
                        strline = strline + "0" + '\t';
                    }
                }                
                file.WriteLine(strline);
            }
            file.Close();
        }
    }

    /// <summary>
    /// Reads the scene's obstacle text from Resources. Line n, counting from 0, fills row m_Bottom
    /// + n. If the asset is missing, the grid stays all false.
    /// </summary>
    private void LoadCollideTxt()
    {
        if (HeightMapManager.Instance.m_CollideGardbar == null)
        {
            HeightMapManager.Instance.m_CollideGardbar = new bool[(m_Right - m_Left) * (m_Top - m_Bottom)];
        }

        string path = "Config/scene/" + SceneManager.Instance.CurGameSceneId + "_collide";
        TextAsset text = Resources.Load(path) as TextAsset;
        if (null == text)
        {
            return;
        }
        Stream stream = new MemoryStream(text.bytes);
        StreamReader file = new StreamReader(stream);
        if (file != null)
        {
            string strline = null;
            for (int j = m_Bottom; j < m_Top; ++j )
            {
                strline = file.ReadLine();

                // An empty or missing line leaves that row false. A nonempty line needs at least
                // m_Right - m_Left tab-separated values; extra ones, such as the empty one after a
                // trailing tab, are ignored.
                if (!string.IsNullOrEmpty(strline))
                {
                    char[] sepChar = { '\t' };
                    string[] collineVals = strline.Split(sepChar);
                    for (int k = m_Left; k < m_Right; ++k)
                    {
                        int value = Convert.ToInt32(collineVals[k - m_Left].Replace(" ", string.Empty));
                        // Only the value 1 marks an obstacle, and any other integer reads as free.
                        bool o_value = value == 1 ? true : false;
                        // The grid is row-major by z. With m_Left = -100, m_Right = 100 and
                        // m_Bottom = -50, cell x = 5, z = -48 lands at 2 * 200 + 105 = 505.
                        HeightMapManager.Instance.m_CollideGardbar[(j - m_Bottom) * (m_Right - m_Left) + (k - m_Left)] = o_value; 
                    }
                }
            }
        }       
    }

    /// <summary>
    /// Samples up to 20 rows starting at m_Line, casting one downward ray per whole-unit x and z.
    /// It stores the height, surface normal and hit collider at the same index in the three arrays.
    /// </summary>
    private void CreateMap()
    {
        int i = 0;
        int j = 0;

        for (i = m_Line; i < m_Line + 20 && i < m_Top; ++i)
        {
            for (j = m_Left; j < m_Right; ++j)
            {
                RaycastHit hit;
                Vector3 OriginUp = new Vector3(j, 200, i);
                // A miss keeps this height, a zero normal and a null collider.
                float fHeight = m_InvalideHeight - 1f;
                Vector3 vNormal = new Vector3();
                Collider colliderResult = null;
                if (Physics.Raycast(OriginUp, Vector3.down, out hit, 1000, 256))
                {
                    fHeight = hit.point.y;
                    vNormal = hit.normal;
                    colliderResult = hit.collider;
                }
                HeightMapManager.Instance.m_HeightMap[(i - m_Bottom) * (m_Right - m_Left) + (j - m_Left)] = fHeight;
                HeightMapManager.Instance.m_NormalMap[(i - m_Bottom) * (m_Right - m_Left) + (j - m_Left)] = vNormal;
                HeightMapManager.Instance.m_ColliderMap[(i - m_Bottom) * (m_Right - m_Left) + (j - m_Left)] = colliderResult;

            }
        }
        // i ends one past the last row sampled, so the next call resumes there. Once it reaches
        // m_Top, Update finishes the bake.
        m_Line = i;
    }
}
