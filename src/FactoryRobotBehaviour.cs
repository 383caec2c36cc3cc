/*
 * Drives a guarding robot that patrols near the point where it started, locks onto a nearby living
 * car, chases it, and strikes it when close. After striking it rests, and it returns home when it
 * strays too far. MakeFSM wires each state to predicate methods E1 to E12, which test distances to
 * Home, the tracked car and the knocked-out flags. E1 records the target in pursueTargetCar, and
 * leaving Attack clears it. Instances that are not clients forward every transition to
 * OnStateInfo, which broadcasts it when serving and plays animations, effects and sounds through
 * ClientOnReceiveStateInfo.
 */
using System;
using UnityEngine;
using RaceTrack;
using Misc;
using GameNetwork;

/// <summary>
/// 工厂机器人。
/// </summary>
public class FactoryRobotBehaviour : ColliderMonsterBehaviour
{
	#region StateID
	
	public enum StateID
	{
		None,
		Init,
		Patral,
		Lock,
		Pursue,
		Attack,
		Rest,
		Fall,
		Return,
	}
	
	#endregion
	
	/// <summary>
	/// Largest wander turn in degrees. CalculateVelocityWander scales it by
	/// MathfEx.RandomBinomial().
	/// </summary>
	public const float HeadingAngleDelta = 8.0f;
	
	/// <summary>
	/// CanHitVehicle compares the squared distance against 2.2² = 4.84.
	/// </summary>
	public const float AttackDistance = 2.2f;
	
	/// <summary>
	/// E12 treats the robot as home when it is within 1 unit, which is 1 when squared.
	/// </summary>
	public const float HomeRadius = 1.0f;
	
	public const float PatrolSpeed = 6.0f;
	public const float PursueSpeed = 20.0f;
	public const float ReturnSpeed = 11.0f;
	
	/// <summary>
	/// How long Lock lasts before its timed transition to Pursue.
	/// </summary>
	public const float LockOnTimeLength = 0.5f;
	public const float LockOnEffectTimeLength = 1.0f;
	public const float AttackEffectTimeLength = 1.5f;
	public const float KnockedOutEffectTimeLength = 0.5f;
	public const float CarTimerLimit = 3.0f;
	/// <summary>
	/// Seconds spent in Rest before the robot goes back to Patral.
	/// </summary>
	public const float RestTimeLength = 5.0f;
	
	protected const float StopDistance = 0.5f;
	
	/// <summary>
	/// Bounds wandering, and after a chase or a fall decides between Patral (inside) and Return
	/// (outside).
	/// </summary>
	public float PatrolRadius = 10.0f;
	/// <summary>
	/// Range for detecting a car (E1) and for giving up the chase (E3).
	/// </summary>
	public float GuardRadius = 25.0f;
	/// <summary>
	/// A chase is dropped once the robot is farther than this from Home (E6).
	/// </summary>
	public float ReachRadius = 20.0f;

	/// <summary>
	/// Set from the robot's position by InitHomePos, either in InitEntity or on the first Home
	/// read.
	/// </summary>
	private Vector2 cachedHomePos;
	private bool hasCachedHomePos = false;
	
	/// <summary>
	/// Lock and Pursue dereference this target. Both are reached only through Lock, which is
	/// entered after E1 has set it.
	/// </summary>
	private IAutoCar pursueTargetCar;
	
	#region Sate Methods
	
	private SuperFSM<StateID, FactoryRobotBehaviour> fsm;
	
	public class PatrolState : SuperFSM<StateID, FactoryRobotBehaviour>.State
	{
		public PatrolState(StateID stateID, FactoryRobotBehaviour behaviour)
			: base(stateID, behaviour)
		{
		}
		
		public override void Action()
		{
			if (this.Behaviour.RenderEnabled
				|| !NetworkManager.Instance.IsStandAlone)
			{
				this.Behaviour.UpdatePatrolMovement();
			}
		}
	}
	
	public class LockState :  SuperFSM<StateID, FactoryRobotBehaviour>.State
	{
		public LockState(StateID stateID, FactoryRobotBehaviour behaviour)
			: base(stateID, behaviour)
		{
		}
		
		public override void EntryAction()
		{
			// Stores the starting rotation, which UpdateLockHeading then turns from toward the car
			// using the timer's SaturatedElapsedRate.
			this.Behaviour.SaveBeginningRotation();
		}
		
		public override void Action()
		{
			this.Behaviour.UpdateLockHeading(this.Timer);
		}
	}
	
	public class PursueState :  SuperFSM<StateID, FactoryRobotBehaviour>.State
	{
		public PursueState(StateID stateID, FactoryRobotBehaviour behaviour)
			: base(stateID, behaviour)
		{
		}
		
