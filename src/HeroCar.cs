/*
 * Drives the locally controlled hero car. CreateVehicle builds a Vehicle on the player collision
 * layer and lowers m_iPerformaceLevel on older devices. Init then creates ground, water and shift
 * effects on the rear wheels and body, leaving each one paused. Each frame, UpdatePhysics turns
 * player input into a Steering call before the base physics step, and UpdateCar runs the base
 * update, effects, actor animation, ground effects, engine sound and condition checks.
 * m_iPerformaceLevel decides which optional effects are created and which are resumed later.
 * processMsg reacts to logic-state messages by entering or leaving the stun mode.
 */
using UnityEngine;

[MessageClass(typeof(HeroCar))]
class HeroCar : Car
{	
	/// <summary>
	/// Cached from InputManager.Instance when the object is built. UpdatePhysics reads input
	/// through this field, while the stop path writes InputManager.Instance directly.
	/// </summary>
	private InputManager inputMg = InputManager.Instance;
	/// <summary>
	/// Holds the last value passed to LockMovement, which also forwards it to the vehicle.
	/// </summary>
	private bool m_bLockMovement = false;
	
	/// <summary>
	/// CreateVehicle sets this to 0 on devices older than the iPad2 generation. At 0 the water
	/// bubble and water flower effects are never created, and the blue-dot and gold-dot shift
	/// effects are never resumed.
	/// </summary>
	public int m_iPerformaceLevel = 1;				//光特效等级。0差 1中 2高 3超高
	
	/// <summary>
	/// Looked up under "effect/leaf_2" in Init.
	/// </summary>
	private Transform m_effect_leaf_2;
	private GameObject m_gameObjectFxLeafFortest;
	
	/// <summary>
	/// Leaf effect that DrawGroundEffect resumes while driving on grass faster than 1.
	/// </summary>
	private Effect m_eft = null;
	private Effect m_eftWaterbubbleL;
	private Effect m_eftWaterbubbleR;
	private Effect m_eftWaterflower = null;
	/// <summary>
	/// Host object of the water flower effect, moved each frame to the current water point while in
	/// water.
	/// </summary>
	private GameObject m_goWaterflower;
	private Effect m_eftSandL = null;
	private Effect m_eftSandR = null;		
	private GameObject m_objFallInWater;
	private Effect m_eftFallInWater;
	
	/// <summary>
	/// Eight shift effects, one per level per rear wheel. DrawGroundEffect pauses all of them every
	/// frame, then PlayShiftEffect resumes only the set for the current shift level.
	/// </summary>
	private Effect m_eftShift1_BlueDotL;
	private Effect m_eftShift1_BlueDotR;
	private Effect m_eftShift2_BlueFireL;
	private Effect m_eftShift2_BlueFireR;
	private Effect m_eftShift3_GoldDotL;
	private Effect m_eftShift3_GoldDotR;
	private Effect m_eftShift4_GoldFireL;
	private Effect m_eftShift4_GoldFireR;
	
	/// <summary>
	/// Set to true at the end of Init. UpdateCar returns immediately until then.
	/// </summary>
	private bool bInit = false;
	
	#region 
	public HeroCar():base()
	{
		// Registers processMsg as this car's handler for messages addressed to the HeroCar type.
		this.MessageFun<Car>(typeof(HeroCar) , processMsg);
	}

	//////////////////////////////////////////////////////
	protected override void CreateVehicle( Transform lfp , Transform rfp , Transform lbp , Transform rbp)
	{
       // The vehicle data is chosen by m_eCarModeType, which must be set before this call.
       VehicleData kart_data = CarManager.Instance.GetVehicleData(m_eCarModeType);
		vehicle = new Vehicle( kart_data , this.gameObject.transform ,
								 lfp ,
								 rfp ,
								  lbp , rbp , EnmCollisionLayer.CL_PLAYER ,this);               
		           
        (vehicle as Vehicle).StopWheelDistanceVisual();
        // Particles use the jet effect types. processMsg turns the jet on while stunned.
        carParticles = new CarParticles(this, eEffectType.JET, eEffectType.JET_BOOST, eEffectType.JETBACK);
   
        vehicle.m_kUserData     =   this;
        
        // Compares generation enum values as integers, so this relies on the enum being ordered by
        // device age.
        if ( (int)iPhoneSettings.generation < (int)iPhoneGeneration.iPad2Gen)
            m_iPerformaceLevel = 0;
	}

