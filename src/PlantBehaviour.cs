/*
 * Runs a plant that back-flips cars. A collision faster than BackFlipSpeedThreshold queues the
 * car. The machine leaves Idle for Attack when the queue is non-empty or a received command asked
 * for a hit. Entering Attack flips each queued car through CheckAndHitCar, empties the queue,
 * clears the request and plays the attack animation and sound. Attack returns to Idle after the
 * animation's length. StartState builds the machine, and both UpdateState and UpdateEntity step
 * it.
 */
using UnityEngine;
using Misc;
using System.Collections.Generic;

public class PlantBehaviour : MonsterBehaviour
{
    public const float CarTimerLimit = 2f;
    public const float BackFlipSpeedThreshold = 15f;
    private const int StartAttackCommand = 1;
    private SuperFSM<StateID, PlantBehaviour> fsm;
    /// <summary>
    /// OnCollisionEnter fills this list and each Attack entry empties it. A car that collides twice
    /// before then appears twice.
    /// </summary>
    private IList<Car> targetVehicles = new List<Car>();
    /// <summary>
    /// Set by ClientOnReceiveCommand when the command equals StartAttackCommand (1), and cleared on
    /// every Attack entry.
    /// </summary>
    private bool peerIsAskingToHit = false;

    public enum StateID
    {
        None,
        Init,
        Idle,
        Attack,
    }

    public class IdleState : SuperFSM<StateID, PlantBehaviour>.State
    {
        public IdleState(StateID stateID, PlantBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void EntryAction()
        {
            this.Behaviour.PlayAnimation("idle");
        }
    }

    public class AttackState : SuperFSM<StateID, PlantBehaviour>.State
    {
        public AttackState(StateID stateID, PlantBehaviour behaviour)
            : base(stateID, behaviour)
        {
        }

        public override void EntryAction()
        {
            // Cars are flipped before the request flag is cleared and before the animation starts,
            // all within the same entry step.
            this.Behaviour.HitTargetVehicles();
            this.Behaviour.peerIsAskingToHit = false;

            this.Behaviour.PlayAnimation("attack");
            Behaviour.PlaySound(20801, 1);
        }
    }

    public PlantBehaviour()
        : base(CarTimerLimit)
    {
    }

    public override bool ShouldBeAvoided
    {
        get
        {
            return false;
        }
    }

    public override Transform GrabTransform
    {
        get 
        { 
            return this.transform; 
        }
    }

    public override UnityEngine.GameObject GrabGameObject
    {
        get
        {
            return this.gameObject;
        }
    }

    public override bool ShouldSendMovementInfo
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Nothing is applied here, because the Idle and Attack entry actions play their own
    /// animations.
    /// </summary>
    public override void ClientOnReceiveStateInfo(int stateId)
    {
    }

    public override void ClientOnReceiveCommand(int commandId)
    {
        if (commandId == StartAttackCommand)
        {
            this.peerIsAskingToHit = true;
        }
    }

    public override void StartState()
    {
        base.StartState();
        this.MakeFSM();
        this.fsm.Update(false);
    }

    protected override void InitEntity()
    {
    }

    public override void UpdateState()
    {
        this.fsm.Update(true);
        this.UpdateCarTimerManager();
    }

    protected override void UpdateEntity()
    {
        this.fsm.Update(true);
        this.UpdateCarTimerManager();
    }

    protected void OnCollisionEnter(Collision collision)
    {
        // relativeVelocity is the collision's closing velocity. At 16 the car is queued, while at
        // exactly 15 it is not, because the test is strictly greater than.
        if (collision.relativeVelocity.magnitude > BackFlipSpeedThreshold)
        {
            var c = CarUtil.FindCarInCollision(collision.collider);
            if (null != c)
            {
                this.targetVehicles.Add(c);
            }
        }
    }


    protected void MakeFSM()
    {
        this.fsm = new SuperFSM<StateID, PlantBehaviour>(this);
        this.fsm
            .CreateState(StateID.Init)
                .CreateTransition(StateID.Idle)
            ;
        this.fsm
            .CreateState<IdleState>(StateID.Idle)
                .CreateTransition(StateID.Attack, this.PeerIsAskingToHit)
                .CreateTransition(StateID.Attack, this.HasTargetVehicle)
            ;
        this.fsm
            .CreateState<AttackState>(StateID.Attack)
                .CreateTransition(StateID.Attack, this.HasTargetVehicle)
                .CreateTransition(StateID.Attack, this.PeerIsAskingToHit)
                .CreateTimedTransition(AnimationLength("attack"), StateID.Idle)
            ;
    }

    private bool HasTargetVehicle()
    {
        return this.targetVehicles.Count > 0;
    }

    private void HitTargetVehicles()
    {
        foreach (var v in this.targetVehicles)
        {
            // Each queued car goes through CheckAndHitCar, which decides whether BackFlipDeputy is
            // applied to it. The list is cleared afterward rather than during the loop, so
            // iteration is not disturbed.
            this.CheckAndHitCar(v, (c) => { c.BackFlipDeputy(); });
        }

        this.targetVehicles.Clear();
    }

    private bool PeerIsAskingToHit()
    {
        return this.peerIsAskingToHit;
    }
}
