/*
 * Runs a vehicle's drift each frame. It decides when a drift starts, breaks or ends, lowers and
 * restores the sideways grip of the wheels, sways and rolls the car, and turns time spent drifting
 * into a small or big boost. UpdateShift is the per-frame driver: it calls BeginShift, BreakShift
 * or EndShift, then steps whichever grip ramp m_iStiffnessChangeFlag selects. The steering, torque
 * and speed hooks read the same shared state, chiefly m_bShiftMode, m_iCurStage, m_fShiftDir and
 * m_fInSpeed. Auto mode starts a drift from a held full steer and jumps straight to stage 3, while
 * manual mode holds a shift input and sways through stages 0 to 2 first.
 */
using UnityEngine;

public class VehicleShift
{
    public bool m_bEnableShift = true;
    public bool m_bAutoShift = true;

    /// <summary>
    /// Reset and played when a drift begins; GetShiftLevel also plays its fire sounds.
    /// </summary>
    VehicleShiftSound m_kSound = new VehicleShiftSound();

    /// <summary>
    /// Set to 1 or -1 by BeginShift and cleared to 0 only by BreakShift; picks the side used by the
    /// break checks, the head swing and the steering formulas.
    /// </summary>
    public float m_fShiftDir = 0f; //1左-1右
    /// <summary>
    /// Target drift speed: BeginShift seeds it with the current speed, ShiftSpeedAdjust1 steps it
    /// and writes it back as velocity, and ModifyTorque overwrites it with the measured speed
    /// before comparing it to a target.
    /// </summary>
    public float m_fInSpeed = 0f;
    public float m_fShiftTime = 0f;
    /// <summary>
    /// Seconds of boost left; EndShift sets it to a boost duration and the manual branch of
    /// UpdateShift counts it down and stops the boost at zero.
    /// </summary>
    public float m_fShiftBoost = 0f;

    public bool m_bShiftMode = false;
    /// <summary>
    /// Grip ramp direction: -1 lowers wheel side stiffness after BeginShift, 1 raises it after
    /// EndShift or BreakShift, and 0 is idle; UpdateShift clears it once wheels and model roll
    /// reach their targets.
    /// </summary>
    public int m_iStiffnessChangeFlag   = 0;

    public btVehicleBase m_car = null;
    public Vehicle m_vehicle = null;
    public Car m_carModel = null;


    //P1原地摇动效果状态
    public float m_fRotMaxAng       = 0f;
    /// <summary>
    /// Sum of the sway rotation applied to the centre-of-mass transform, checked against
    /// m_fRotMaxAng and the per-stage angles.
    /// </summary>
    public float m_fAccumRotate     = 0f;
    public float m_fRotMaxV         = 0f;
    public float m_fRotateV         = 0f;
    public float m_fRotateA         = 0f;
    public float m_fRotateDir       = 0f;
    /// <summary>
    /// Model roll in degrees, written to the root's local z each frame; it grows toward
    /// ±m_fModelRotMaxAng at m_fModelRotV per second and returns at three times that rate.
    /// </summary>
    public float m_fModelRotAng     = 0f;
    public float m_fModelRotMaxAng  = 25f;
    public float m_fModelRotV       = 20f;
    /// <summary>
    /// Cached side stiffness per wheel, the value both grip ramps step from.
    /// </summary>
    public float[] m_fWheelsStiffness = new float[4]{1.0f, 1.0f, 1.0f, 1.0f};
    /// <summary>
    /// Per-stage sway acceleration and stage-end angle for stages 0 to 2, loaded from the car model
    /// in BeginShift or set by SetPhyXData.
    /// </summary>
    float[] m_fRotAcc               = new float[3];
    float[] m_fRotAng               = new float[3];


    /// <summary>
    /// Speed goal during manual sway stages, used by ShiftSpeedAdjust1 and as the torque target in
    /// ModifyTorque.
    /// </summary>
    public float m_fP1BaseSpeed     = 26f/*坚持最低速度*/;
    public float m_fP1DownAcc       = 4f/*1秒减少km/h*/;
    public float m_fP1UpAcc         = 10f/*1秒加速km/h*/;


    //P2飘移
    public float m_fShiftBoostMaxSpeed0 = 0f;
    /// <summary>
    /// Max speed and duration of the small (0) and big (1) boosts that EndShift starts.
    /// </summary>
    public float m_fShiftBoostMaxSpeed1 = 0f;
    public float m_fShiftBoostTime0 = 0f;
    public float m_fShiftBoostTime1 = 0f;

    /// <summary>
    /// m_fCarMaxSpeed caps m_fInSpeed and is the manual stage 3 torque target; m_fCarMaxSpeedAuto
    /// is the auto torque target.
    /// </summary>
    public float m_fCarMaxSpeed = 30.0f;
    public float m_fCarMaxSpeedAuto = 30.0f;
    public float m_fShiftAutoMotorScale = 1f;
    public float m_fStiffnessFactor = 1f;

    /// <summary>
    /// Cleared by EndShift and BreakShift and set again only when the shift input is released while
    /// not drifting, so a new manual drift needs the button let go first.
    /// </summary>
    public bool m_bShiftCD = true;

    // Performance level
    float m_fTorqueScale = 1.0f;
    /// <summary>
    /// Gates the fire sounds in GetShiftLevel.
    /// </summary>
    int m_iPerformanceLevel = 1;

    /// <summary>
    /// Drift stage: 0 to 2 are manual sway stages, 3 is the drift proper; auto drifts start at 3.
    /// </summary>
    int m_iCurStage = 0;
    /// <summary>
    /// Width of the indicator and blank windows placed before each boost threshold in
    /// GetShiftLevel.
    /// </summary>
    private const float m_fEffectDotPeriod = 0.5f;
    private const float m_fEffectGapPeriod = 0.2f;
    public float m_fShiftBoostSmallTime = 0f;
    public float m_fShiftBoostBigTime = 0f;
    /// <summary>
    /// Boost charge, gained in stage 3 at 0.2 to 1.8 per second depending on steering and compared
    /// with the two thresholds by GetShiftLevel and EndShift.
    /// </summary>
    float m_fShiftEffectTime = 0f;

