// Stand-in for iTween's iTweenPath component: a named list of path nodes set in the scene; the game reads the nodes and their count.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public List<Vector3> nodes = new List<Vector3>();

    public int nodeCount
    {
        get { return nodes.Count; }
    }
}