	public override bool Init( int id  , GameObject  carEffectRoot)
	{
		m_CarType = CarType.HeroCar;
		isHero = true;
		base.Init( id , carEffectRoot);

		vehicle.bHeroVehicle = true;
		
		GameObject go_effectHost = EffectManager.Instance.CreateEffect( eEffectType.LEAF );
		m_eft = go_effectHost.GetComponent<Effect>();
		// The leaf effect hangs at zero offset under the "effect" child and stays paused until
		// grass driving resumes it.
		m_eft.AttachTo(gameObject.transform.FindChild("effect"), new Vector3(0, 0, 0), new Vector3(0, 0, 0));
		m_eft.Pause();
		
		m_effect_leaf_2 = transform.FindChild("effect/leaf_2");
		
		m_gameObjectFxLeafFortest = GameObject.Find("EffectProp/LeafEffect") as GameObject;
		
		Vector3 vPosZero = Vector3.zero;
		Vector3 vRotZero = Vector3.zero;
		
		// Each rear wheel's parent hosts the sand effect and, at performance above 0, a bubble
		// effect. Its "shift" child hosts the four shift-level effects.
		if (null != rearWheels[0])
        {
			if (m_iPerformaceLevel > 0)
			{
	            EffectManager.Instance.CreateEffect( eEffectType.WATER_BUBBLE, ref m_eftWaterbubbleL);
	            // The wheel effects are rotated 90 degrees about x relative to the wheel parent.
	            m_eftWaterbubbleL.AttachTo(rearWheels[0].parent, new Vector3(0, 0, 0), new Vector3(90, 0, 0));
	            m_eftWaterbubbleL.Pause();
			}
            
            EffectManager.Instance.CreateEffect( eEffectType.DRIF, ref m_eftSandL);
            m_eftSandL.AttachTo(rearWheels[0].parent, new Vector3(0, 0, 0), new Vector3(90, 0, 0));
            m_eftSandL.Pause();
			
			// All four left shift effects share this "shift" child at zero offset and rotation.
			Transform shiftL = rearWheels[0].parent.FindChild("shift");
			
			EffectManager.Instance.CreateEffect( eEffectType.SHIFT_BLUEDOT, ref m_eftShift1_BlueDotL);
            m_eftShift1_BlueDotL.AttachTo(shiftL, vPosZero, vRotZero);
			m_eftShift1_BlueDotL.Pause();
			EffectManager.Instance.CreateEffect( eEffectType.SHIFT_BLUEFIRE, ref m_eftShift2_BlueFireL);
            m_eftShift2_BlueFireL.AttachTo(shiftL, vPosZero, vRotZero);
			m_eftShift2_BlueFireL.Pause();
			EffectManager.Instance.CreateEffect( eEffectType.SHIFT_GOLDDOT, ref m_eftShift3_GoldDotL);
            m_eftShift3_GoldDotL.AttachTo(shiftL, vPosZero, vRotZero);
			m_eftShift3_GoldDotL.Pause();
			EffectManager.Instance.CreateEffect( eEffectType.SHIFT_GOLDFIRE, ref m_eftShift4_GoldFireL);
            m_eftShift4_GoldFireL.AttachTo(shiftL, vPosZero, vRotZero);
			m_eftShift4_GoldFireL.Pause();
        }
        if (null != rearWheels[1])
			{
			if (m_iPerformaceLevel > 0)
			{
	            EffectManager.Instance.CreateEffect( eEffectType.WATER_BUBBLE, ref m_eftWaterbubbleR);
	            m_eftWaterbubbleR.AttachTo(rearWheels[1].parent, new Vector3(0, 0, 0), new Vector3(90, 0, 0));
	            m_eftWaterbubbleR.Pause();
			}
			
            EffectManager.Instance.CreateEffect( eEffectType.DRIF, ref m_eftSandR);
            m_eftSandR.AttachTo(rearWheels[1].parent, new Vector3(0, 0, 0), new Vector3(90, 0, 0));
            m_eftSandR.Pause();
			
			// Mirrors the left wheel: the four right shift effects attach to this wheel parent's
			// "shift" child.
			Transform shiftR = rearWheels[1].parent.FindChild("shift");
			
			EffectManager.Instance.CreateEffect( eEffectType.SHIFT_BLUEDOT, ref m_eftShift1_BlueDotR);
            m_eftShift1_BlueDotR.AttachTo(shiftR, vPosZero, vRotZero);
			m_eftShift1_BlueDotR.Pause();
			EffectManager.Instance.CreateEffect( eEffectType.SHIFT_BLUEFIRE, ref m_eftShift2_BlueFireR);
            m_eftShift2_BlueFireR.AttachTo(shiftR, vPosZero, vRotZero);
			m_eftShift2_BlueFireR.Pause();
			EffectManager.Instance.CreateEffect( eEffectType.SHIFT_GOLDDOT, ref m_eftShift3_GoldDotR);
            m_eftShift3_GoldDotR.AttachTo(shiftR, vPosZero, vRotZero);
			m_eftShift3_GoldDotR.Pause();
			EffectManager.Instance.CreateEffect( eEffectType.SHIFT_GOLDFIRE, ref m_eftShift4_GoldFireR);
            m_eftShift4_GoldFireR.AttachTo(shiftR, vPosZero, vRotZero);
			m_eftShift4_GoldFireR.Pause();
        }
        // The water flower is created only at performance above 0, 0.2 above the car's origin.
        if (m_iPerformaceLevel > 0)
        {
	        m_goWaterflower = EffectManager.Instance.CreateEffect( eEffectType.WATER_FLOWER ,  ref m_eftWaterflower);
	        m_eftWaterflower.AttachTo(gameObject.transform, new Vector3(0, 0.2f, 0), new Vector3(0, 0, 0));
	        m_eftWaterflower.Pause();
		}
		
		// The fall-in-water effect is created at every performance level, attached 0.2 above the
		// car and paused.
		m_objFallInWater = EffectManager.Instance.CreateEffect( eEffectType.FALL_IN_WATER ,  ref m_eftFallInWater);
        m_eftFallInWater.AttachTo(gameObject.transform, new Vector3(0, 0.2f, 0), new Vector3(0, 0, 0));
        m_eftFallInWater.Pause();

		carRenderHelper.Init( transform.gameObject);
		bool show_shadow = true;
 		// Shadows are always allowed for the hero car.
 		carRenderHelper.SetCanShowShadow( show_shadow );
 		
    	// The hero enables both the reverse-drive and no-movement checks, whereas NPCCar turns
    	// reverse-drive checking off.
    	checkReverseDrive = true;
		checkNoMovement = true;
		bInit = true;
		
        return bInit;
    }

