/*
 * Implements four car states as FState subclasses that each act on one player car: normal driving,
 * a spin, an upward knock-back and a leftward knock-back. Each Entered ignores a push while the
 * state is already UPDATING, sets a CarState bit and plays effects. Update handles input in the
 * normal state; in the others it counts down a timer, then posts a high-priority ToNormal event
 * and marks the state OVER. GroupState then stops updating it and calls Exited, which clears the
 * bit and sets STOP. The two bound states make the car kinematic and move it by hand, snapping it
 * to the ground each frame.
 */
using UnityEngine;


//正常状态， 最普通的状态。
public class NormalState : FState
{
	/// <summary>
	/// Its high-priority list keeps it from starting while any of those states runs;
	/// ToThunderCloud, its only low-priority entry, is stopped when this state starts.
	/// </summary>
	public NormalState(CarActor actor) : base( ChildMode.ExclusiveStates,null)
	{	
		m_PlayerCar = actor.GetPlayerCar();

		m_Type = EventType.ToNormal;

		m_HighPriority.Add( EventType.ToRotate);
        m_HighPriority.Add(EventType.ToUpBound);
        m_HighPriority.Add(EventType.ToBigBound);
        m_HighPriority.Add(EventType.ToRightBound);
        m_HighPriority.Add(EventType.ToLeftBound);
        m_HighPriority.Add(EventType.ToMissile);
        m_HighPriority.Add(EventType.ToDead);
		m_HighPriority.Add(EventType.ToBackFlip);

		m_LowPriority.Add( EventType.ToThunderCloud );
	}

	public override void Entered()
	{
		// A push while the state is already running does nothing unless the state allows repeats,
		// and m_CanRepeat stays false here; each state below uses the same guard.
		if( !m_CanRepeat && m_StateFlag == StateFlag.UPDATING )
		{
			return;
		}

		m_PlayerCar.CarState |= (uint)CarState.NORMAL;  //加入正常状态
		m_StateFlag = StateFlag.UPDATING;

		// Caps speed at the car's own MaxSpeed each time the state is entered.
		m_PlayerCar.LimitSpeed(m_PlayerCar.MaxSpeed );
	}

	public override void Update()
	{		
		// Only the hero car handles input and rider poses; other cars in this state do nothing per
		// frame.
		if( m_PlayerCar.isHero)
		{
			UpdateAction();
			updatePlayerState();
		}
	}

