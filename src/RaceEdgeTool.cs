using UnityEngine;
using Misc;

public class RaceEdgeTool : MonoBehaviour
{
    public const float DefaultY = 150;

    public RaceNodeTool From;
    public RaceNodeTool To;

    /// <summary>
    /// Unit vector from From to To. It is zero when both nodes share a position.
    /// </summary>
    public Vector2 Direction
    {
        get { return (To.Pos - From.Pos).normalized; }
    }

    public Vector2 Left
    {
        get { return Direction.RotateLeft(); }
    }

    public Vector2 Right
    {
        get { return -Left; }
    }

    protected void OnDrawGizmos()
    {
        if (!GlobalOptions.Instance.ShouldDrawRaceLine)
        {
            return;
        }

        DrawRaceBoundary(Color.cyan);
    }

    /// <summary>
    /// Draws the lane quad at this object's height. For From (0,0), To (10,0), Left (0,1), left
    /// width 2 and right width 3, it gives A (0,2), B (10,2), C (10,-3), D (0,-3).
    /// </summary>
    private void DrawRaceBoundary(Color color)
    {
        // Get old color.
        var oldColor = Gizmos.color;
        Gizmos.color = color;

        Vector2 A, B, C, D;
        if (From.IsSlim)
        {
            var inEdge = From.GetInEdge(0);
            // Slim nodes use the mean of the first incoming edge's right vector and this edge's.
            // Adjacent quads then meet on one shared corner line instead of leaving a gap or
            // overlap.
            var averageDirection = inEdge.Right.MeanDirection(Right);
            // For slim node, we obtain A by offsetting left of From in reversed direction.
            A = From.Pos - From.leftWidth * averageDirection;
            // For slim node, we obtain D by offsetting right of From.
            D = From.Pos + From.rightWidth * averageDirection;
        }
        else
        {
            // For normal node, we obtain A by offsetting left of From.
            A = From.Pos + From.leftWidth * Left;
            // For normal node, we obtain D by offsetting right of From.
            D = From.Pos + From.rightWidth * Right;
        }

        if (To.IsSlim)
        {
            var outEdge = To.GetOutEdge(0);
            // Same averaging at the far end, using the first outgoing edge.
            var averageDirection = Right.MeanDirection(outEdge.Right);
            // For slim node, we obtain B by offsetting left of To in reversed direction.
            B = To.Pos - To.leftWidth * averageDirection;
            // For slim node, we obtain C by offsetting right of To.
            C = To.Pos + To.rightWidth * averageDirection;
        }
        else
        {
            // For normal node, we obtain B by offsetting left of To.
            B = To.Pos + To.leftWidth * Left;
            // For normal node, we obtain C by offsetting right of To.
            C = To.Pos + To.rightWidth * Right;
        }

        // For normal node, AB and CD are as long as corresponding edges.
        // For slim node, AB or CD are longer than corresponding edges, but won't change things though.
        GizmosEx.DrawQuadrangle(A, D, C, B, transform.position.y);

        // Restore Gizmos color.
        Gizmos.color = oldColor;
    }
}