    /// <summary>
    /// Per-second ramp rates and limits; at factor 1 a rear wheel rises from 0.025 to 0.1 in about
    /// 0.42 s, and recovery from 0.1 to 1 at 2 per second takes 0.45 s.
    /// </summary>
    public const float StiffnessDownSpeed   = 0.18f;
    public const float StiffnessUpSpeed     = 2f;
    public const float StiffnessMax         = 1f;
    public const float StiffnessMin         = 0.1f;
    public const float StiffnessMinFront    = 0.1f;

    /// <summary>
    /// Minimum speed to start a drift, manual steering threshold to pick a side, and speed at which
    /// a drift breaks.
    /// </summary>
    public const float MinShiftSpeed = 15.0f;
    public const float MinShiftSteer = 0.25f;
    public const float ShiftBreakSpeed = 7.0f;

    //自动漂移专用参数
    public float m_fAutoShiftBeginTime = 0.5f; //方向盘转满多少时间开始飘
    public float m_fAutoShiftMinSteer = 0.95f; //方向盘转到多少开始飘
    public float m_fAutoShiftBreakSteer = 0.3f; //方向盘回到多少停止飘
    /// <summary>
    /// Seconds full steer has been held; reset when steering falls inside ±0.95 and when an auto
    /// drift begins.
    /// </summary>
    float m_fAutoShiftHoldTime;

    /// <summary>
    /// Stage 3 head swing angle, capped at m_fMaxSpeedRot (20) and grown at up to m_fSpeedRotSpeed
    /// (30) per second.
    /// </summary>
    float m_fCurSpeedRotAng = 0f;
    /// <summary>
    /// Fraction of m_fRotMaxAng the sway must pass before counter-steering can end it.
    /// </summary>
    public const float MinAngleStopP1 = 0.25f;
    /// <summary>
    /// Limits of the charge-rate multiplier used in stage 3.
    /// </summary>
    const float m_fMaxBoostAccum = 1.8f;
    const float m_fMaxSpeedRot = 20.0f;
    const float m_fSpeedRotSpeed = 30.0f;

    /// <summary>
    /// SetPhyXData sets each range to half of (max − min), so the largest mapped angle 2·Range+Min
    /// equals the max drift steer; the defaults 2.4 and 0.2 give 5.0.
    /// </summary>
    public float AdjustSteerRange = 2.4f;
    public float AdjustSteerMin = 0.2f;
    public float AutoAdjustSteerRange = 2.4f;
    public float AutoAdjustSteerMin = 0.2f;

    /// <summary>
    /// The animated model's "root" child, whose local z rotation shows the model roll.
    /// </summary>
    Transform m_carRootTrans;
    /// <summary>
    /// Seconds since grip recovery began, capped at 0.5 and used by ModifyMaxSteering to blend the
    /// steering limit back.
    /// </summary>
    float StiffnessRecover = 0f;
    float StiffnessChange = 0f;
    const float m_fMinBoostAccum = 0.2f;
    /// <summary>
    /// Last control type seen, so auto or manual mode is switched only when the type changes.
    /// </summary>
    CONTROL_TYPE curType;

    /// <summary>
    /// If the car is not a Vehicle, m_vehicle stays null and the sway and grip ramps are skipped.
    /// </summary>
    public VehicleShift(btVehicleBase car)
    {
        m_car = car;
        m_vehicle = car as Vehicle;
    }

    public bool IsShiftMode()
    {
        return m_bShiftMode;
    }

    public float GetTorqueScale()
    {
        return m_fTorqueScale;
    }

    // Returns the shift level from -1 to 4
    public int GetShiftLevel()
    {
        // Auto drifts report 0 and no drift reports -1. For a manual drift with SmallTime 2 and
        // BigTime 4, charge below 1.3 gives 0, 1.3–1.8 gives 1, 1.8–2 gives -1, 2–3.3 gives 2,
        // 3.3–3.8 gives 3, 3.8–4 gives -1, and 4 or more gives 4.
        if (m_bShiftMode)
        {
            //新飘逸的特效方案
            if (m_bAutoShift)
                return 0;
            else
            {
                if (m_fShiftEffectTime <= 0.01f)
                    return 0;
                if (m_fShiftEffectTime < m_fShiftBoostSmallTime - m_fEffectDotPeriod - m_fEffectGapPeriod)
                    return 0;
                else if (m_fShiftEffectTime < m_fShiftBoostSmallTime - m_fEffectGapPeriod)
                    return 1;
                else if (m_fShiftEffectTime < m_fShiftBoostSmallTime)
                    return -1; //ERROR不要显示
                else if (m_fShiftEffectTime < m_fShiftBoostBigTime - m_fEffectDotPeriod - m_fEffectGapPeriod)
                {
                    // Levels 2 and 4 play their fire sound on every call that reaches them while
                    // m_iPerformanceLevel is positive.
                    if (m_iPerformanceLevel > 0)
                        m_kSound.PlayShiftSmallFire();
                    return 2;
                }
                else if (m_fShiftEffectTime < m_fShiftBoostBigTime - m_fEffectGapPeriod)
                    return 3;
                else if (m_fShiftEffectTime < m_fShiftBoostBigTime)
                    return -1; //ERROR不要显示
                else
                {
                    if (m_iPerformanceLevel > 0)
                        m_kSound.PlayShiftBigFire();
                    return 4;
                }
            }
        }
        return -1;
    }

