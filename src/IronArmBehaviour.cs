/*
 * Defines a monster whose StartState only plays the "Take 001" clip and, unlike MouseBehaviour and
 * PlantBehaviour, does not call base.StartState. Grab requests use its own transform and
 * GameObject, and CarTimerLimit is passed to the base constructor.
 */
using UnityEngine;
using Misc;

public class IronArmBehaviour : SimpleMonsterBehaviour 
{
    private const float KnockedOutTimeLength = 7f;
    public const float CarTimerLimit = 2f;

    public float IdleTimeLength = 1f;

    /// <summary>
    /// 用脱胎自 MonsterBehaviour 的，更加实用的 SimpleBehaviour。
    /// </summary>
    public IronArmBehaviour()
        : base(CarTimerLimit)
    {
    }

    public override UnityEngine.Transform GrabTransform
    {
        get
        {
            return this.transform;
        }
    }

    public override GameObject GrabGameObject
    {
        get
        {
            return this.gameObject;
        }
    }


    public override void StartState()
    {
        this.Animation.Play("Take 001");
    }

    protected void OnDrawGizmos()
    {
    }
}
