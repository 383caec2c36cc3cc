/*
 * When the on-screen button is pressed and m_WayPoints is set, writes waypoint groups to
 * Resources/hello.txt under the project data path. WriteWaypoint takes the child MainWay, then
 * Branch_1 to Branch_19. For each group that has children, it writes the group's name followed by
 * one tab-separated x, y, z line per numbered child. Each y comes from a vertical ground probe,
 * not from the waypoint itself.
 */
using UnityEngine;
using CyvoRio;
using System.IO;

public class GetWayPoint : MonoBehaviour
{
    public GameObject m_WayPoints = null;

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 200, 100), "Create way points"))
        {
            if (null != m_WayPoints)
            {
                WriteWaypoint(m_WayPoints, Application.dataPath + "/Resources/hello.txt");
            }
        }
    }

    static void WriteWaypoint(GameObject obj, string fileName)
    {
        if (null == obj)
            return;
        // The file is created or overwritten on each press and is only closed at the end.
        StreamWriter sw = new StreamWriter(fileName);
        if (null == sw)
            return;
        Transform parentTs = obj.transform.FindChild("MainWay");
        if (null != parentTs)
        {
            int parentCount = parentTs.GetChildCount();
            if (parentCount > 0)
            {
                sw.WriteLine(parentTs.name);
                for(int i = 0 ; i < parentCount; ++i)
                {
                    // Children are fetched by the names 0 to count-1: with children 0, 1 and 3,
                    // count is 3, so 0, 1 and 2 are looked up and 3 is never written.
                    Transform ts = parentTs.FindChild(string.Empty + i);
                    if (null != ts)
                    {
                        Vector3 testHitPos = ts.position;
                        // The probe starts at height 1000 and goes straight down; the written y is
                        // the hit height plus 0.5, while x and z are the waypoint's own.
                        testHitPos.y = 1000;
                        Vector3 hitPos, hitNormal;
                        bool bh = CollisionLayer.Instance.VerticalIntersectHitPosition(testHitPos, out hitNormal, out hitPos);
                        if (bh)
                        {
                            string str = string.Empty + ts.position.x + '\t' + (hitPos.y+0.5f) + '\t' + ts.position.z;
                            sw.WriteLine(str);
                        }
                        else
                        {
                            // A waypoint with no ground below it is logged and left out of the
                            // file.
                            Debug.Log(ts.gameObject.name + "---------" + ts.name);
                        }
                    }
                }
            }
        }
        // Only Branch_1 to Branch_19 are read; Branch_0 and Branch_20 and above are skipped.
        for (int i = 1; i < 20; ++i)
        {
            Transform branchTs = obj.transform.FindChild("Branch_" + i);
            if (null != branchTs)
            {
                int branchCount = branchTs.GetChildCount();
                if (branchCount > 0)
                {
                    sw.WriteLine(branchTs.name);
                    for (int j = 0; j < branchCount; ++j)
                    {
                        Transform ts = branchTs.FindChild(string.Empty + j);
                        if (null != ts)
                        {
                            Vector3 testHitPos = ts.position;
                            testHitPos.y = 1000;
                            Vector3 hitPos, hitNormal;
                            bool bh = CollisionLayer.Instance.VerticalIntersectHitPosition(testHitPos, out hitNormal, out hitPos);
                            if (bh)
                            {
                                string str = string.Empty + ts.position.x + '\t' + (hitPos.y + 0.5f) + '\t' + ts.position.z;
                                sw.WriteLine(str);
                            }
                            else
                            {
                                Debug.Log(ts.gameObject.name + "---------" + ts.name);
                            }
                        }
                    }
                }
            }
        }
        sw.Close();
    }
}