    public void ChangeAutoShift(bool bAuto)
    {
        // Changing mode during a drift calls BreakShift, so that drift ends with no boost and grip
        // starts recovering.
        if (m_bAutoShift != bAuto)
        {
            m_bAutoShift = bAuto;
            if (m_bShiftMode)
                BreakShift();
        }
    }

    public void BeginShift(int dir)
    {
        // Only the sign of dir matters; a zero dir leaves direction and grip flag unchanged but
        // still enters shift mode.
        if (dir > 0)
        {
            m_iStiffnessChangeFlag = -1;
            m_fShiftDir = 1.0f;
            m_fRotateDir = 1f;
        }
        else if (dir < 0)
        {
            m_iStiffnessChangeFlag = -1;
            m_fShiftDir = -1.0f;
            m_fRotateDir = -1f;
        }
        m_bShiftMode = true;

        m_kSound.Reset();
        m_kSound.PlayShiftNormal();

        float speed = m_car.GetVelocity();
        m_fInSpeed = speed;
        m_fRotateV = 1f;

        //Load from carmodel
        m_iCurStage = 0;
        // Clears angular velocity before the sway starts turning the car.
        m_car.SetAngularVec(Vector3.zero);
        // Fallback sway limit when no car model is found; otherwise replaced by m_fRotAng[2]
        // below.
        m_fRotMaxAng = 100f;
        m_fShiftTime = 0;
        m_fShiftEffectTime = 0f;
        m_fCurSpeedRotAng = 0f;

        // Cached grip drops to 0.025 at once; manual sway stages then hold the wheels there.
        for (int i = 0; i < 4; i++)
            m_fWheelsStiffness[i] = 0.025f;

        // Linear search for the car model whose vehicle is this car; if none matches, m_carModel
        // keeps its previous value.
        for (int i = 0; i < TSingleton<CarManager>.Instance.GetCarCount(); i++)
        {
            if (m_car == TSingleton<CarManager>.Instance.GetCarByIndex(i).vehicle)
            {
                m_carModel = TSingleton<CarManager>.Instance.GetCarByIndex(i);
                break;
            }
        }

        // Copies the model's tuning into the working fields and resets the model's shift timers.
        if (m_carModel != null)
        {
            m_fRotateV = 1f;
            m_fRotAcc[0] = m_carModel._RotateAcc0;
            m_fRotAcc[1] = m_carModel._RotateAcc1;
            m_fRotAcc[2] = m_carModel._RotateAcc2;
            m_fRotAng[0] = m_carModel._RotateAng0;
            m_fRotAng[1] = m_carModel._RotateAng1;
            m_fRotAng[2] = m_carModel._RotateAng2;
            m_fRotMaxAng = m_fRotAng[2];
            m_fInSpeed   = speed;
            m_fP1BaseSpeed = m_carModel._P1Speed;
            m_fP1DownAcc = m_carModel._P1DownAcc;
            m_fP1UpAcc = m_carModel._P1UpAcc;
            m_carModel._XShiftTotalTime = 0f;
            m_carModel._XShiftRecoverTime = 0f;

            //存储car为一个预制体（方便与根节点摇摆）
            m_carRootTrans = m_carModel.m_AnimCar.transform.FindChild("root");
        }

        // Auto drifts skip the sway stages and charge straight away.
        if (m_bAutoShift)
        {
            m_iCurStage = 3;
            m_fAutoShiftHoldTime = 0f;
            StiffnessChange = 0f;
        }
    }

    public void EndShift()
    {
        //车轮滑动恢复为十
        m_iStiffnessChangeFlag = 1;
        // Restarts the 0.5 s steering-limit blend in ModifyMaxSteering.
        StiffnessRecover = 0f;

        //重置
        m_bShiftMode = false;
        m_bShiftCD = false;
        m_fRotMaxAng  = 0f;
        m_fAccumRotate = 0f;
        m_fRotMaxV = 0f;
        m_fRotateV = 0f;
        m_fRotateA = 0f;

        // The big boost is tested first and needs charge strictly above BigTime; ground friction
        // is disabled until UpdateShift ends the boost countdown.
        if (m_fShiftEffectTime > m_fShiftBoostBigTime)
        {
            //Start BigBoost
            m_fShiftBoost = m_fShiftBoostTime1;
            m_carModel.EnableGroundFriction(false);
            m_carModel.StartBoost(m_fShiftBoostTime1, m_fShiftBoostMaxSpeed1);
        }
        else if (m_fShiftEffectTime > m_fShiftBoostSmallTime)
        {
            //Start SmallBoost
            m_fShiftBoost = m_fShiftBoostTime0;
            m_carModel.EnableGroundFriction(false);
            m_carModel.StartBoost(m_fShiftBoostTime0, m_fShiftBoostMaxSpeed0);
        }
        m_fShiftTime = 0;
    }

    public void ShiftSpeedAdjust2()
    {
    }