		public override void Action()
		{
			this.Behaviour.UpdatePursueMovement();
		}
	}
	
	public class AttackState :  SuperFSM<StateID, FactoryRobotBehaviour>.State
	{
		public AttackState(StateID stateID, FactoryRobotBehaviour behaviour)
			: base(stateID, behaviour)
		{
		}
		
		public override void EntryAction()
		{
			Car car = this.Behaviour.CheckAndHitCar(delegate(Car v)
			{
				// The push direction points from the car toward the robot. With the robot at (0,0)
				// and the car at (3,4), it is (-0.6,-0.8).
				v.HitByRobb((this.Behaviour.Pos - v.Pos).normalized);
			});
			
			if (null != car)
			{
				this.Behaviour.LookAt(car.Pos);
			}
			
			this.Behaviour.Vel = Vector2.zero;
		}
		
		public override void ExitAction()
		{
			// Forgets the target, so the next chase needs a new E1 hit.
			this.Behaviour.pursueTargetCar = null;
		}
	}
	
	public class RestState : SuperFSM<StateID, FactoryRobotBehaviour>.State
	{
		public RestState(StateID stateID, FactoryRobotBehaviour behaviour) : base(stateID, behaviour) { }
		
		public override void EntryAction()
		{
			this.Behaviour.Vel = Vector2.zero;
		}
	}
	
	public class FallState : SuperFSM<StateID, FactoryRobotBehaviour>.State
	{
		public FallState(StateID stateID, FactoryRobotBehaviour behaviour) : base(stateID, behaviour) { }
		
		public override void EntryAction()
		{
			// Marking the knockout as processed turns E8 false, which stops the Fall
			// self-transition from firing while the robot is down.
			this.Behaviour.KnockedOutProcessed = true;
			this.Behaviour.Vel = Vector2.zero;
			
			this.Behaviour.ColliderControlBeKnockedOut();
		}

		public override void ExitAction()
		{
			// Clears both flags and restores the collider, so a new knockout can enter Fall again.
			this.Behaviour.KnockedOut = false;
			this.Behaviour.KnockedOutProcessed = false;
			
			this.Behaviour.ColliderControlStandUp();
		}
	}
	
	public class ReturnState : SuperFSM<StateID, FactoryRobotBehaviour>.State
	{
		public ReturnState(StateID stateID, FactoryRobotBehaviour behaviour) : base(stateID, behaviour) { }
		
		public override void Action()
		{
			this.Behaviour.UpdateReturnMovement();
		}
	}
	
	#endregion
	
	#region Properties
	
	public override bool ShouldBeAvoided { get { return false; } }
	
	public override Transform GrabTransform { get { return this.transform; } }
	
	public override GameObject GrabGameObject { get { return this.gameObject; } }

	public Vector2 Home
	{
		get {
			// Lazily captures the current position if InitEntity has not run yet.
			if (!this.hasCachedHomePos) InitHomePos();
				
			return this.cachedHomePos;
		}
	}
	
	public IAutoCar PursueTargetCar { get { return this.pursueTargetCar; } }
	
	#endregion
	
	public FactoryRobotBehaviour() : base(CarTimerLimit) { }

	public void PlayLockOnEffect()
	{
		PlayEffect(eEffectType.Ghost_Lock,
				   0.0f,
				   6.0f,
				   0.0f,
				   LockOnEffectTimeLength);
	}
	
	public void PlayAttackEffect()
	{
		PlayEffect(eEffectType.GeGeLa_Attack,
				   0.0f,
				   0.0f,
				   LockOnTimeLength,
				   AttackEffectTimeLength);
	}
	
	public void PlayKnockedOutEffect()
	{
		PlayEffect(eEffectType.HIT_BY_MISSILE,
				   0.0f,
				   0.4f,
				   0.0f,
				   KnockedOutEffectTimeLength);
	}
	
	public void UpdatePatrolMovement()
	{
		this.Vel = this.CalculateVelocityWander();
		this.Move(Time.deltaTime);
		// Faces along the new velocity.
		this.LookAt(this.Pos + this.Vel);
	}
	
	public void UpdateLockHeading(CrudeElapsedTimer timer)
	{
		// Turns toward the target's current position, weighted by how much of the timer has
		// elapsed.
		this.LookRotation(this.pursueTargetCar.Pos, timer.SaturatedElapsedRate);
	}
	
	public void UpdatePursueMovement()
	{
		this.Vel = this.CalculateVelocityPursue();
		this.Move(Time.deltaTime);
		this.LookAt(this.pursueTargetCar.Pos);
	}
	