	void UpdateAction()
	{
		// Forward and backward use are checked separately, so both can fire in the same frame.
		if( InputManager.Instance.CheckUseProp() )
		{
            SkillManager.Instance.UseProp(m_PlayerCar , true );
        }

		if( InputManager.Instance.CheckBackwardUseProp() )
		{
			SkillManager.Instance.UseProp( m_PlayerCar ,false );
		}

		// The else-if chain handles only the first matching key per frame; for example, with the
		// keys for Check0 and CheckF1 both down, only MUSHROOM_ONE is rolled.
		if (InputManager.Instance.Check0())
		{
			SceneUIManager.Instance.RollPropUI(ePropType.MUSHROOM_ONE);
		}
		else if (InputManager.Instance.Check1())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.MUSHROOM_BIG);
		}
		else if( InputManager.Instance.Check2())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.MISSILE);
		}
		else if( InputManager.Instance.Check3())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.LUCKY_STAR);
		}
		else if( InputManager.Instance.Check4())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.LIGHTNING);
		}
		else if( InputManager.Instance.Check5())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.CUTTLE_FISH);
		}
		else if( InputManager.Instance.Check6())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.CHEAT_BOX);
		}
		else if( InputManager.Instance.Check7())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.BOMB);
		}
		else if( InputManager.Instance.Check8())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.BANANA_THREE);
		}
		else if( InputManager.Instance.Check9())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.BANANA);
		}
		else if( InputManager.Instance.CheckF1())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.QUAKE);
		}
		else if( InputManager.Instance.CheckF2())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.THUNDER_CLOUD);
		}
		else if( InputManager.Instance.CheckF3())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.TORTOISE_BLUE);
		}
		else if( InputManager.Instance.CheckF4())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.TORTOISE_GREEN);
		}
		else if( InputManager.Instance.CheckF5())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.TORTOISE_GREEN_THREE);
		}
		else if( InputManager.Instance.CheckF6())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.TORTOISE_RED);
		}
		else if( InputManager.Instance.CheckF7())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.TORTOISE_RED_THREE);
		}
		else if( InputManager.Instance.CheckF8())
		{
            SceneUIManager.Instance.RollPropUI(ePropType.MUSHROOM_THREE);
		}

		if( InputManager.Instance.CheckEquipProp())
		{
			// Equips three red tortoises whenever the equip input is detected.
			TSingleton<PropManager>.Instance.EquipTortoise(m_PlayerCar,3,ePropType.TORTOISE_RED);
		}
	}

	void updatePlayerState()
	{
		// In ONLYPLAY the rider pose is left as it is.
		if((m_PlayerCar.GetPlayerState() == PlayerState.STATE_ONLYPLAY))
			return;

		// Compares the whole flag word, so this branch matches only when ACCLERATE is the only bit
		// set.
		if(m_PlayerCar.CarState == (uint)CarState.ACCLERATE)
		{
			m_PlayerCar.SetPlayerState(PlayerState.STATE_ACC);
		}
		else if((InputManager.Instance.bTouchMode_Break ) && (m_PlayerCar.GetAheadSpeed() < 0.0f))
		{
			// Brake held while moving backwards (negative ahead speed) gives the turn-down pose.
			m_PlayerCar.SetPlayerState(PlayerState.STATE_TURN_DOWN);
		}
		else if(InputManager.Instance.CurrentSteering < -0.2f)
		{
			// Steering past ±0.2 leans the rider; for example, -0.5 gives a left lean, while 0.1
			// falls through to the reset.
			m_PlayerCar.SetPlayerState(PlayerState.STATE_LEFT_LEAN);
		}
		else if(InputManager.Instance.CurrentSteering > 0.2f)
		{
			m_PlayerCar.SetPlayerState(PlayerState.STATE_RIGHT_LEAN);
		}
		else
		{
			m_PlayerCar.ResetPlayerState();
		}
	}

	public override void Exited()
	{
		// Clears only the NORMAL bit, so bits owned by other running states are kept.
		m_PlayerCar.CarState &= ~(uint)CarState.NORMAL;		//去掉正常状态
		m_StateFlag = StateFlag.STOP;
	}
}


//旋转状态
public class RotateState : FState
{
	/// <summary>
	/// Entered overwrites this with 1.5, so the spin lasts about 1.5 seconds.
	/// </summary>
	private float m_RotateTime = 3.0f;

	public RotateState(CarActor actor) : base(ChildMode.ExclusiveStates,null)
	{	

		m_PlayerCar = actor.GetPlayerCar();
		m_Type = EventType.ToRotate;
		
		m_HighPriority.Add( EventType.ToUpBound );
		m_HighPriority.Add( EventType.ToBigBound );
		m_HighPriority.Add( EventType.ToLeftBound );
		m_HighPriority.Add( EventType.ToRightBound );
		m_HighPriority.Add( EventType.ToDead );
        m_HighPriority.Add(EventType.ToInvincible);
		m_HighPriority.Add( EventType.ToBackFlip );
		m_HighPriority.Add( EventType.ToBounce );
		m_HighPriority.Add(EventType.ToBounceOver);


		// ToNormal is low priority here, so a running NormalState is stopped when a spin starts.
		m_LowPriority.Add( EventType.ToNormal );
	}

	public override void Entered()
	{
		if( !m_CanRepeat && m_StateFlag == StateFlag.UPDATING )
		{
			return;
		}
        
		m_StateFlag = StateFlag.UPDATING;

		// Speed stays locked until Exited unlocks it.
		m_PlayerCar.LockSpeed(true);

	  	//add small state

        if (m_PlayerCar.CarScaleSmall)
        {
            // Small scale takes precedence over flat when both are set; the bound states pick
            // their animations in the same order.
            m_PlayerCar.Play("small_rot");
        }
        else if (m_PlayerCar.CarScaleFlat)
        {
            m_PlayerCar.Play("flat_rot");
        }
        else
        {
            m_PlayerCar.Play("rot");
        }

		m_PlayerCar.CarState |= (uint)CarState.ROTATE ;    //加入旋转状态
		
		m_RotateTime = 1.5f;

		m_PlayerCar.DropProp( false);
		m_PlayerCar.PlaySound( 51003 , 1);
		if( m_PlayerCar.GetRole( 0 ) != null )
			 m_PlayerCar.GetRole( 0 ).PlaySound( Role.SCREAM_LOW );
		
  		m_PlayerCar.BreakVehicle( 1.0f );

        SceneUIManager.Instance.RotateCar(m_PlayerCar);

		// Leaves shift mode through the shared FState helper, if the vehicle is in it.
		CheckAndBreakShift();
	}