    public void ShiftSpeedAdjust1()
    {
        //漂移的时候的速度调整
        if (m_bAutoShift)
        {
            // Auto: handbrake or no throttle lowers the target by m_fMaxSpeedRot (20) per second
            // to a floor of 1, while throttle raises it 5 per second up to m_fCarMaxSpeed.
            if (InputManager.Instance.CheckHandbrake())
            {
                m_fInSpeed = m_fInSpeed - Time.deltaTime * m_fMaxSpeedRot;
                if (m_fInSpeed < 1f)
                    m_fInSpeed = 1f;
            }
            else if (InputManager.Instance.IsAccelerate())
            {
                m_fInSpeed = m_fInSpeed + Time.deltaTime * 5f;
                if (m_fInSpeed > m_fCarMaxSpeed)
                    m_fInSpeed = m_fCarMaxSpeed;
            }
            else
            {
                m_fInSpeed = m_fInSpeed - Time.deltaTime * m_fMaxSpeedRot;
                if (m_fInSpeed < 1f)
                    m_fInSpeed = 1f;
            }
        }
        else
        {
            // Manual: throttle raises the target only in stage 3; in the sway stages it pulls the
            // target toward m_fP1BaseSpeed instead.
            if (InputManager.Instance.CheckHandbrake())
            {
                m_fInSpeed = m_fInSpeed - Time.deltaTime * m_fMaxSpeedRot;
                if (m_fInSpeed < 1f)
                    m_fInSpeed = 1f;
            }
            else if (InputManager.Instance.IsAccelerate() && m_iCurStage == 3)
            {
                m_fInSpeed = m_fInSpeed + Time.deltaTime * 5f;
                if (m_fInSpeed > m_fCarMaxSpeed)
                    m_fInSpeed = m_fCarMaxSpeed;
            }
            else if (InputManager.Instance.IsAccelerate() && m_iCurStage < 3)
            {
                // Approaches the base speed from either side and snaps to it when a step would
                // cross; from 30 with base 26 and down rate 4 this takes 1 s.
                if (m_fInSpeed > m_fP1BaseSpeed)
                {
                    m_fInSpeed = m_fInSpeed - Time.deltaTime * m_fP1DownAcc;
                    if (m_fInSpeed <= m_fP1BaseSpeed)
                        m_fInSpeed = m_fP1BaseSpeed;
                }
                else if (m_fInSpeed < m_fP1BaseSpeed)
                {
                    m_fInSpeed = m_fInSpeed + Time.deltaTime * m_fP1UpAcc;
                    if (m_fInSpeed >= m_fP1BaseSpeed)
                        m_fInSpeed = m_fP1BaseSpeed;
                }
            }
            else
            {
                m_fInSpeed = m_fInSpeed - Time.deltaTime * m_fMaxSpeedRot;
                if (m_fInSpeed < 1f)
                    m_fInSpeed = 1f;
            }
        }
        // Keeps the current direction and replaces the magnitude; Unity's Normalize yields zero
        // for a near-zero vector, so a stopped car stays stopped.
        Vector3 vec = m_car.GetVecGlobal();
        vec.Normalize();
        m_car.SetVecGlobal(m_fInSpeed*vec);
    }

    /// <summary>
    /// Same reset as EndShift but with no boost, and it clears m_fShiftDir; m_fShiftEffectTime is
    /// left as is until the next BeginShift.
    /// </summary>
    public void BreakShift()
    {
        m_iStiffnessChangeFlag = 1;
        StiffnessRecover = 0f;

        m_bShiftMode = false;
        m_fShiftDir  = 0f;
        m_bShiftCD = false;

        m_fRotMaxAng = 0f;
        m_fAccumRotate = 0f;
        m_fRotMaxV = 0f;
        m_fRotateV = 0f;
        m_fRotateA = 0f;
        m_fShiftTime = 0;
    }

    /// <summary>
    /// Points the velocity along the car's forward axis while keeping its magnitude, which drops
    /// any sideways component.
    /// </summary>
    public void ResetSpeed()
    {
        Vector3 vec = m_car.GetVecGlobal();
        float fVelocity = vec.magnitude;
        m_car.SetVecGlobal(m_car.GetForwardGlobal() * fVelocity);
    }

    private bool CheckShiftCondition()
    {
        // On the ground a drift is allowed on none, grass or road terrain, or when the vehicle's
        // ground friction is off; other terrain blocks it. In the air it is blocked only when the
        // car model is dead.
        if (m_car.m_state != RUNNINGSTATES.RS_INAIR)
        {
            if (m_car.GroundedType == ENMTERRAIN_TYPE.ETT_NONE)
            {
                return true;
            }
            if (m_car.GroundedType == ENMTERRAIN_TYPE.ETT_GRASS)
            {
                return true;
            }
            if (m_car.GroundedType == ENMTERRAIN_TYPE.ETT_ROAD)
            {
                return true;
            }
            if (m_vehicle!=null&&!m_vehicle.bGroundFriction)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (m_carModel != null && m_carModel.CarDeath)
                return false;
        }
        return true;
    }

