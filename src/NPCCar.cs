/*
 * Drives a computer-controlled car. InitSteeringBehavior wires a racing line, this car and the
 * world obstacles into an AdvancedSteeringBehavior and builds its state machine. UpdateAISteering
 * advances that behavior and stores the resulting SteeringArgument, which UpdatePhysics turns into
 * an AISteeringNew call before the base physics step. UpdateCar runs actor animation, then the
 * stuck and fall recovery and automatic prop use, each switched on by SystemConfig flags, and
 * condition checks. A static counter staggers when each NPC does a full steering state update.
 */
using Misc;
using RaceTrack;
using RaceTrack.SteeringBehavior;
using UnityEngine;

[MessageClass(typeof(NPCCar))]
public class NPCCar : Car , RaceTrack.INpcCar
{
    #region 数据成员

    /// <summary>
    /// Set to null by Uninit. UpdateAISteering then returns early.
    /// </summary>
    protected AdvancedSteeringBehavior steeringBehavior = new AdvancedSteeringBehavior();

    /// <summary>
    /// The latest output of CalculateSteering, read by UpdatePhysics and IsSmallMovement and
    /// exposed through Steer.
    /// </summary>
    private SteeringArgument steering = SteeringArgument.Default;
    /// <summary>
    /// A reused buffer filled by RaceSceneData.GetPlayerData when no prop is equipped.
    /// </summary>
    private PlayerData playerData = new PlayerData();

    /// <summary>
    /// Throwing timers built with 2 and 3 seconds. UpdatePropControl passes them random intervals
    /// on each check.
    /// </summary>
    CrudeElapsedTimer equipeThrowingTimer = new CrudeElapsedTimer(2.0f);
    CrudeElapsedTimer propThrowingTimer = new CrudeElapsedTimer(3.0f);
    /// <summary>
    /// Per-car phase counter, seeded from the static steerFlag in CreateVehicle.
    /// </summary>
    public int m_steerFlag = -1;
    private StuckDetector stuckDetector = new StuckDetector();

    /// <summary>
    /// A latch so fall recovery fires once per drop below y -20. It starts true, so nothing fires
    /// until the car has first been above -20.
    /// </summary>
    bool dontUseMissle = true;

    public NPCCar():base()
    {
        this.MessageFun<Car>(typeof(NPCCar),processMsg);
    }

    /// <summary>
    /// Advances by 2 for each NPC vehicle created and wraps to 0 at 10, giving seeds 0, 2, 4, 6, 8,
    /// 0 and so on. A car seeded 8 reaches its first full update after 2 steering calls, while one
    /// seeded 0 needs 10, which spreads full updates over different frames.
    /// </summary>
    public static int steerFlag = 0;
    #endregion 数据成员

    #region
    /// <summary>
    /// Passes through to the vehicle, so it is valid only after CreateVehicle.
    /// </summary>
    public float MaxTurnScale
    {
        get
        {
            return vehicle.MaxTurnScale;
        }
        set
        {
            vehicle.MaxTurnScale = value;
        }
    }

    public float MotorForceScale
    {
        get
        {
            return vehicle.MotorForceScale;
        }
        set
        {
            vehicle.MotorForceScale = value;
        }
    }

    public override bool Init(int id , GameObject carEffectRoot)
    {
        m_CarType = CarType.NPCCAR;
        bool ret = base.Init( id, carEffectRoot );

		// NPCs skip reverse-drive checking but keep the no-movement check.
		carRenderHelper.Init( transform.gameObject );
    	checkReverseDrive = false;
		checkNoMovement = true;
        return ret;
    }

    //////////////////////////////////////////////////////
    protected override void CreateVehicle(Transform lfp , Transform rfp , Transform lbp , Transform rbp)
    {
        VehicleData kart_data = CarManager.Instance.GetVehicleData(m_eCarModeType);
        
        vehicle = new Kart(kart_data , this.gameObject.transform ,
                                 lfp ,
                                 rfp ,
                                  lbp , rbp , EnmCollisionLayer.CL_PLAYER , this);      
        vehicle.m_kUserData     =   this;
        m_steerFlag = steerFlag;
        steerFlag += 2;
        if (steerFlag >= 10)
        {
            steerFlag = 0;
        }
    }

    public override void UpdateCar()
    {
        // Runs only actor animation, the optional checks and CheckBadCondition; base.UpdateCar is
        // not called here.
        UpdateCarActor();                       //车辆贴地美术动作控制.

        if(SystemConfig.Instance.StuckCheat)
        {
            UpdateStuckDetection();
        }

        if (SystemConfig.Instance.FallenCheat)
        {
            UpdateFallenDetection();
        }

        // Props are used automatically only while the car can drive and AutoUseProps is on.
        if (CanDrive() && SystemConfig.Instance.AutoUseProps)
            UpdatePropControl();
        CheckBadCondition();                    //状态检查.
    }