	public override void Update()
	{
		m_RotateTime -= Time.deltaTime;

		// Posting ToNormal and setting OVER in the same frame means GroupState stops calling this
		// Update, so the event is posted once.
		if( m_RotateTime < 0.0f )
		{
			FEvent evt =new TransToNormalEvt(this);
			m_Machine.PostEvent( evt, FStateMachine.EventPriority.HighPriority );

			m_StateFlag = StateFlag.OVER;
		}
	}

	public override void Exited()
	{
		m_PlayerCar.LockSpeed( false );

		// Zeroes steering input so steering from the spin does not carry into normal driving.
		InputManager.Instance.CurrentSteering = 0.0f;
		m_PlayerCar.CarState &= ~(uint)CarState.ROTATE;  //去掉旋转状态
        m_StateFlag = StateFlag.STOP;
	}
}


//up bound
//state machine
public class UpBoundState : FState
{
	/// <summary>
	/// Reset to 1.2 on entry.
	/// </summary>
	private float m_BoundTime = 1.5f;

	private Transform m_CarColliderRoot;

	private Vector3 m_vLocalPos;

    /// <summary>
    /// Speed and facing are captured at entry and drive the slide; Update decays the speed each
    /// frame.
    /// </summary>
    private float m_CarSpeed;
    private Vector3 m_CarForward;
    private Vector3 m_CarTempPos;


    public UpBoundState(CarActor actor) : base(ChildMode.ExclusiveStates,null)
	{
		m_PlayerCar = actor.GetPlayerCar();
		m_Type = EventType.ToUpBound;
		//allow transition to
		m_LowPriority.Add( EventType.ToRotate );
		m_LowPriority.Add( EventType.ToNormal );
		m_HighPriority.Add( EventType.ToDead );
	}

	public override void Entered()
	{
		if( !m_CanRepeat && m_StateFlag == StateFlag.UPDATING )
		{
			return;
		}

		m_StateFlag = StateFlag.UPDATING;

        m_CarSpeed = m_PlayerCar.GetVelocity();
        m_CarForward = m_PlayerCar.transform.forward;

		m_PlayerCar.PlaySound( 40002 , 1 );
        
        m_PlayerCar.DropProp( false );
		m_PlayerCar.StopBoost();

        // Kinematic mode leaves positioning to Update, which moves the car by hand; Exited turns
        // it off.
        m_PlayerCar.EnableKinematic();

        //add small state
        if (m_PlayerCar.CarScaleSmall)
        {
            m_PlayerCar.Play("small_flip01");
        }
        else if (m_PlayerCar.CarScaleFlat)
        {
            m_PlayerCar.Play("flat_flip01");
        }
        else
        {
            m_PlayerCar.Play("flip01");
        }

		if( m_PlayerCar.GetRole( 0 ) != null )
			m_PlayerCar.GetRole( 0 ).PlaySound( Role.SCREAM_LOW );
		
		m_PlayerCar.PlayAniOnly("land");
		// Finds the child named collision and saves its local position so Exited can restore it.
		m_CarColliderRoot = m_PlayerCar.transform.FindChild("collision");
		m_vLocalPos = m_CarColliderRoot.localPosition;
		// Takes a point 10 units above the car, converts it into the collider root's local space
		// and assigns it as the root's local position, except during a mushroom bounce.
		Vector3 point = m_PlayerCar.GetPosition() + new Vector3(0, 10 , 0);
		point = m_CarColliderRoot.InverseTransformPoint(point);

		if(!m_PlayerCar.CarMushroomBounce)
		{
            m_CarColliderRoot.localPosition = point;
		}
		
		m_PlayerCar.CarState |= (uint)CarState.UPBOUND ;		//add upbound state
		m_BoundTime = 1.2f;

        SceneUIManager.Instance.RotateCar(m_PlayerCar);

		CheckAndBreakShift();
	}

