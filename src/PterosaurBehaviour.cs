/*
 * Drives a stationary monster that repeatedly picks a random grid-snapped point inside a
 * rectangle, turns toward it and spits a fire sphere at the terrain there. The state machine
 * cycles Init, Idle, ChangeTarget, PrepareSpittingEffect, Attack and back to Idle. InitEntity
 * builds it and runs one update, then UpdateEntity steps it every frame. On non-client instances
 * each transition goes through OnStateInfo, which plays the state's animation or effect locally
 * and, on a server, also forwards the state to clients. The ChangeTarget state's timer is kept in
 * changeTargetTimer so the turn can be spread over that state's duration.
 */
using UnityEngine;
using System;
using Misc;
using GameNetwork;

/// <summary>
/// 飞天蜥
/// </summary>
public class PterosaurBehaviour : MonsterBehaviour
{
    /// <summary>
    /// The Attack state's duration is the "atk" animation length minus this value, so the two
    /// states together span the whole attack clip.
    /// </summary>
    public const float PrepareSpittingEffectTimeLength = 0.2f;  // time length in PrepareSpittingEffect state
    /// <summary>
    /// Measured on the Attack state's own timer; MakeFSM logs an error when the Attack state is not
    /// longer than this wait.
    /// </summary>
    public const float SpittingWaitTimeLength = 0.1f;           // time length to wait before spitting in Attack state
    /// <summary>
    /// Grid size passed to MathfEx.Floor when a new fire ball target is chosen.
    /// </summary>
    public const float TargetGridSize = 5f;

    public float IdleTimeLength = 1f;                   // time length in Idle state
    public float ChangeTargetTimeLength = 1f;           // time length in ChangeTarget state
    public float FireBallExplosionTimeLength = 5f;      // time length of fire ball explosion
    public float FireBallSpeed = 200f;                  // attack speed of the fire ball
    public GameObject FireBallStartPoint;               // The point from which fire spits

    /// <summary>
    /// Bounds of the area fire ball targets are drawn from; OnDrawGizmos also draws this rectangle
    /// in the editor.
    /// </summary>
    public float TargetTop, TargetBottom, TargetLeft, TargetRight;

    public PterosaurBehaviour() : base(-1) { }

    public override Transform GrabTransform
    {
        get { return this.transform; }
    }

    public override GameObject GrabGameObject
    {
        get { return this.gameObject; }
    }

    #region Behaviour functions

    public void ResetFireBallTarget()
    {
        // Runs on every entry to ChangeTarget, so each attack cycle aims at a fresh point.
        fireBallTargetPos = Misc.MathfEx.Floor(Misc.MathfEx.RandomRect(TargetTop, TargetBottom, TargetLeft, TargetRight), TargetGridSize);
    }

    public void UpdateChangeTargetHeading()
    {
        // Fraction of the ChangeTarget state already spent: with a 1 s limit and 0.5 s elapsed the
        // ratio is 0.5, so the turn is half done.
        float ratio = changeTargetTimer.SaturatedElapsedTime / changeTargetTimer.Limit;
        LookRotation(fireBallTargetPos, ratio);
    }

    public void SpitFireBall()
    {
        // The target is stored in 2D, so the terrain height at that point supplies the third
        // coordinate and the fire ball aims at the ground surface.
        float height = HeightMapManager.Instance.Height(fireBallTargetPos.x, fireBallTargetPos.y);
        Vector3 target = fireBallTargetPos.To3D(height);

        SkillManager.Instance.FireSphere(FireBallStartPoint.transform.position, target, FireBallSpeed, FireBallExplosionTimeLength);
    }
    
    #endregion

    #region ClientOnReceiveStateInfo()

    public override void ClientOnReceiveStateInfo(int stateId)
    {
        // Called locally through OnStateInfo and on clients with received state ids; it only plays
        // visuals and never changes the state machine.
        StateID state = (StateID)stateId;

        switch (state)
        {

            case StateID.None:
            case StateID.Init:
                break;

            case StateID.Idle:
                PlayAnimation("idle");
                break;

            case StateID.ChangeTarget:
                break;

            case StateID.PrepareSpittingEffect:
                PlayAnimation("atk");
                break;

            case StateID.Attack:
                if (FireBallStartPoint != null)
                {
                    PlayEffect(eEffectType.FIRESPHERE, FireBallStartPoint.transform.localPosition, 3f);
                }
                break;

            default:
                break;

        }
    }

    #endregion

    #region Monster behaviour functions

    protected override void InitEntity()
    {
        MakeFSM();
        // Runs a first pass right after the machine is built, with false, before the per-frame
        // passes that use true.
        fsm.Update(false);
    }

    protected override void UpdateEntity()
    {
        fsm.Update(true);
    }

