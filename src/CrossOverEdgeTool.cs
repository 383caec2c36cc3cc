/*
 * A scene component keeps a crossing edge between two movable points and counts signed crossings
 * of a third point, X, over it, drawing the edge and the count as gizmos. Awake builds a
 * CrossOverEdge from the From and To positions and a LapCounter that shares that edge. Each Update
 * first moves the edge to the current point positions and then feeds X's position to the counter,
 * so dragging the points in the scene moves the edge being tested. AddCrossOverTool builds the
 * whole hierarchy in code, with all three points at height DefaultY and X at the midpoint of the
 * edge.
 */
using Misc;
using UnityEngine;

/// <summary>
/// From and To points indicates a cross-over edge.
/// X point helps to count the laps.
/// </summary>
public class CrossOverEdgeTool : MonoBehaviour
{
    public const float DefaultY = 160;

    public PointBehaviour From;
    public PointBehaviour To;
    public PointBehaviour X;

    private CrossOverEdge crossOverEdge;
    private LapCounter lapCounter;

    /// <summary>
    /// All three points must be assigned; Awake, Update and OnDrawGizmos each return early when any
    /// is missing.
    /// </summary>
    public bool Available
    {
        get
        {
            return From != null && To != null && X != null;
        }
    }

    public Vector2 FromPos
    {
        get { return From.Pos; }
    }

    public Vector2 ToPos
    {
        get { return To.Pos; }
    }

    public Vector2 Middle
    {
        get { return (FromPos + ToPos) / 2; }
    }

    public static void AddCrossOverTool(
        Transform parent, 
        Vector2 from, Vector2 to)
    {
        var crossOverTool = 
            GameObjectUtil.InsertGameObject<CrossOverEdgeTool>(
                Vector3.zero, Quaternion.identity,
                "cross_over", parent);

        var aheadTransform = crossOverTool.transform;
        crossOverTool.From = 
            GameObjectUtil.InsertGameObject<PointBehaviour>(
                from.To3D(DefaultY), Quaternion.identity,
                "from", aheadTransform);
        crossOverTool.To = 
            GameObjectUtil.InsertGameObject<PointBehaviour>(
                to.To3D(DefaultY), Quaternion.identity,
                "to", aheadTransform);
        crossOverTool.X = 
            GameObjectUtil.InsertGameObject<PointBehaviour>(
                ((from + to)/2).To3D(DefaultY), Quaternion.identity,
                "x", aheadTransform);
    }

    protected void Awake()
    {
        if (!Available)
        {
            return;
        }

        // The counter keeps a reference to this same edge object, so the SetEdge calls in Update
        // change what the counter measures against.
        crossOverEdge = new CrossOverEdge(From.Pos, To.Pos);
        lapCounter = new LapCounter(crossOverEdge);
    }

    protected void Update()
    {
        if (!Available)
        {
            return;
        }

        crossOverEdge.SetEdge(From.Pos, To.Pos);
        lapCounter.InputPosition(X.Pos);
    }

    protected void OnDrawGizmos()
    {
        if (!Available)
        {
            return;
        }

        var oldColor = Gizmos.color;

        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(From.Position, To.Position);
        
        Gizmos.color = oldColor;
        
        // lapCounter stays null until Awake has run with all three points set, so before that only
        // the line is drawn and no count appears.
        if (lapCounter != null)
        {
            GizmosEx.DrawText(Middle,
                "laps: " + lapCounter.LapCount );
        }
    }
}
