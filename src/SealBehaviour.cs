/*
 * Drives a seal that patrols between its Points and flips cars it touches. Behaviour lives in a
 * SuperFSM built by MakeFSM: the seal goes from Init to Walk, pauses in TurnAround at each point,
 * and drops into KnockedOut when flagged. UpdateEntity ticks the car timers and then the FSM each
 * frame. Off clients, every state change runs OnStateInfo, which forwards the state to clients
 * when serving and plays the matching animation locally. Car hits go through SendCommand in the
 * same way.
 */
using UnityEngine;
using System;

using RaceTrack;
using Misc;

public class SealBehaviour : ColliderMonsterBehaviour {
    public enum CommandID {
        CarHit,
    };

	public GameObject[] Points = new GameObject[2];

    /// <summary>
    /// Fires only while KnockedOut is set and KnockedOutProcessed is not. KnockedOutState sets the
    /// processed flag on entry, so this transition does not fire again while the seal is still
    /// down.
    /// </summary>
    public class KnockedOutBeginTransition : SuperFSM<StateID, SealBehaviour>.Transition {
        public KnockedOutBeginTransition(StateID destStateID, SealBehaviour behaviour) : base(destStateID, behaviour) { }

        public override bool IsTriggered() {
            return Behaviour.KnockedOut && !Behaviour.KnockedOutProcessed;
        }
    }

    public SealBehaviour() : base(CarTimerLimit) {
        TargetPointIndex = 0;
    }

    public override Transform GrabTransform {
        get {
            return transform;
        }
    }

    public override GameObject GrabGameObject {
        get {
            return gameObject;
        }
    }

	public int TargetPointIndex { get; set; }

	public Vector2 TargetPos {
		get {
			return Points[TargetPointIndex].transform.position.To2D();
		}
	}

    /// <summary>
    /// The server broadcasts the command and also handles it itself, so the host plays the hit
    /// sound as well.
    /// </summary>
    public void SendCommand(CommandID commandId) {
        if (GameNetwork.NetworkManager.Instance.IsServer) {
            ServerSendCommand((int)commandId);
        }
        ClientOnReceiveCommand((int)commandId);
    }

    /// <summary>
    /// The squared distance is compared with 2*2, which means within 2 units. In standalone play
    /// the car must also move faster than 20 to count as hit.
    /// </summary>
    public override bool CanHitVehicle(Car vehicle) {
        return (vehicle.Position.SqrDistance(Position) < SqareVehicleCollisionThreshold) &&
               (!GameNetwork.NetworkManager.Instance.IsStandAlone || vehicle.Vel.magnitude > BackFlipSpeedThreshold);
    }

    public void ProcessVehicleCollision() {
        Car hit_vehicle = CheckAndHitCar(v => v.BackFlip());
        if (hit_vehicle != null) {
            SendCommand(CommandID.CarHit);
        }
    }

	public void UpdateTargetPointIndex() {
		// Cycles through the points: with two points the index goes 0, 1, 0, 1.
		TargetPointIndex = (TargetPointIndex + 1) % Points.Length;
	}

	public bool ArrivedAtTargetPoint() {
		// A squared distance below 1*1 means the seal is within 1 unit of its target.
		return Pos.SqrDistance(TargetPos) < SqareArriveThreshold;
	}

	public void UpdateWalk(float deltaTime) {
		HeadForPos(WalkSpeed, deltaTime, TargetPos);
	}

    public override void ClientOnReceiveStateInfo(int stateId) {
        StateID state = (StateID)stateId;

        switch (state) {
            case StateID.None:
            case StateID.Init:
            break;

            case StateID.TurnAround:
            PlayAnimation("seal_move");
            break;

            case StateID.Walk:
            PlayAnimation("seal_walk");
            break;

            case StateID.KnockedOut:
            PlayAnimation("seal_knock");
            break;
        }
    }

    public override void ClientOnReceiveCommand(int commandId) {
        CommandID command = (CommandID)commandId;

        switch (command) {
            case CommandID.CarHit:
            PlaySound(20602, 1);
            break;
        }
    }

    protected override void InitEntity() {
		MakeFSM();
        fsm.Update(false); //NotUpdate.
    }

    protected override void UpdateEntity() {
        UpdateCarTimerManager();
        // Car timers tick before the state machine runs, so hit checks in this frame see the
        // updated timers.
        fsm.Update(true);

        base.UpdateEntity();
    }