    protected void OnDrawGizmos()
    {
        Misc.GizmosEx.DrawRect(TargetTop, TargetBottom, TargetLeft, TargetRight);
    }

    #endregion

    #region FSM

    /// <summary>
    /// Pterosaur state ID
    /// </summary>
    public enum StateID
    { 
        None, 
        Init,
        Idle, 
        ChangeTarget, 
        PrepareSpittingEffect, 
        Attack
    }

    /// <summary>
    /// Its transition to Idle always holds, so Init only zeroes the velocity on entry and then
    /// leaves.
    /// </summary>
    public class InitState : SuperFSM<StateID, PterosaurBehaviour>.State
    {
        public InitState(StateID stateID, PterosaurBehaviour behaviour)
            : base(stateID, behaviour)
        { }

        public override void EntryAction()
        {
            Behaviour.Vel = Vector2.zero;
        }
    }

    public class ChangeTargetState : SuperFSM<StateID, PterosaurBehaviour>.State
    {
        public ChangeTargetState(StateID stateID, PterosaurBehaviour behaviour)
            : base(stateID, behaviour)
        { }

        public override void EntryAction()
        {
            Behaviour.ResetFireBallTarget();
            Behaviour.SaveBeginningRotation();
        }

        public override void Action()
        {
            Behaviour.UpdateChangeTargetHeading();
        }
    }

    public class AttackState : SuperFSM<StateID, PterosaurBehaviour>.State
    {
        /// <summary>
        /// Set on every entry, so Action spits exactly once per pass through Attack.
        /// </summary>
        private bool notFired;

        public AttackState(StateID stateID, PterosaurBehaviour behaviour)
            : base(stateID, behaviour)
        { }

        public override void EntryAction()
        {
            notFired = true;
        }

        public override void Action()
        {
            // The timer restarts with each Attack entry, so the spit comes 0.1 s into the state.
            if(notFired && (Timer.SaturatedElapsedTime > SpittingWaitTimeLength))
            {
                notFired = false;
                Behaviour.SpitFireBall();
            }
        }
    }

    protected void MakeFSM()
    {
        // Create SuperFSM
        fsm = new SuperFSM<StateID, PterosaurBehaviour>(this);

        // Create states
        fsm.CreateState<InitState>(StateID.Init)
            .CreateTransition(StateID.Idle, (b) => { return true; });

        fsm.CreateState(StateID.Idle)
            .CreateTimedTransition(IdleTimeLength, StateID.ChangeTarget);

        var changeTargetState = fsm.CreateTimedState<ChangeTargetState>(StateID.ChangeTarget);
        changeTargetState.CreateTimedTransition(ChangeTargetTimeLength, StateID.PrepareSpittingEffect);
        // Stored so UpdateChangeTargetHeading can read this state's progress.
        changeTargetTimer = changeTargetState.Timer;

        fsm.CreateState(StateID.PrepareSpittingEffect)
            .CreateTimedTransition(PrepareSpittingEffectTimeLength, StateID.Attack);

        // With a 1.0 s "atk" clip, PrepareSpittingEffect lasts 0.2 s and Attack 0.8 s, and the
        // spit happens about 0.3 s into the clip.
        float timeLength = Animation["atk"].length - PrepareSpittingEffectTimeLength;
        if(timeLength <= 0f)
        {
            Debug.LogError("PterosaurBehaviour.MakeFSM: Error: PrepareSpittingEffectTimeLength should be greater than " +
                "the time length of the attack animation.");
        }

        if (timeLength <= SpittingWaitTimeLength)
        {
            Debug.LogError("PterosaurBehaviour.MakeFSM: Error: The time length of the attack state should be greater than SpittingWaitTimeLength");
        }
            
        fsm.CreateTimedState<AttackState>(StateID.Attack)
            .CreateTimedTransition(timeLength, StateID.Idle);

        // On clients no callback is set, so their visuals follow only the state ids they receive.
        if (!NetworkManager.Instance.IsClient)
        {
            fsm.OnTransition = OnStateInfo;
        }
    }

    private void OnStateInfo(StateID stateId)
    {
        // In standalone play, neither client nor server, the state is only applied locally.
        if (NetworkManager.Instance.IsServer)
            ServerSendStateInfo((int)stateId);

        ClientOnReceiveStateInfo((int)stateId);
    }

    #endregion

    #region private data members

    private SuperFSM<StateID, PterosaurBehaviour> fsm;

    private Vector2 home;
    private Vector2 fireBallTargetPos;
    /// <summary>
    /// Assigned in MakeFSM; null until the machine has been built.
    /// </summary>
    private CrudeElapsedTimer changeTargetTimer;

    #endregion
}
