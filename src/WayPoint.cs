/*
 * Loads named paths of 3D points from a text resource into a shared dictionary keyed by branch
 * number, with 0 for the main way. It answers nearest-branch and nearest-point queries over those
 * paths. A single lazily created instance is reached through Instance. The parsed points are
 * static, so Init replaces them for every caller and Destroy empties them. A separate static list
 * of Transforms backs the index-based accessors, together with the current and navigate indices.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

public class WayPoint
{
    public static ArrayList waypoints = null;
    static private WayPoint instance = null;
    public static WayPoint Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new WayPoint();
            }
            return instance;
        }
    }
    /// <summary>
    /// Key 0 is the main way and keys 1 to 50 are branches; each value holds Vector3 points in file
    /// order.
    /// </summary>
    private static Dictionary<int, ArrayList> m_WayPoints = new Dictionary<int, ArrayList>();
    private int currentWaypoint;
    private int currentNavigateWaypoint;

    public void Init(string name)
    {
        GetWaypoints(name);
    }

    public void Destroy()
    {
        if (waypoints != null)
        {
            waypoints.Clear();
        }
        m_WayPoints.Clear();
    }

    /// <summary>
    /// Reads line by line: blank lines are skipped, a header line opens a new list, and every other
    /// line appends a point to the list opened last. A missing resource leaves the dictionary
    /// empty.
    /// </summary>
    private void GetWaypoints(string name)
    {
        m_WayPoints.Clear();
        TextAsset ta = Resources.Load(name) as TextAsset;
        if (null == ta)
        {
            return;
        }
        Stream inStream = new MemoryStream(ta.bytes);
        StreamReader sr = new StreamReader(inStream);

        if (sr != null)
        {
            string str;
            ArrayList way = null;
            // path0  way
            // path* branch
            while ((str = sr.ReadLine()) != null)
            {
                if (string.IsNullOrEmpty(str))
                {
                    continue;
                }
                else if (str.Equals("MainWay"))
                {
                    way = new ArrayList();
                    // A second MainWay header makes Dictionary.Add throw because key 0 is taken;
                    // the same holds for a repeated branch number.
                    m_WayPoints.Add(0, way);
                }
                else if (str.Contains("Branch"))
                {
                    way = new ArrayList();
                    // Searching from 50 downward picks the largest number contained in the header,
                    // so "Branch12" maps to 12 rather than 1 or 2. A header with no number from 1
                    // to 50 still collects the following points, but its list is never stored.
                    for (int i = 50; i > 0; i--)
                    {
                        if (str.Contains(i.ToString()))
                        {
                            Debug.Log(str);
                            m_WayPoints.Add(i, way);
                            break;
                        }
                    }
                }
                else
                {
                    // Each point line needs at least three tab-separated fields (x, y, z). Spaces
                    // are stripped, and parsing uses the invariant culture's number format.
                    char[] separator = new char[] { '\t' };
                    string[] p = str.Split(separator);
                    if (p != null)
                    {
                        Vector3 v = new Vector3(System.Convert.ToSingle(p[0].Replace(" ", string.Empty), CultureInfo.InvariantCulture), System.Convert.ToSingle(p[1].Replace(" ", string.Empty), CultureInfo.InvariantCulture), System.Convert.ToSingle(p[2].Replace(" ", string.Empty), CultureInfo.InvariantCulture));
                        // A point line that comes before any header leaves way null, so this Add
                        // throws.
                        way.Add(v);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Scans every point of branches 0 to Count-1 and returns the branch that owns the closest
    /// point, or -1 when nothing is loaded. The keys must run from 0 without gaps, since a missing
    /// key throws; on equal distances the earlier branch wins.
    /// </summary>
    public int GetBranchNum(Vector3 pos)
    {
        float distance = float.MaxValue;
        int value = -1;
        for (int branch = 0; branch < m_WayPoints.Count; branch++)
        {
            foreach (Vector3 v in m_WayPoints[branch])
            {
                if (distance > (pos - v).magnitude)
                {
                    distance = (pos - v).magnitude;
                    value = branch;
                }
            }
        }
        return value;
    }
    public ArrayList GetBranchWayPoints(int branch)
    {
        if (m_WayPoints.ContainsKey(branch))
        {
            return m_WayPoints[branch];
        }
        return null;
    }
    /// <summary>
    /// Returns 0 for an unknown or empty branch; on equal distances the lowest index is kept.
    /// </summary>
    public int GetNearWaypointNum(int branch, Vector3 pos)
    {
        ArrayList way = GetBranchWayPoints(branch);
        if (way == null)
        {
            return 0;
        }
        float distance = float.MaxValue;
        int value = 0;
        for (int i = 0; i < way.Count; i++)
        {
            if (distance > (pos - (Vector3)way[i]).magnitude)
            {
                distance = (pos - (Vector3)way[i]).magnitude;
                value = i;
            }
        }
        return value;
    }
    public int CurrentWayPointIndex
    {
        get
        {
            return currentWaypoint;
        }
        set
        {
            currentWaypoint = value;
        }
    }
    public int TotalWayPointNums
    { 
        get
        {
            if (waypoints == null)
            {
                return 0;
            }
            return waypoints.Count;
        }
    }
    /// <summary>
    /// Reads the Transform list, not the parsed Vector3 paths, and gives null when the index is
    /// past its end.
    /// </summary>
    public Transform GetCurrentWayPoint
    {
        get
        {
            if (waypoints != null && currentWaypoint < waypoints.Count)
            {
                return (Transform)waypoints[currentWaypoint];
            }
            return null;
        }
    }
    public Transform GetWayPoint(int index)
    {
        if (waypoints == null)
        {
            return null;
        }
        return (Transform)waypoints[index];
    }
    /// <summary>
    /// No range checks are made: an unknown branch or an out-of-range index throws.
    /// </summary>
    public Vector3 GetPoint(int branch, int index)
    {
        return (Vector3)m_WayPoints[branch][index];
    }
    public int CurrentNavigateWayPointIndex
    {
        get
        {
            return currentNavigateWaypoint;
        }
        set
        {
            currentNavigateWaypoint = value;
        }
    }
}