    /// <summary>
    /// Time adds up each call. Braking, reversing or no forward command resets the window and
    /// returns false. Once at least 1 second has passed, the Manhattan distance from lastPos is
    /// checked: under 2 units counts a strike, and 5 strikes in a row return true. For example,
    /// moving 1.5 units per second for five seconds returns true on the fifth check, while one
    /// second covering 3 units clears the count.
    /// </summary>
    protected override bool IsSmallMovement()
    {
        noMoveTime += Time.deltaTime;
        Vector3 curPos = GetPosition();

        bool bBraking = steering.Braking;
        bool bForth = steering.Direction == SteeringArgument.SteeringDirection.Forth;

        if (bBraking)
        {
            noMoveTime = 0;
            numNoMove = 0;
            lastPos = curPos;
            return false;
        }

        // Braking has already returned, so this catches a Back direction or no direction.
        if (!bBraking && !bForth)
        {
            noMoveTime = 0;
            numNoMove = 0;
            lastPos = curPos;
            return false;
        }

        if (noMoveTime >= 1.0)
        {
            // This is a Manhattan distance, so diagonal motion counts more than a straight-line
            // distance would.
            float dis = Mathf.Abs(curPos.x - lastPos.x) + Mathf.Abs(curPos.y - lastPos.y) + Mathf.Abs(curPos.z - lastPos.z); 
            lastPos = curPos;

            if (dis < 2.0f)
            {
                noMoveTime = 0;
                numNoMove++;

                if (numNoMove >= 5.0f)
                {
                    numNoMove = 0;
                    return true;
                }
            }
            else
            {
                noMoveTime = 0;
                numNoMove = 0;
            }
        }

        return false;
    }

    void DrawGroundEffect()
    {
        //drifting has been removed.现在不执行任何代码.      
    }

    [MessageFun(typeof(NPCCar))]
    public void processMsg(int msg , ref ABMessageData data)
    {
        switch (msg)
        {
            case (int)NPCEntry_MSG.MSG_RACE_CONTROL : 
                break;
        }
    }

    public AdvancedSteeringBehavior SteeringBehavior 
    {
      get { return steeringBehavior; }
      set { steeringBehavior = value; } 
    }

    public Misc.SteeringArgument Steer
    {
        get { return steering; }
    }
   
    /// <summary>
    /// 车辆的物理模拟有其自身的频率处理策略
    /// </summary>
    public override void UpdatePhysics()
    {
        // A car that cannot drive gets no pedals and zero steering, still passed through the base
        // physics step.
        if (!CanDrive())
        {
            //let kart init zero speed to achieve car stoped.	   		
            Steering( false , false , 0 );      
            base.UpdatePhysics();
            return;
        }
   
        if ( vehicle != null)
        {
            // Rate becomes the steering input, Direction becomes the forward and back flags, and
            // Braking passes through as is.
            float fInputSteering = steering.Rate;

            bool bBack = (steering.Direction == SteeringArgument.SteeringDirection.Back);
            bool bForth = (steering.Direction == SteeringArgument.SteeringDirection.Forth);
            bool brake = steering.Braking;

            AISteeringNew(bForth, brake, bBack, fInputSteering);

            base.UpdatePhysics();
        }
    }
    /// <summary>
    /// 修正路点路线
    /// </summary>
    public override void ResetPathFollowing()
    {
        steeringBehavior.UpdatePathFollowing();
    }
    /// <summary>
    /// 计算自动驾驶行为
    /// </summary>
    public override void UpdateAISteering()
    {
        if (steeringBehavior == null)
        {
            return;
        }

        if (!CanDrive())
        {
            return;
        }
                
        // Every tenth call gets a full state update, and the calls in between get a light one.
        m_steerFlag = m_steerFlag + 1;

        if (m_steerFlag >= 10)
        {
            steeringBehavior.UpdateState(true);
            m_steerFlag = 0;
        }
        else
        {
            steeringBehavior.UpdateState(false);
        }

        steering = steeringBehavior.CalculateSteering();
    }


    /// <summary>
    /// 初始化赛车线
    /// </summary>
    public override void InitSteeringBehavior(RacingLine racingLine)
    {
        // The racing line and vehicle must be attached before UpdatePathFollowing. Obstacles and
        // the state machine come after.
        steeringBehavior.AttachRacingLine(racingLine);
        steeringBehavior.AttachVehicle(this);
        steeringBehavior.UpdatePathFollowing();
        steeringBehavior.AttachObstacles(RaceWorld.Instance.Obstacles);

        steeringBehavior.MakeFSM();
    }

    public void OnDrawGizmos()
    {
        base.OnDrawGizmos();
        steeringBehavior.OnDrawGizmos();
    }

    protected void OnDrawGizmosSelected()
    {
        base.OnDrawGizmosSelected();
        steeringBehavior.OnDrawGizmosSelected();
    }

    public override void Uninit()
    {
        steeringBehavior = null;
        base.Uninit();
    }
    #endregion

    #region

