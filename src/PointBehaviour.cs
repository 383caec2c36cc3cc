/*
 * Exposes a scene point's world position, in 3D and flattened to 2D, and in the editor draws it as
 * a magenta sphere labelled with its object name.
 */
using UnityEngine;
using Misc;

/// <summary>
/// 坐标点行为组件（一般用于寻路点）
/// </summary>
public class PointBehaviour : MonoBehaviour
{
    public Vector3 Position
    {
        get { return transform.position; }
    }

    public Vector2 Pos
    {
        get { return Position.To2D(); }
    }

    //绘制球形和编号
    protected void OnDrawGizmos()
    {
        Color old = Gizmos.color;
        Gizmos.color = Color.magenta;
        Gizmos.DrawSphere(transform.position, 1.5f);
        GizmosEx.DrawText(this.Position, this.name);
        Gizmos.color = old;
    }
}
