using System.Collections.Generic;
using UnityEngine;
using Misc;

/// <summary>
/// Editor counterpart of RaceTrack.RaceNode: a point of the racing line placed in the scene, with
/// its lane widths. The edges are the scene's RaceEdgeTools that start or end here.
/// </summary>
public class RaceNodeTool : MonoBehaviour
{
    public float leftWidth = 2.0f;
    public float rightWidth = 2.0f;

    public Vector2 Pos
    {
        get { return transform.position.To2D(); }
    }

    /// <summary>
    /// A node inside a plain run of the line (one edge in, one edge out). Its lane corners are
    /// shared by both edges, so their quads join without a gap.
    /// </summary>
    public bool IsSlim
    {
        get { return InEdges().Count == 1 && OutEdges().Count == 1; }
    }

    public RaceEdgeTool GetInEdge(int index)
    {
        return InEdges()[index];
    }

    public RaceEdgeTool GetOutEdge(int index)
    {
        return OutEdges()[index];
    }

    private List<RaceEdgeTool> InEdges()
    {
        var edges = new List<RaceEdgeTool>();
        foreach (RaceEdgeTool edge in FindObjectsOfType(typeof(RaceEdgeTool)))
        {
            if (edge.To == this)
            {
                edges.Add(edge);
            }
        }
        return edges;
    }

    private List<RaceEdgeTool> OutEdges()
    {
        var edges = new List<RaceEdgeTool>();
        foreach (RaceEdgeTool edge in FindObjectsOfType(typeof(RaceEdgeTool)))
        {
            if (edge.From == this)
            {
                edges.Add(edge);
            }
        }
        return edges;
    }
}