    public void UpdateShift()
    {
        if (!m_bEnableShift)
        {
            return;
        }

        // Control types not listed leave the current mode unchanged.
        CONTROL_TYPE tmpType = InputManager.Instance.LoadControlType();
        if (tmpType != curType)
        {
            curType = tmpType;
            if (curType == CONTROL_TYPE.CONTROLTYPE_DAXIA || curType == CONTROL_TYPE.CONTROLTYPE_DEFAULT)
            {
                ChangeAutoShift(true);
            }
            else if (curType == CONTROL_TYPE.CONTROLTYPE_MASTER || curType == CONTROL_TYPE.CONTROLTYPE_CHILD)
            {
                ChangeAutoShift(false);
            }
        }
        if (m_bAutoShift)
        {
            //转向转满自动漂移
            if (!m_bShiftMode && m_car.GetVelocity() > MinShiftSpeed && CheckShiftCondition())
            {
                // Steering past ±0.95 must build more than m_fAutoShiftBeginTime (0.5 s) of hold
                // time; positive steering drifts with dir 1 and negative with dir -1.
                if (InputManager.Instance.CurrentSteering > m_fAutoShiftMinSteer)
                {
                    m_fAutoShiftHoldTime += Time.deltaTime;
                    if (m_fAutoShiftHoldTime > m_fAutoShiftBeginTime)
                        BeginShift(1);
                }
                else if (InputManager.Instance.CurrentSteering < -m_fAutoShiftMinSteer)
                {
                    m_fAutoShiftHoldTime += Time.deltaTime;
                    if (m_fAutoShiftHoldTime > m_fAutoShiftBeginTime)
                        BeginShift(-1);
                }
                else
                    m_fAutoShiftHoldTime = 0f;
            }
            // An auto drift breaks once steering comes back under 0.3 toward its side (including
            // steering the other way) or speed falls to 7 or below.
            if (m_bShiftMode)
            {
                if (m_fShiftDir > 0 && InputManager.Instance.CurrentSteering < m_fAutoShiftBreakSteer)
                    BreakShift();
                if (m_fShiftDir < 0 && InputManager.Instance.CurrentSteering > -m_fAutoShiftBreakSteer)
                    BreakShift();

                if (m_car.GetVelocity() <= ShiftBreakSpeed)
                {
                    BreakShift();
                }
            }
        }
        else
        {
            // Manual: while the input is held, a drift starts if speed is above 15, the cooldown
            // flag is set, the terrain check passes and steering is past ±0.25. Releasing it calls
            // EndShift, which may boost.
            if (InputManager.Instance.CheckShift())
            {
                if (!m_bShiftMode && m_car.GetVelocity() > MinShiftSpeed && m_bShiftCD && CheckShiftCondition())
                {
                    if (InputManager.Instance.CurrentSteering > MinShiftSteer)
                        BeginShift(1);
                    else if (InputManager.Instance.CurrentSteering < -MinShiftSteer)
                        BeginShift(-1);
                }

                //速度低于7km/h停止漂移
                if (m_car.GetVelocity() < ShiftBreakSpeed && m_bShiftMode)
                    BreakShift();
            }
            else
            {
                if (m_bShiftMode)
                    EndShift();
                else
                    m_bShiftCD = true;
            }

        }

        //P1 和 P2
        if (m_bShiftMode)
        {
            if (m_bAutoShift)
            {
                
            }
            else
            {
                //原地摇动部分
                if (m_fRotateV >= 0f)
                {
                    //确保只在这两个阶段
                    Vehicle vehicle = m_vehicle;
                    // Sway rotates the centre-of-mass transform around the chassis front midpoint
                    // by m_fRotateV degrees per second; once the sum reaches m_fRotMaxAng rotation
                    // stops but speed and stage keep stepping.
                    if (vehicle != null && m_iCurStage <= 2)
                    {
                        if (Mathf.Abs(m_fAccumRotate) < m_fRotMaxAng)
                        {
                            float rotangle = m_fRotateDir * Time.deltaTime * m_fRotateV;
                            m_car.m_CenterofMassTransform.RotateAround(vehicle.chassis.vFrontMid, vehicle.chassis.GetUpGlobal(), rotangle);
                            m_fAccumRotate += rotangle;
                        }
                        // A stage's acceleration may slow the sway; speed is clamped at zero
                        // instead of reversing.
                        m_fRotateV += Time.deltaTime * m_fRotAcc[m_iCurStage];
                        if (m_fRotateV < 0)
                            m_fRotateV = 0;
                        // Passing a stage's angle advances the stage, so passing m_fRotAng[2] in
                        // stage 2 enters stage 3.
                        if (m_iCurStage <= 2 && Mathf.Abs(m_fAccumRotate) > m_fRotAng[m_iCurStage])
                        {
                            m_iCurStage++;
                        }

                        // Counter-steer exit: with max 40, sum 12 (30%) and steering -0.2 against
                        // dir 1, the product is -0.2 and the drift jumps to stage 3.
                        if (Mathf.Abs(m_fAccumRotate) / m_fRotMaxAng > MinAngleStopP1 && InputManager.Instance.CurrentSteering * m_fRotateDir < -0.1f)
                        {
                            //Stop,直接进入漂移阶段
                            m_iCurStage = 3;
                        }

                        // Counts time spent in the sway stages on the car model.
                        m_carModel._XShiftTotalTime += Time.deltaTime;
                    }
                }
            }
            //增加漂移时间
            m_fShiftTime += Time.deltaTime;

            //按住前进键满速前进
            if (m_iCurStage == 3)
            {
                //移动状态才能漂移
                if (m_carModel == null || !m_carModel.CarDeath)
                {
                    float factor = 1.0f;
                    //普通漂移

                    //左方向最大漂移
                    factor = Mathf.Abs(m_fShiftDir + InputManager.Instance.CurrentSteering) * 0.5f;
                    // Rate is |dir + steer| / 2 mapped onto 0.2–1.8: with dir 1, steer 1 gives 1.8
                    // per second, steer 0 gives 1.0 and steer -1 gives 0.2, so full steering
                    // reaches a SmallTime of 2 in about 1.1 s.
                    factor = Mathf.Lerp(m_fMinBoostAccum, m_fMaxBoostAccum, factor);
                    m_fShiftEffectTime += Time.deltaTime * factor;
                }

                //摇动车头
                if (m_fShiftDir > 0)
                {
                    // Hard counter-steer swings the nose by the growth of m_fCurSpeedRotAng: full
                    // 30 per second up to 10, then slowing linearly (at 15 the factor is 0.5, so
                    // 15 per second) until 20. Steering back past zero on the drift side resets
                    // the angle without rotating back.
                    if (InputManager.Instance.CurrentSteering < -0.85f && m_fCurSpeedRotAng < m_fMaxSpeedRot)
                    {
                        float fLastAng = m_fCurSpeedRotAng;
                        float fFactor = Mathf.Clamp01((m_fMaxSpeedRot - m_fCurSpeedRotAng) / m_fMaxSpeedRot * 2);
                        m_fCurSpeedRotAng += m_fSpeedRotSpeed * Time.deltaTime * fFactor;
                        if (m_fCurSpeedRotAng > m_fMaxSpeedRot)
                            m_fCurSpeedRotAng = m_fMaxSpeedRot;
                        float fRot = (m_fCurSpeedRotAng - fLastAng);
                        if (fRot > 0f)
                            m_car.m_CenterofMassTransform.RotateAround(m_vehicle.chassis.vFrontMid, m_vehicle.chassis.GetUpGlobal(), -fRot);
                    }
                    else if (InputManager.Instance.CurrentSteering > 0)
                        m_fCurSpeedRotAng = 0f;
                }
                else if (m_fShiftDir < 0f)
                {
                    // Mirror of the right-drift swing, rotating the opposite way.
                    if (InputManager.Instance.CurrentSteering > 0.85f && m_fCurSpeedRotAng < m_fMaxSpeedRot)
                    {
                        float fLastAng = m_fCurSpeedRotAng;
                        float fFactor = Mathf.Clamp01((m_fMaxSpeedRot - m_fCurSpeedRotAng) / m_fMaxSpeedRot * 2);
                        m_fCurSpeedRotAng += m_fSpeedRotSpeed * Time.deltaTime * fFactor;
                        if (m_fCurSpeedRotAng > m_fMaxSpeedRot)
                            m_fCurSpeedRotAng = m_fMaxSpeedRot;
                        float fRot = (m_fCurSpeedRotAng - fLastAng);
                        if (fRot > 0f)
                            m_car.m_CenterofMassTransform.RotateAround(m_vehicle.chassis.vFrontMid, m_vehicle.chassis.GetUpGlobal(), fRot);
                    }
                    else if (InputManager.Instance.CurrentSteering < 0)
                        m_fCurSpeedRotAng = 0f;
                }
            }
        }
        //渐变抓地力
        if (m_iStiffnessChangeFlag > 0)
        {
            // Grip recovery; the drift only counts as recovered when every wheel and the model
            // roll are done.
            Vehicle vehicle = m_vehicle;
            if (vehicle != null)
            {
                int counter = 0;
                NxWheel[] wheels = vehicle.chassis.Nxwheels;
                if (m_bAutoShift)
                {
                    // Auto mode sets the wheel grips straight back to full and counts every wheel
                    // as done, so only the model roll gates the finish.
                    for (int i = 0; i < wheels.Length; i++)
                    {
                        m_fWheelsStiffness[i] = StiffnessMax;
                        wheels[i].AdjustSideStiffness(StiffnessMax);
                    }
                    counter = wheels.Length;
                }
                else
                {
                    for (int i = 0; i < wheels.Length; i++)
                    {
                        NxWheel wheel = wheels[i];
                        float s = m_fWheelsStiffness[i];
                        // Manual recovery adds 2 per second per wheel; a wheel is counted when its
                        // grip clamps at StiffnessMax, which happens again on every later frame.
                        s += StiffnessUpSpeed * Time.deltaTime;
                        if (s > StiffnessMax)
                        {
                            s = StiffnessMax;
                            counter++;
                        }
                        m_fWheelsStiffness[i] = s;
                        wheel.AdjustSideStiffness(s);
                    }
                }


                bool checkModelRot = false;
                //恢复模型角度
                if (null != m_carModel.m_AnimCar)
                {
                    // Roll returns toward zero at 3·m_fModelRotV, snapping exactly to 0 on
                    // overshoot; it counts as done only on a frame that starts at 0.
                    if (Mathf.Abs(m_fModelRotAng) > 0)
                    {
                        float rotang = Time.deltaTime * 3 * m_fModelRotV * -Mathf.Sign(m_fModelRotAng);
                        if (Mathf.Abs(rotang) > Mathf.Abs(m_fModelRotAng))
                        {
                            rotang = -m_fModelRotAng;
                            m_fModelRotAng = 0f;
                        }
                        else
                        {
                            m_fModelRotAng += rotang;
                        }
                    }
                    else
                    {
                        checkModelRot = true;
                    }
                }
                else
                {
                    checkModelRot = true;
                }
                // Clearing the flag also ends RequireModifyMaxSteering for manual mode.
                if (counter == wheels.Length && checkModelRot)
                {
                    m_iStiffnessChangeFlag = 0;
                }

            }
        }
        else if (m_iStiffnessChangeFlag < 0)
        {
            Vehicle vehicle = m_vehicle;
            if (vehicle != null)
            {
                int counter = 0;
                NxWheel[] wheels = vehicle.chassis.Nxwheels;
                if (m_bAutoShift)
                {
                    // Auto mode leaves wheel grip as it is here and counts every wheel as done.
                    counter = wheels.Length;
                }
                else
                {
                    for (int i = 0; i < wheels.Length; i++)
                    {
                        NxWheel wheel = wheels[i];

                        // Sway stages hold 0.025; from stage 3 grip rises by
                        // StiffnessDownSpeed·m_fStiffnessFactor per second to 0.1, with wheels 0
                        // and 1 using the front limit.
                        if (m_iCurStage <= 2)
                        {
                            wheel.AdjustSideStiffness(0.025f);
                            m_fWheelsStiffness[i] = 0.025f;
                        }
                        else
                        {
                            float s = m_fWheelsStiffness[i];
                            s += StiffnessDownSpeed * m_fStiffnessFactor * Time.deltaTime;
                            if (i == 0 || i == 1)
                            {
                                if (s > StiffnessMinFront)
                                {
                                    s = StiffnessMinFront;
                                    counter++;
                                }
                            }
                            else if (s > StiffnessMin)
                            {
                                s = StiffnessMin;
                                counter++;
                            }
                            m_fWheelsStiffness[i] = s;
                            wheel.AdjustSideStiffness(s);
                        }

                    }
                }

                bool checkModelRot = false;
                //逐渐调整车模角度
                if (null != m_carModel.m_AnimCar)
                {
                    if (Mathf.Abs(m_fModelRotAng) < m_fModelRotMaxAng)
                    {
                        // Roll grows only in auto mode or from stage 2 on; manual stages 0 and 1
                        // count roll as done. An overshoot is trimmed to exactly
                        // m_fRotateDir·m_fModelRotMaxAng.
                        if (m_bAutoShift || m_iCurStage >= 2)
                        {
                            float rotangle = m_fRotateDir * Time.deltaTime * m_fModelRotV;
                            m_fModelRotAng += rotangle;
                            if (Mathf.Abs(m_fModelRotAng) >= m_fModelRotMaxAng)
                            {
                                rotangle -= m_fRotateDir * (Mathf.Abs(m_fModelRotAng) - m_fModelRotMaxAng);
                                m_fModelRotAng = m_fRotateDir * m_fModelRotMaxAng;
                            }
                        }
                        else
                        {
                            checkModelRot = true;
                        }
                    }
                    else
                    {
                        checkModelRot = true;
                    }
                }
                else
                {
                    checkModelRot = true;
                }

                // While any wheel is still ramping, time is added to the model's recovery timer.
                if (counter == wheels.Length && checkModelRot)
                    m_iStiffnessChangeFlag = 0;

                if (counter != wheels.Length)
                    m_carModel._XShiftRecoverTime += Time.deltaTime;
            }
        }

        // The roll is applied every frame, in or out of a drift, replacing only the z angle.
        if (null != m_carRootTrans)
        {
            Vector3 modelrot = m_carRootTrans.localEulerAngles;
            modelrot.z        = m_fModelRotAng;
            m_carRootTrans.localEulerAngles = modelrot;
        }

        //副作用
        if (m_bAutoShift)
        {
        }
        else
        {
            // Manual boost countdown: the camera scale is adjusted every frame, and at zero the
            // boost stops, the camera resets and ground friction returns.
            if (m_fShiftBoost > 0f)
            {
                m_fShiftBoost -= Time.deltaTime;
                FollowCamera.Instance.ShiftScaleAdjust(true, 0.75f);
                if (m_fShiftBoost <= 0f)
                {
                    m_carModel.StopBoost();
                    m_fShiftBoost = 0f;
                    FollowCamera.Instance.ShiftScaleAdjust(false, 0.75f);
                    m_carModel.EnableGroundFriction(true);
                }
            }
        }
    }