    public override void Uninit()
	{
		base.Uninit();
	}

    [MessageFun(typeof(HeroCar))]
    public void processMsg(int msg, ref ABMessageData data)
    {
        switch (msg)
        {
            case (int)NPCEntry_MSG.MSG_ENTRY_LOGIC_STATE:
				if (((COM_DATA)data).iValue == (int)RUNNING_MDOE.RM_STUN)
				{
                    m_RunMode = (RUNNING_MDOE)((COM_DATA)data).iValue;
                    carParticles.EnableJet(true);
                    carActor.PlayAni("stun01");
				}
				else 
				{
                    // This is read before m_RunMode is overwritten, so the jet is switched off
                    // only on a transition out of stun, not on every non-stun message.
                    if (m_RunMode == RUNNING_MDOE.RM_STUN)
                        carParticles.EnableJet(false);

					m_RunMode = (RUNNING_MDOE)((COM_DATA)data).iValue;
				}
                break;
            default:
                break;
        }
    }
    #endregion

    #region 车辆通用运动骨架
    //外部控制贴地姿态的接口
    public override void UpdateCar()
	{
		// Guards against per-frame work before Init has created the effects.
		if (!bInit)
			return;			

		base.UpdateCar();
		
		UpdateEffect();							//车辆贴地特效控制.
		UpdateCarActor();						//车辆贴地美术动作控制.
		DrawGroundEffect();						//车辆贴地运动产生特效(水花 沙尘 车轮滑动 轮胎火花)
    	UpdateSound();							//声音.
    	CheckBadCondition();					//状态检查.
	}

	//物理模拟，产生车辆运动