	public override void Update()
	{
        Vector3 hitPoint, hitNormal;
        // The car slides only when no guardbar is within 4 units ahead along the saved forward or
        // 3 units to either side, and neither mushroom bounce nor bounce-over is active; otherwise
        // it stays put while the timer keeps running.
        if (!m_PlayerCar.CarMushroomBounce && !CollisionLayer.Instance.RayCastHitToGuardbar(m_PlayerCar.transform.position, m_CarForward, 4.0f, out hitPoint, out hitNormal) &&
                !CollisionLayer.Instance.RayCastHitToGuardbar(m_PlayerCar.transform.position, m_PlayerCar.transform.right, 3.0f, out hitPoint, out hitNormal) &&
            !CollisionLayer.Instance.RayCastHitToGuardbar(m_PlayerCar.transform.position, -m_PlayerCar.transform.right, 3.0f, out hitPoint, out hitNormal)
            && !m_PlayerCar.CarMushroomBounce && !m_PlayerCar.CarBounceOver)
        {
            // Ground below the invalid height at the current spot counts as falling off: dead mode
            // 0 is set, ToDead is posted, and the method returns before the timer is touched.
            if (HeightMapManager.Instance.Height(m_PlayerCar.transform.position.x, m_PlayerCar.transform.position.z) < HeightMap.m_InvalideHeight)
            {
                m_PlayerCar.m_CarDeadMode = 0;

                FEvent evt = new TransToCarDeadEvt(this);
                m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);

                m_StateFlag = StateFlag.OVER;

                return;
            }

            m_CarTempPos = (m_CarForward * m_CarSpeed * Time.deltaTime);
            // Caps the step at 2.5 units (6.25 is 2.5 squared); for example, speed 200 at dt 0.02
            // gives a step of 4, which is cut to 2.5.
            if (m_CarTempPos.sqrMagnitude > 6.25f)
            {
                m_CarTempPos = m_CarTempPos.normalized * 2.5f;
            }

            m_CarTempPos = m_PlayerCar.transform.position + m_CarTempPos;
            // Casts down from y 300 over 1000 units against the given layer mask to place the car
            // on the hit surface; with no hit, it uses the height map value plus 0.1.
            m_CarTempPos.y = 300.0f;

            RaycastHit hit;
            if (Physics.Raycast(m_CarTempPos, Vector3.down, out hit, 1000.0f, 256))
            {
                m_CarTempPos.y = hit.point.y;
            }
            else
            {
                m_CarTempPos.y = HeightMapManager.Instance.Height(m_CarTempPos.x, m_CarTempPos.z) + 0.1f;
            }

            m_PlayerCar.transform.position = m_CarTempPos;
        }

        m_BoundTime -= Time.deltaTime;
        // The decay is per frame, so the slide slows by frame count, not by time: after 10 frames
        // the speed is about 0.35 of its starting value.
        m_CarSpeed *= 0.9f;

        if ((m_BoundTime <= 0.0f) )
        {
            FEvent evt = new TransToNormalEvt(this);
            m_Machine.PostEvent(evt, FStateMachine.EventPriority.HighPriority);

            m_StateFlag = StateFlag.OVER;
        }
    }

	public override void Exited()
	{
		m_PlayerCar.StopAniOnly();
		// Puts the collider root back where Entered found it.
		m_CarColliderRoot.localPosition = m_vLocalPos;
		m_PlayerCar.DisableKinematic();
		m_PlayerCar.CarState &= ~(uint)CarState.UPBOUND;   //remove state
        m_StateFlag = StateFlag.STOP;
        
    }
}

////left bound
////state machine
public class LeftBoundState : FState
{
	private Vector3 m_LeftUpVec;

	private float m_BoundTime = 2.0f; 

	private Vector3 m_CarTempPos;

    public LeftBoundState(CarActor actor) : base(ChildMode.ExclusiveStates,null)
	{
        m_PlayerCar = actor.GetPlayerCar();
		m_Type = EventType.ToLeftBound;
		m_LowPriority.Add( EventType.ToRotate );
		m_LowPriority.Add( EventType.ToNormal );
		m_LowPriority.Add( EventType.ToScaleBigger );

		m_HighPriority.Add( EventType.ToDead );
	}