    /// <summary>
    /// Maps steering to a drift wheel angle. With Range 2.4 and Min 0.2 in a right drift, steer
    /// -0.5 gives 0.2, 0 gives 2.6 and 0.5 or more gives 5.0; a left drift mirrors this negatively.
    /// </summary>
    public float AdjustShiftSteering(float fSteer, float fAngle)
    {
        float fModifyAngle = fAngle;
        if (m_bAutoShift)
        {
            // Auto mode never lets the mapped angle go past the incoming fAngle on the drift side.
            if (m_fShiftDir > 0)
            {
                fModifyAngle = Mathf.Abs(Mathf.Clamp(fSteer * 2, -1f, 1f) + 1) * AutoAdjustSteerRange + AutoAdjustSteerMin;
                if (fModifyAngle > fAngle)
                    fModifyAngle = fAngle;
            }
            else if (m_fShiftDir < 0)
            {
                fModifyAngle = -Mathf.Abs(Mathf.Clamp(fSteer * 2, -1f, 1f) - 1) * AutoAdjustSteerRange - AutoAdjustSteerMin;
                if (fModifyAngle < fAngle)
                    fModifyAngle = fAngle;
            }

        }
        else
        {
            if (m_fShiftDir > 0)
                fModifyAngle = Mathf.Abs(Mathf.Clamp(fSteer * 2, -1f, 1f) + 1) * AdjustSteerRange + AdjustSteerMin;
            else if (m_fShiftDir < 0)
                fModifyAngle = -Mathf.Abs(Mathf.Clamp(fSteer * 2, -1f, 1f) - 1) * AdjustSteerRange - AdjustSteerMin;

            // Manual sway stages force the wheels straight.
            if (m_iCurStage <= 2)
                fModifyAngle = 0f;
        }

        return fModifyAngle;
    }