	public override void UpdatePhysics()
	{
		// While the car may not drive, no pedals and zero steering still pass through the base
		// physics step.
		if (!CanDrive())
		{
			//由零速度初始化实现停车
	  		InputManager.Instance.CurrentSteering = 0.0f;	
	  		// Resetting the shared steering value keeps a stale turn from being applied when
	  		// driving becomes possible again.
	  		Steering(false , false , 0);
			base.UpdatePhysics();
			return;
		}
		
		bool accelerate = false;
		bool brake = false;
		
		// Accelerate counts only while the handbrake is not held, so the handbrake wins when both
		// are pressed.
		if (inputMg.IsAccelerate()&& !inputMg.CheckHandbrake())
		{
			accelerate = true;  
		}
		else
		{
			accelerate = false;
		}
    
		brake =  inputMg.CheckHandbrake();
	    
 	    // Boost mode cancels braking. With the handbrake held during boost, both accelerate and
 	    // brake end up false.
 	    if (vehicle.GetBoostMode())
	    {
	       brake = false;
	    }
		

		if (vehicle != null)
		{
			// When CheckCanDriveNow fails, steering still follows input but both pedals are
			// dropped.
			if (!CheckCanDriveNow())
			{
				accelerate = false;
		        brake = false;
			}
			
			Steering(accelerate , brake , inputMg.CurrentSteering);

			//基类中实现运动摩擦力计算和位置更新
			base.UpdatePhysics();
			
		}

		return;
	}
	#endregion

    #region 特效与声音控制相关逻辑
    
    //根据前进速度大小，来模拟引擎声音大小.
    void UpdateSound()
    {
       // Speed is compared with half of MaxVelocity. With MaxVelocity 40: below 20 the high sound
       // stops, and the low sound plays at 0.4 while accelerating or stops when no accelerate or
       // turn input is held. Above 20 the low sound is swapped for the high one. At exactly 20
       // nothing changes.
       float velocity = GetVecGlobal().magnitude;
       // Sounds are keyed by the local user's car id.
       ushort ownerCarId = LocalUserInfo.Instance.UserInfo.CarId;
       if(CanDrive())
       {
            if (velocity < MaxVelocity/2)
            {
                StopHighEngineSound(ownerCarId);
				
                if(!inputMg.IsAccelerate()
                     && !inputMg.IsTurnLeft()
                     && !inputMg.IsTurnRight())
                {
                    StopLowEngineSound(ownerCarId);
                }
                else if (inputMg.IsAccelerate())
                {
                    PlayLowEngineSound(ownerCarId , 0.4f);
                }
            }
            else if (velocity > MaxVelocity/2)
            {
                StopLowEngineSound(ownerCarId);
                PlayHighEngineSound(ownerCarId , 0.4f);
            }
        }
    }
    
    //与车辆物理运动无关的特效控制.
    void UpdateEffect()
    {
        UpdateFXSpeedy();
    }
    
    /// <summary>
    /// Stores the flag and passes it to the vehicle.
    /// </summary>
    public void LockMovement(bool bLock)
    {
        m_bLockMovement = bLock;
        vehicle.LockMovement(m_bLockMovement);
    }
    
    /// <summary>
    /// Pauses all eight shift effects so that PlayShiftEffect starts from nothing each frame.
    /// </summary>
    void DisableAllShiftEffect()
    {
        m_eftShift1_BlueDotL.Pause();
		m_eftShift1_BlueDotR.Pause();
		m_eftShift2_BlueFireL.Pause();
		m_eftShift2_BlueFireR.Pause();
		m_eftShift3_GoldDotL.Pause();
		m_eftShift3_GoldDotR.Pause();
		m_eftShift4_GoldFireL.Pause();
		m_eftShift4_GoldFireR.Pause();
    }
    
    /// <summary>
    /// Level 1 shows blue dots (performance above 0 only), 2 blue fire, 3 blue fire plus gold dots
    /// (dots only at performance above 0), and 4 gold fire alone. Level 0 and any other value leave
    /// everything paused.
    /// </summary>
    void PlayShiftEffect(int lvl)
    {
		if (lvl == 0) // 初始化状态
        {
		}
		else if (lvl == 1)	// 蓝色小
		{
			if (m_iPerformaceLevel > 0)
			{
				m_eftShift1_BlueDotL.Resume();
				m_eftShift1_BlueDotR.Resume();
			}
		}
		else if (lvl == 2)	// 蓝色大
        {
			m_eftShift2_BlueFireL.Resume();
			m_eftShift2_BlueFireR.Resume();
		}
		else if (lvl == 3)	// 金色小
        {
			m_eftShift2_BlueFireL.Resume();
			m_eftShift2_BlueFireR.Resume();
			if (m_iPerformaceLevel > 0)
			{
				m_eftShift3_GoldDotL.Resume();
				m_eftShift3_GoldDotR.Resume();
			}
        }
		else if (lvl == 4)	// 金色大
        {
			m_eftShift4_GoldFireL.Resume();
			m_eftShift4_GoldFireR.Resume();
        }
    }