	protected void OnDrawGizmos() {
		Color temp_color = Gizmos.color;

		Gizmos.color = Color.cyan;
		Gizmos.DrawLine(Position, Points[0].transform.position);
		// Draws one segment between each pair of consecutive points. No segment closes the loop
		// from the last point back to the first, so two points give a single line.
		for (int i = 0; i < Points.Length - 1; ++i) {
			Gizmos.DrawLine(Points[i].transform.position, Points[(i + 1) % Points.Length].transform.position);
		}

		Gizmos.color = temp_color;
	}

	public enum StateID {
		None,
		Init,
		TurnAround,
		Walk,
        KnockedOut,
	}

	protected void MakeFSM() {
		fsm = new SuperFSM<StateID, SealBehaviour>(this);

        // Init always moves on to Walk on the first evaluation.
        fsm.CreateState(StateID.Init).
            CreateTransition(StateID.Walk, b => true);

        // One transition instance is shared by all three moving states, so the knock-out check
        // applies whichever of them is active.
        var knocked_out_begin_transition = new KnockedOutBeginTransition(StateID.KnockedOut, this);

		fsm.CreateTimedState<MoveState>(StateID.TurnAround).
            AddTransition(knocked_out_begin_transition).
            CreateTimedTransition(IdleTimeLength, StateID.Walk);

		fsm.CreateState<WalkState>(StateID.Walk).
            AddTransition(knocked_out_begin_transition).
			CreateTransition(StateID.TurnAround, b => b.ArrivedAtTargetPoint());

        // After the knock animation has played for its full length, the seal returns to Walk.
        // Walk's entry then advances the target point.
        fsm.CreateTimedState<KnockedOutState>(StateID.KnockedOut).
            AddTransition(knocked_out_begin_transition).
            CreateTimedTransition(AnimationLength("seal_knock"), StateID.Walk);

        // Only servers and standalone games report transitions; clients get states through
        // ClientOnReceiveStateInfo instead.
        if (!GameNetwork.NetworkManager.Instance.IsClient) {
            fsm.OnTransition = OnStateInfo;
        }
    }

    private void OnStateInfo(StateID stateId) {
        if (GameNetwork.NetworkManager.Instance.IsServer) {
            ServerSendStateInfo((int)stateId);
        }
        ClientOnReceiveStateInfo((int)stateId);
    }

	public const float CarTimerLimit = 2.0f;

	public const float WalkSpeed = 2.0f;

	public const float IdleTimeLength = 1f;

	private const float SqareArriveThreshold = 1f * 1f;

	private const float SqareVehicleCollisionThreshold = 2f * 2f;

    public const float BackFlipSpeedThreshold = 20f;

    public class MoveState : SuperFSM<StateID, SealBehaviour>.State {
		public MoveState(StateID stateID, SealBehaviour behaviour) : base (stateID, behaviour) { }

		public override void Action() {
            Behaviour.ProcessVehicleCollision();
		}
	}

	public class WalkState : SuperFSM<StateID, SealBehaviour>.State {
		public WalkState(StateID stateID, SealBehaviour behaviour) : base(stateID, behaviour) { }

		public override void EntryAction() {
			// The target advances every time Walk is entered, including on the return from
			// KnockedOut.
			Behaviour.UpdateTargetPointIndex();
		}

		public override void Action() {
            // In standalone play an unrendered seal stands still and hits nothing. Networked seals
            // always walk.
            if (Behaviour.RenderEnabled || ! GameNetwork.NetworkManager.Instance.IsStandAlone) {
                Behaviour.UpdateWalk(Time.deltaTime);
                Behaviour.ProcessVehicleCollision();
            }
		}
	}

    public class KnockedOutState : SuperFSM<StateID, SealBehaviour>.State {
        public KnockedOutState(StateID stateID, SealBehaviour behaviour) : base(stateID, behaviour) { }

        public override void EntryAction() {
            // Setting the processed flag stops the shared knock-out transition from firing again.
            // ExitAction clears both flags.
            Behaviour.KnockedOutProcessed = true;
            Behaviour.ColliderControlBeKnockedOut();
        }

        public override void ExitAction() {
            Behaviour.KnockedOut = false;
            Behaviour.KnockedOutProcessed = false;
            Behaviour.ColliderControlStandUp();
        }
    }

	private SuperFSM<StateID, SealBehaviour> fsm;
}