    /// <summary>
    /// Auto mode needs the limit changed for the whole drift; manual only during grip recovery.
    /// </summary>
    public bool RequireModifyMaxSteering()
    {
        if (m_bAutoShift)
        {
            return m_bShiftMode;
        }
        return m_iStiffnessChangeFlag > 0;
    }

    /// <summary>
    /// Auto drifts use the drift limit 2·Range+Min except while recovering; manual recovery blends
    /// from that limit to fSteer over 0.5 s, so with limit 5.0 and fSteer 10 the result is 7.5
    /// after 0.25 s.
    /// </summary>
    public float ModifyMaxSteering(float fSteer)
    {
        if (m_bAutoShift)
        {
            if (m_bShiftMode)
            {
                if (m_iStiffnessChangeFlag > 0)
                {
                    //如果是进入漂移这里修改锁死值到漂移值
                    float fModifySteer = AutoAdjustSteerRange*2 + AutoAdjustSteerMin;
                    return fSteer;
                }
                else if (m_iStiffnessChangeFlag < 0)
                {
                    //如果是出漂移这里修改的锁死值
                    float fModifySteer = AutoAdjustSteerRange*2 + AutoAdjustSteerMin;
                    return fModifySteer;
                }
                else
                {
                    //漂移值
                    return AutoAdjustSteerRange*2 + AutoAdjustSteerMin;
                }
            }
            else
            {
                return fSteer;
            }
        }
        //不是自动漂移
        else
        {
            if (m_iStiffnessChangeFlag > 0)
            {
                //如果是进入漂移这里修改锁死值到漂移值
                float fModifySteer = AdjustSteerRange*2 + AdjustSteerMin;
                StiffnessRecover += Time.deltaTime;
                if (StiffnessRecover >= 0.5f)
                    StiffnessRecover = 0.5f;
                float curSteering = Mathf.Lerp(fModifySteer, fSteer, StiffnessRecover / 0.5f);
                return curSteering;
            }
            else
            {
                return fSteer;
            }
        }
    }