	public override void Entered()
	{
		if( !m_CanRepeat && m_StateFlag == StateFlag.UPDATING )
		{
			return;
		}

		m_StateFlag = StateFlag.UPDATING;

		// A fixed push of 10 units per second toward the car's left, tilted up by 0.2 of the car's
		// up vector before normalizing.
		m_LeftUpVec = (-m_PlayerCar.transform.right + 0.2f * m_PlayerCar.transform.up ).normalized * 10.0f;

		// Zeroes the global velocity so physics motion does not add to the scripted push.
		m_PlayerCar.SetVecGlobal(new Vector3(0, 0 , 0 ) );

		m_PlayerCar.DropProp( false);
		m_PlayerCar.EnableKinematic();    
        //add small state
        if (m_PlayerCar.CarScaleSmall)
        {
            m_PlayerCar.Play("small_left_flick");
        }
        else if (m_PlayerCar.CarScaleFlat)
        {
            m_PlayerCar.Play("flat_left_flick");
        }
        else
        {
            m_PlayerCar.Play("left_flick");
        }

		if( m_PlayerCar.GetRole( 0 ) != null )
			 m_PlayerCar.GetRole( 0 ).PlaySound( Role.SCREAM_LOW );
         
		m_PlayerCar.PlayAniOnly("land"); 
		// add LeftBoundState
		m_PlayerCar.CarState |= (uint)CarState.LEFTBUNLOCK ;	
		m_BoundTime = 2.0f;

        SceneUIManager.Instance.RotateCar(m_PlayerCar);

		CheckAndBreakShift();
	}

	public override void Update()
	{
        // The timer is decremented before the move, so the car stops moving in the last 0.2
        // seconds; the guardbar is probed 3 units along the push.
        m_BoundTime -= Time.deltaTime;
		Vector3 hitPoint, hitNormal;
		if( (m_BoundTime > 0.2f) && !CollisionLayer.Instance.RayCastHitToGuardbar(m_PlayerCar.transform.position, m_LeftUpVec , 3.0f, out hitPoint, out hitNormal))
		{
			// At 10 units per second, the 2.5 cap applies only when a frame lasts over 0.25
			// seconds.
			m_CarTempPos = (m_LeftUpVec * Time.deltaTime );

			if(m_CarTempPos.sqrMagnitude > 6.25f)
			{
				m_CarTempPos = m_CarTempPos.normalized * 2.5f;
			}

			m_CarTempPos += m_PlayerCar.transform.position;
			// The fall-off test uses the target position, so the car is sent to the dead state
			// before being moved over invalid ground.
			if( HeightMapManager.Instance.Height( m_CarTempPos.x , m_CarTempPos.z ) < HeightMap.m_InvalideHeight )
			{
				m_PlayerCar.m_CarDeadMode = 0;
				
				FEvent evt = new TransToCarDeadEvt( this);
				m_Machine.PostEvent( evt , FStateMachine.EventPriority.HighPriority );

				m_StateFlag = StateFlag.OVER;

				return ;
			}
			m_CarTempPos.y = 300.0f;

			RaycastHit hitInfo;

			if(Physics.Raycast( m_CarTempPos, Vector3.down, out hitInfo, 1000.0f, 256))
			{
				m_CarTempPos.y = hitInfo.point.y;
			}
			else
			{
				m_CarTempPos.y = HeightMapManager.Instance.Height(m_CarTempPos.x,m_CarTempPos.z) + 0.1f;
			}
			m_PlayerCar.SetPosition( m_CarTempPos );
		}

		// Ends after 2 seconds by posting ToNormal and marking the state OVER.
		if(m_BoundTime <= 0.0f)
		{
			FEvent evt = new TransToNormalEvt( this );

		    m_Machine.PostEvent( evt, FStateMachine.EventPriority.HighPriority );

			m_StateFlag = StateFlag.OVER;
		}
	}

	public override void Exited()
	{
		m_PlayerCar.DisableKinematic();
		m_PlayerCar.StopAniOnly();

		//remove LeftBoundState
		m_PlayerCar.CarState &= ~(uint)CarState.LEFTBUNLOCK;	
        m_StateFlag = StateFlag.STOP;
	}
}