	public void UpdateReturnMovement()
	{
		Vector2 displacement = this.Home - this.Pos;
		
		// Guards against normalizing a zero vector when the robot already stands on Home.
		if (displacement.sqrMagnitude < float.Epsilon)
		{
			this.Vel = Vector2.zero;
			return;
		}
		
		displacement.Normalize();
		// With Home at (10,0) and the robot at (4,0), the velocity becomes (1,0) × 11 = (11,0).
		displacement *= ReturnSpeed;
		
		this.Vel = displacement;
		this.Move(Time.deltaTime);
		this.LookAt(this.Home);
	}
	
	public override void ClientOnReceiveStateInfo(int stateId)
    {
		StateID state = (StateID) stateId;
		switch (state)
		{
			case StateID.None:
			case StateID.Init:
				break;
			
			case StateID.Patral:
				PlayAnimation(Anim_Walk);
				break;
				
			case StateID.Lock:
				PlayLockOnEffect();
				PlayAnimation(Anim_Transformation);
				this.PlaySound(20904, 1);
				break;
				
			case StateID.Pursue:
				PlayAnimation(Anim_Walk01);
				break;
				
			case StateID.Attack:
				PlayAnimation(Anim_Attack);
				PlayAttackEffect();
				this.PlaySound(20901, 1);
				break;
				
			case StateID.Rest:
				PlayAnimation(Anim_Idle);
				break;
				
			case StateID.Fall:
				PlayAnimation(Anim_Knock);
				
				PlayKnockedOutEffect();
				break;
				
			case StateID.Return:
				PlayAnimation(Anim_Walk);
				break;
			
			default:
				break;
		}
    }
	
    public bool E1()
    {
		// The query takes a squared radius: 25² = 625. Besides returning true, a hit records the
		// car as the pursuit target.
		IAutoCar car = RaceWorld.Instance.GetVehicleNotDeadInRange(this.Pos, GuardRadius.Square());
		
		if (car == null)
		{
			return false;
		}
		else
		{
			this.pursueTargetCar = car;
			return true;
		}
	}
	
	public bool E3()
	{
		// True once the target is farther than GuardRadius or has died.
		return (this.Pos - this.pursueTargetCar.Pos).sqrMagnitude > (GuardRadius * GuardRadius)
			|| this.pursueTargetCar.IsDead;
	}
	
	public bool E4()
	{
		// Inclusive test against PatrolRadius. E5 is its exact negation, so after a fall exactly
		// one of the two timed exits applies.
		return (this.Pos - this.Home).sqrMagnitude <= (PatrolRadius * PatrolRadius);
	}
	
	public bool E5()
	{
		return !E4();
	}
	
	public bool E6()
	{
		return (this.Pos - this.Home).sqrMagnitude > (ReachRadius * ReachRadius);
	}
	
	public bool E7()
	{
		return this.HasVehicleToHit();
	}
	
	public bool E8()
	{
		// True only for a knockout that FallState has not yet taken in.
		return this.KnockedOut && !this.KnockedOutProcessed;
	}
	
	public bool E12()
	{
		return ((this.Pos - this.Home).sqrMagnitude < HomeRadius.Square());
	}

    public override bool CanHitVehicle(Car vehicle)
    {
		// Measures 3D distance, including height, unlike the 2D tests on Pos.
		float distanceSqr = Vector3Ex.SqrDistance(this.Position, vehicle.Position);
		return distanceSqr < AttackDistance.Square();
    }

	
	protected override void InitEntity()
	{
		// Home is captured before the FSM runs, so it is the spawn position.
		InitHomePos();
		
		MakeFSM();
		
		fsm.Update(false);
	}
	
	protected override void UpdateEntity()
	{
		// Car timers advance before the state machine reads them, and the base update runs after
		// both.
		this.UpdateCarTimerManager();
		fsm.Update(true);
		
		base.UpdateEntity();
	}
	
	protected void OnDrawGizmos()
	{
		if (SystemConfig.Instance.GizmosMonsterName)
		{
			GizmosEx.DrawText(this.Position, this.transform.parent.name);
		}
		
		Color temp = Gizmos.color;
		
		Vector3 home = new Vector3(this.Home.x, this.Position.y, this.Home.y);
		
		// patrol
		Gizmos.color = Color.cyan;
		GizmosEx.DrawCircle(home, PatrolRadius);
		
		// reach
		Gizmos.color = Color.magenta;
		GizmosEx.DrawCircle(home, ReachRadius);
		
		// guard
		Gizmos.color = Color.yellow;
		GizmosEx.DrawCircle(this.Position, GuardRadius);
		
		// home line
		Gizmos.color = Color.white;
		Gizmos.DrawLine(this.Position, home);
		
		Gizmos.color = temp;
	}
	
