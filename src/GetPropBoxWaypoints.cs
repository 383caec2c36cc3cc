using UnityEngine;
using System.IO;

public class GetPropBoxWaypoints : MonoBehaviour
{
    public GameObject m_WayPoints = null;

    void OnGUI()
    {
        if (GUI.Button(new Rect(300, 100, 200, 100), "Create points file"))
        {
            if (null != m_WayPoints)
            {
                WriteWaypoint(m_WayPoints, Application.dataPath + "/Resources/propBox.txt");
            }
        }
    }

    /// <summary>
    /// Writes one tab-separated x y z line for each descendant that has a BoxCollider. The file goes
    /// to the Resources folder, where PropManager.SetScenePropBoxes reads it, and is overwritten on every press.
    /// </summary>
    static void WriteWaypoint(GameObject obj, string fileName)
    {
        if (null == obj)
            return;

        Transform[] trans = obj.GetComponentsInChildren<Transform>();
        StreamWriter sw = new StreamWriter(fileName);
        if (null == sw)
            return;
        
        foreach (Transform iter in trans)
        {
            // GetComponentsInChildren includes obj's own transform, so it is skipped here.
            if (iter != obj.transform && null != iter.GetComponent<BoxCollider>())
            {
                Vector3 testHitPos = iter.position;
                Vector3 hitPos, hitNormal;
                bool bh = CollisionLayer.Instance.VerticalIntersectHitPosition(testHitPos, out hitNormal, out hitPos);
                string str = string.Empty + iter.position.x + '\t' + iter.position.y + '\t' + iter.position.z;
                sw.WriteLine(str);
            }
        }
        sw.Close();
    }
}