    //执行车辆贴地运动特效处理
    //including shift and drifting -> fx_trail and fx_drift
	void DrawGroundEffect()
	{  
  		// Shift visuals run only when vehicle is a Vehicle. FXDrift and FXTrail are fetched with
  		// GetComponent when still null and then cached.
  		if (vehicle is Vehicle )
  		{		         
  	       Vehicle v_vehicle = (vehicle as Vehicle);
	       int nLvl = v_vehicle.m_kShift.GetShiftLevel();
	       DisableAllShiftEffect();
	       PlayShiftEffect(nLvl);
  		   	          
        if(( v_vehicle ).m_kShift.IsShiftMode())
        {
            if (null== m_FXDrift)
            {
                m_FXDrift = gameObject.GetComponent<FXDrift>();
            }
			// Drift is turned on only at performance above 0, but the else branch turns it off at
			// every level.
			if (m_FXDrift != null)
				if ( m_iPerformaceLevel > 0)
				{
				m_FXDrift.EnableDirft(true);
				}
			
			if (null == m_FXTrail)
            {
                m_FXTrail = gameObject.GetComponent<FXTrail>();
            }
			if(m_FXTrail != null)
			{
				
				m_FXTrail.EnableTrail(true);
				
			}
			
		}
		else
		{
			if (null== m_FXDrift)
            {
                m_FXDrift = gameObject.GetComponent<FXDrift>();
            }
			if( m_FXDrift != null)
			{
				m_FXDrift.EnableDirft(false);
			}
			
			if (null == m_FXTrail)
            {
                m_FXTrail = gameObject.GetComponent<FXTrail>();
            }
			if (m_FXTrail != null)
			{
				m_FXTrail.EnableTrail(false);
			}
		}
		}
        
 // Leaves show on grass only above speed 1, and are paused otherwise.
 if (GroundedType == ENMTERRAIN_TYPE.ETT_GRASS && GetCarSpeed() > 1.0f)
	    {
		m_eft.active = true;
	    	m_eft.Resume();
	    }
		else
		{
	    	m_eft.Pause();
	    }	
 	   
// The sand effects are touched only when both wheel effects exist.
if ( m_eftSandL != null && m_eftSandR != null )
	    if (((GroundedType == ENMTERRAIN_TYPE.ETT_SAND) && GetCarSpeed() > 1.0f))
	    {
		m_eftSandL.active = true;
	    	m_eftSandL.Resume();
		m_eftSandR.active = true;
	    m_eftSandR.Resume();
	    }
		else
		{
	    	m_eftSandL.Pause();
	    	m_eftSandR.Pause();
	    }	

    	if (m_iPerformaceLevel > 0)
    		if ((GroundedType == ENMTERRAIN_TYPE.ETT_WATER && GetCarSpeed() > 1.0f) || GroundedType == ENMTERRAIN_TYPE.ETT_DEEPWATER)
	    {
			// The splash host is placed at the water surface point with the car's rotation each
			// frame before resuming.
			Vector3 pos_water_surface = GetCurrentWaterPoint();
			m_goWaterflower.transform.position = pos_water_surface;
			m_goWaterflower.transform.rotation = GetRotation();
			
			m_eftWaterflower.Resume();
			
			if ( m_eftWaterbubbleL != null )
			{
				m_eftWaterbubbleL.active = true;
		   		m_eftWaterbubbleL.Resume();
			}
			if ( m_eftWaterbubbleR != null )
			{
				m_eftWaterbubbleR.active = true;
		   		m_eftWaterbubbleR.Resume();
			}
	    }
		else
		{
			if ( m_eftWaterbubbleL != null )
	    		m_eftWaterbubbleL.Pause();
			if ( m_eftWaterbubbleR != null )
				m_eftWaterbubbleR.Pause();
	    	
	    	m_eftWaterflower.Pause();
	    }	
	}
    #endregion
}