    /// <summary>
    /// Returns a random wait between 2 and 5 seconds before throwing an equipped prop.
    /// </summary>
    static float RandomEquipeThrowingInterval()
    {
        return UnityEngine.Random.Range(2.0f , 5.0f);
    }

    static float RandomPropThrowingInterval()
    {
        // Returns a random wait between 2 and 6 seconds before using a selected prop.
        return UnityEngine.Random.Range(2.0f , 6.0f);
    }

    /// <summary>
    /// An equipped prop, looked up by name, is thrown once its timer allows: bananas with a 20%
    /// chance of the magnet flag, tortoises with 70%. With nothing equipped, the selected prop from
    /// scene data decides. Three-packs are used 80% of the time, a thunder cloud never, and an
    /// unknown type logs an error.
    /// </summary>
    void UpdatePropControl()
    {
        bool doThrowing = false;
        bool useMagentToBanana = false;

        ePropType equiped = PropManager.Instance.Equiped(name);

        if (equiped == ePropType.BANANA)
        {
            if (equipeThrowingTimer.DoAllAfter(RandomEquipeThrowingInterval()) > 0)
            {
                doThrowing = true;
                useMagentToBanana = MathfEx.RandomTrue(0.2f);
            }
        }
        else if (equiped == ePropType.TORTOISE_GREEN || equiped == ePropType.TORTOISE_RED)
        {
            if (equipeThrowingTimer.DoAllAfter(RandomEquipeThrowingInterval()) > 0)
            {
                doThrowing = true;
                useMagentToBanana = MathfEx.RandomTrue(0.7f);
            }
        }
        else if (equiped == ePropType.NONE)
        {
            // Player data is keyed by this car's ID converted to UInt64.
            RaceSceneData.GetPlayerData(System.Convert.ToUInt64(ID) , ref playerData);

            if (playerData.selProp != ePropType.NONE)
            {
                if (propThrowingTimer.DoAllAfter(RandomPropThrowingInterval()) > 0)
                {
                    doThrowing = true;

                    switch (playerData.selProp)
                    {
                        case ePropType.BANANA_THREE:
                        case ePropType.TORTOISE_RED_THREE:
                        case ePropType.TORTOISE_GREEN_THREE:
                            doThrowing = MathfEx.RandomTrue(0.8f);
                            break;
                        case ePropType.BANANA:
                        case ePropType.CHEAT_BOX:
                            doThrowing = true;
                            useMagentToBanana = MathfEx.RandomTrue(0.7f);
                            break;
                        case ePropType.TORTOISE_RED:
                        case ePropType.TORTOISE_GREEN:
                        case ePropType.TORTOISE_BLUE:
                        case ePropType.BOMB:
                            doThrowing = true;
                            useMagentToBanana = MathfEx.RandomTrue(0.7f);
                            break;
                        case ePropType.MUSHROOM_ONE:
                        case ePropType.MUSHROOM_TWO:
                        case ePropType.MUSHROOM_THREE:
                        case ePropType.MUSHROOM_GOLDERN:
                        case ePropType.MUSHROOM_BIG:
                            doThrowing = true;
                            break;
                        case ePropType.MISSILE:
                        case ePropType.LUCKY_STAR:
                        case ePropType.LIGHTNING:
                        case ePropType.CUTTLE_FISH:
                        case ePropType.QUAKE:
                            doThrowing = true;
                            break;
                        case ePropType.THUNDER_CLOUD:
                            doThrowing = false;
                            break;
                        default:
                            doThrowing = false;
                            Debug.LogError("UpdatePropControl: Invalid prop type.");
                            break;
                    }
                }
            }
        }

        if (doThrowing)
        {
            SkillManager.Instance.UseProp(this, useMagentToBanana);
        }
    }

    void PlayStuckEffect()
    {
        GameObject go_Effect = EffectManager.Instance.CreateEffect( eEffectType.GeGeLa_Effect );
        Effect effect = go_Effect.GetComponent<Effect>();
        effect.AttachTo(this.gameObject.transform, new Vector3(0,0.839f , 0) , Vector3.zero);
        effect.SetLifeTime(3.0f);
    }

    /// <summary>
    /// The detector resets while the car cannot drive, so waiting time is not counted as being
    /// stuck.
    /// </summary>
    void UpdateStuckDetection()
    {
        if (!CanDrive())
        {         
            stuckDetector.Reset();
            return;
        }

        //using position detection to determine stucking status
        bool bStuck = stuckDetector.DectectStuck(Pos, Time.deltaTime);

        if (bStuck)
        {
            HelpMe();
        }
    }

    void UpdateFallenDetection()
    {
        // Falling below y -20 calls HelpMe once, and the latch re-arms when the car is back above
        // -20.
        if (Position.y < -20.0f)
        {
            if (!dontUseMissle)
            {
                HelpMe();
                dontUseMissle = true;
            }
        }
        else
        {
            dontUseMissle = false;

        }
    }
    void HelpMe()
    {
        // Uses the current prop with the flag set to true.
        SkillManager.Instance.UseProp(this, true);
    }
    #endregion
}