    /// <summary>
    /// Each range is half of (max − min) so the steering mapping tops out at the configured max.
    /// </summary>
    public void SetPhyXData(VehicleData phydata)
    {
        //修改方向盘移动映射到漂移角度
        AdjustSteerMin = phydata.fShiftMinSteer;
        AdjustSteerRange = (phydata.fShiftMaxSteer - phydata.fShiftMinSteer) * 0.5f;
        AutoAdjustSteerMin = phydata.fShiftMinSteer;
        AutoAdjustSteerRange = (phydata.fShiftAutoMaxSteer - phydata.fShiftMinSteer) * 0.5f;

        // With a car model the values go to it and are copied in by the next BeginShift; without
        // one they go straight into the working fields.
        if (m_carModel != null)
        {
            m_carModel._P1Speed = phydata.fShiftP1Speed;
            m_carModel._P1DownAcc = phydata.fShiftP1DownAcc;
            m_carModel._P1UpAcc = phydata.fShiftP1UpAcc;
            m_carModel._RotateAng0 = phydata.fShiftAng0;
            m_carModel._RotateAng1 = phydata.fShiftAng1;
            m_carModel._RotateAng2 = phydata.fShiftAng2;
            m_carModel._RotateAcc0 = phydata.fShiftAcc0;
            m_carModel._RotateAcc1 = phydata.fShiftAcc1;
            m_carModel._RotateAcc2 = phydata.fShiftAcc2;
        }
        else
        {
            m_fP1BaseSpeed = phydata.fShiftP1Speed;
            m_fP1DownAcc = phydata.fShiftP1DownAcc;
            m_fP1UpAcc = phydata.fShiftP1UpAcc;
            m_fRotAcc[0] = phydata.fShiftAcc0;
            m_fRotAcc[1] = phydata.fShiftAcc1;
            m_fRotAcc[2] = phydata.fShiftAcc2;
            m_fRotAng[0] = phydata.fShiftAng0;
            m_fRotAng[1] = phydata.fShiftAng1;
            m_fRotAng[2] = phydata.fShiftAng2;
        }

        //飘逸速度参数
        m_fShiftBoostMaxSpeed0 = phydata.fShiftBoostSpeed0;
        m_fShiftBoostMaxSpeed1 = phydata.fShiftBoostSpeed1;
        m_fShiftBoostTime0 = phydata.fShiftBoostTime0;
        m_fShiftBoostTime1 = phydata.fShiftBoostTime1;
        m_fShiftBoostSmallTime = phydata.fShiftBoostSmallTime;
        m_fShiftBoostBigTime = phydata.fShiftBoostBigTime;

        m_fCarMaxSpeed = phydata.fShiftMaxSpeed;
        m_fCarMaxSpeedAuto = phydata.fShiftAutoMaxSpeed;
        m_fShiftAutoMotorScale = phydata.fShiftAutoMotorScale;
        m_fStiffnessFactor = phydata.fShiftStiffnessFactor;
    }

    /// <summary>
    /// Outside a ±0.25 band the result leans toward the target: below it, the larger of motor
    /// torque and 0.1·friction + 2500·upAcc·min(0.75·gap, 1). With target 30 and speed 29 the gap
    /// term is 0.75; it saturates at a gap of about 1.33. Above the band it takes the smaller of
    /// motor torque and the matching negative term.
    /// </summary>
    float CalculateTorque(float speed, float motortorque, float friction, float upAcc, float downAcc)
    {
        if (m_fInSpeed < speed - 0.25f)
        {
            return Mathf.Max(motortorque, friction*0.1f + 2500f * upAcc * Mathf.Min((speed - m_fInSpeed) * 0.75f, 1.0f));
        }
        else if (m_fInSpeed > speed + 0.25)
        {
            return Mathf.Min(motortorque, friction*0.1f - 2500f *downAcc * Mathf.Min((m_fInSpeed - speed) * 0.75f, 1.0f));
        }
        else
        {
            return friction*0.1f;
        }
    }

    public float ModifyTorque(float motortorque, float friction)
    {
        // Uses the measured speed, so whatever ShiftSpeedAdjust1 left in m_fInSpeed is replaced
        // here.
        m_fInSpeed = m_car.GetVelocity();
        if (m_car.GetBoostMode())
        {
            return motortorque;
        }
        else
        {
            float shiftAutoMotorSc = 1f;
            // Drive strength is halved when the car's speed limit equals the model's SlowSpeed,
            // and auto mode scales it further.
            if (m_car.fLimitSpeed == m_carModel.SlowSpeed)
                shiftAutoMotorSc = 0.5f;
            if (m_bAutoShift)
                shiftAutoMotorSc *= m_fShiftAutoMotorScale;

            if (m_bAutoShift)
            {
                return CalculateTorque(m_fCarMaxSpeedAuto, motortorque, friction, 1f* shiftAutoMotorSc, 1f * shiftAutoMotorSc);
            }
            else
            {
                // Stage 3 targets m_fCarMaxSpeed at unit strength; sway stages target
                // m_fP1BaseSpeed with the P1 up and down rates.
                if (m_iCurStage == 3)
                {
                    return CalculateTorque(m_fCarMaxSpeed, motortorque, friction, 1f* shiftAutoMotorSc, 1f * shiftAutoMotorSc);
                }
                else if (m_iCurStage < 3)
                {
                    return CalculateTorque(m_fP1BaseSpeed, motortorque, friction, m_fP1UpAcc* shiftAutoMotorSc, m_fP1DownAcc * shiftAutoMotorSc);
                }
                else
                {
                    return motortorque;
                }
            }
        }
    }
}
