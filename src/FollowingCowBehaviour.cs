/*
 * Makes a cow follow a lead cow. On each walk update it moves its target to the lead's current
 * position and heading, shifted by OffsetToLead, and then lets the base walk logic steer toward
 * that target. StartState must run first, because it resolves the lead.
 */
using UnityEngine;
using Misc;

public class FollowingCowBehaviour : CowBehaviour
{
    public UnityEngine.GameObject leadCowGameObject;
    public UnityEngine.Vector2 OffsetToLead;
    private CowBehaviour leadCow;

    public override void StartState()
    {
        // Resolves the lead's CowBehaviour once, from the lead object's children, before
        // base.StartState runs. SetTargetPos uses it on every walk update.
        this.leadCow = this.leadCowGameObject.GetComponentInChildren<CowBehaviour>();
        base.StartState();
    }

    protected override void OnDrawGizmos()
    {
		Color saved = Gizmos.color;
		Gizmos.color = Color.cyan;
		Gizmos.DrawLine(this.Position, this.leadCowGameObject.transform.position);
        Gizmos.color = Color.magenta;
        GizmosEx.DrawCircle(this.Position, this.Radius);
		Gizmos.color = saved;
    }


    public override void SetTargetPos()
    {
        // OffsetToLead goes through RotateTranslate with the lead's Heading and Pos. The result
        // follows the lead's current position and heading rather than staying at a fixed world
        // offset.
        this.Target = OffsetToLead.RotateTranslate(this.leadCow.Heading, this.leadCow.Pos);
    }

    protected override void UpdateWalk()
    {
        this.SetTargetPos();
        base.UpdateWalk();
    }
}