	/// <summary>
	/// Pursue stays active while the target is alive within GuardRadius and the robot is within
	/// ReachRadius of Home. With radii 10 and 20, a robot 15 from Home keeps chasing, while at 21
	/// it switches to Return. A lost target leads to Patral inside PatrolRadius and to Return
	/// outside it.
	/// </summary>
	protected void MakeFSM()
	{
		fsm = new SuperFSM<StateID, FactoryRobotBehaviour> (this);
		
		// Init
		fsm.CreateState(StateID.Init)
			.CreateTransition(StateID.Patral, (FactoryRobotBehaviour b) => true);
		
		// patrol
		fsm.CreateState<PatrolState>(StateID.Patral)
			.CreateTransition(StateID.Fall, x => x.E8())
			.CreateTransition(StateID.Attack, x => x.E7())
			.CreateTransition(StateID.Lock, x => x.E1());
		
		// lock
		fsm.CreateState<LockState>(StateID.Lock)
			.CreateTransition(StateID.Fall, x => x.E8())
			.CreateTransition(StateID.Attack, x => x.E7())
			.CreateTimedTransition(LockOnTimeLength, StateID.Pursue);
		
		// pursue
		fsm.CreateState<PursueState>(StateID.Pursue)
			.CreateTransition(StateID.Fall, x => x.E8())
			.CreateTransition(StateID.Attack, x => x.E7())
			.CreateTransition(StateID.Patral, x => x.E3() && x.E4())
			.CreateTransition(StateID.Return, x => (x.E3() && x.E5()) || x.E6());
		
		// attack
        fsm.CreateState<AttackState>(StateID.Attack)
			.CreateTransition(StateID.Fall, x => x.E8())
			.CreateTransition(StateID.Attack, x => x.E7())
			.CreateTimedTransition(AnimationLength(Anim_Attack), StateID.Rest);

        // Rest waits RestTimeLength and then patrols again. Fall waits the knock animation's
        // length, then picks Patral or Return by E4 and E5.
        fsm.CreateState<RestState>(StateID.Rest)
			.CreateTransition(StateID.Fall, x => x.E8())
			.CreateTransition(StateID.Attack, x => x.E7())
			.CreateTimedTransition(RestTimeLength, StateID.Patral);
		
		// fall
		fsm.CreateState<FallState>(StateID.Fall)
			.CreateTransition (StateID.Fall, x => x.E8())
			.CreateTimer(AnimationLength(Anim_Knock))
			
			.CreateTimedTransition (StateID.Patral,
				(FactoryRobotBehaviour b, CrudeElapsedTimer t) => t.TimeOutCount > 0 && b.E4())
			
			.CreateTimedTransition (StateID.Return,
				(FactoryRobotBehaviour b, CrudeElapsedTimer t) => t.TimeOutCount > 0 && b.E5())
		;
		
		// return
        fsm.CreateState<ReturnState>(StateID.Return)
			.CreateTransition(StateID.Fall, x => x.E8())
			.CreateTransition(StateID.Attack, x => x.E7())
			.CreateTransition(StateID.Patral, x => x.E4())
		;
		
		// Only server or standalone instances hook transitions, because clients receive state from
		// the server.
		if (!NetworkManager.Instance.IsClient)
		{
			fsm.OnTransition = OnStateInfo;
		}
	}
	
	private void OnStateInfo(StateID stateId)
	{
		if (NetworkManager.Instance.IsServer)
		{
			this.ServerSendStateInfo((int) stateId);
		}
		
		this.ClientOnReceiveStateInfo((int) stateId);
	}
	
	private Vector2 CalculateVelocityWander()
	{
		// Yields a turn of up to ±8° scaled by RandomBinomial, converted to radians for Rotate.
		float angle = HeadingAngleDelta * MathfEx.RandomBinomial() * Mathf.Deg2Rad;
		
		Vector2 vel = this.Heading.Rotate(angle) * PatrolSpeed;
		
		Vector2 newPos = this.Pos + vel * Time.deltaTime;
		
		// If this step would leave the patrol circle, the robot heads straight home instead. With
		// Home at the origin, radius 10, the robot at (9.95,0) heading (1,0) and dt 0.02, newPos
		// is (10.07,0), so vel becomes (-6,0).
		if (newPos.SqrDistance(this.Home) > PatrolRadius.Square())
		{
			vel = (this.Home - this.Pos).normalized * PatrolSpeed;
		}
		
		return vel;
	}
	
	private Vector2 CalculateVelocityPursue()
	{
		Vector2 vel = this.PursueTargetCar.Pos - this.Pos;
		
		// The robot stops once it is within 0.5 of the target, which is 0.25 when squared.
		bool arrive = vel.sqrMagnitude < StopDistance.Square();
		
		return arrive ? Vector2.zero : vel.normalized * ReturnSpeed;
	}
	
	private void InitHomePos()
	{
		this.cachedHomePos = this.Pos;
		this.hasCachedHomePos = true;
	}
}
