/*
 * Simulates one kart on top of a raycast-vehicle base. Each physics step, UpdateVehicle refreshes
 * the motion state, counts down boost, then applies forces for the current running mode: ground,
 * flying, landing, falling, side slip or bounce. Steering and AISteeringNew store the input;
 * GetMotorForce turns it into a force that GroundTick applies along the ground.
 * ChangeVehicleRunningMode ends the old mode before it begins the new one. A jump platform found
 * under a wheel starts flight, during which a kinematic fly simulator moves the body until the
 * kart lands. Terrain and deep-water changes are reported as messages through CTMessagePipeline.
 */
using System;
using UnityEngine;

// Represents a single vehicle
public class Kart : btRaycastVehicle
{
    /// <summary>
    /// Built from the physics data; gives the raw engine force from RPM, steering and acceleration
    /// direction.
    /// </summary>
    public MotorControl motorcontrol;
    /// <summary>
    /// Forward axis cached each update; friction uses it to keep only the along-axis part of
    /// velocity, and BeginEject uses it as the launch direction when not moving forward.
    /// </summary>
    private Vector3 vForwardDir;
    /// <summary>
    /// While true, GroundTick applies no tractive force, throttle or brake heats the tires, and RPM
    /// can rise while the kart stands still.
    /// </summary>
    private bool m_bLockMovement;
    /// <summary>
    /// Last brake input stored by Steering; GetMotorForce reads it.
    /// </summary>
    private bool bBrake;
    /// <summary>
    /// Set to 0.5 s when the kart moved forward with reverse input; reduced every state update.
    /// While positive, brake-only input gives no acceleration instead of reverse.
    /// </summary>
    private float m_fBackwardCoolTime;
    /// <summary>
    /// Both last-force fields are zeroed at the start of each ground step and then hold that step's
    /// motor and brake values.
    /// </summary>
    protected float fLastMotorForce;
    protected float fLastBrakeForce;

    /// <summary>
    /// Rises or falls by 10 per second of frame time; DecreaseTireTemperature keeps it at or above
    /// 0, and no upper bound is applied here.
    /// </summary>
    public float m_fTireTemperature = 0.0f;
    public float fBumpAngle = 0;
    /// <summary>
    /// Rotating wheel index, so only one wheel's ground object is checked for terrain in each
    /// ground step.
    /// </summary>
    private int m_WheelCount = 0;
    /// <summary>
    /// Reset to 0 by BeginEject and increased each frame while the fly simulator runs.
    /// </summary>
    protected float m_fFlyingTime = 0;       //飞行时间
    /// <summary>
    /// The platform that launched the current jump; EndEject clears it, and it is null when flight
    /// starts without a platform.
    /// </summary>
    protected Collider m_curPlatformCollider = null;
    /// <summary>
    /// Tractive force from the latest GroundTick, zero when no drive force was applied; returned by
    /// GetCurrentMotorForce.
    /// </summary>
    public Vector3 vTractiveForce = Vector3.zero;

    /// <summary>
    /// Air drag from the latest CaculateAirFriction call.
    /// </summary>
    public Vector3 AirFriction = Vector3.zero;
    public float fRollingCoefficient = 0.02f;// 滚动摩擦系数,是一个常量
    public FlySimulator m_Flysimulator = null;
    //踢出阶段
    private bool m_bEject = false;
    /// <summary>
    /// Seconds since BeginLanding; UpdateLandingMode switches back to ground running once this
    /// passes 0.3.
    /// </summary>
    private float m_fLastLandingTime = 0;       //着陆时间
    /// <summary>
    /// Launch velocity stored by BeginEject and handed to the fly simulator when flight actually
    /// begins.
    /// </summary>
    private Vector3 ejectSpeed = Vector3.zero;
    //下坠阶段
    private FallingSimulator m_kFallingSimulator = null;
    /// <summary>
    /// Multiplies the speed-curve steering value in CaculateSteering; the setter applies no clamp.
    /// </summary>
    private float maxTurnScale = 1.0f;           //最大转弯角度调整比例系数
    /// <summary>
    /// Only ground-running mode multiplies the motor force by this; side slip and bounce use the
    /// unscaled force.
    /// </summary>
    private float motoForceScale = 1.0f;         //马达力拉力系数

    public Kart(VehicleData phyData, Transform bodyTransform, Transform lFrontWheel, Transform rFrontWheel, 
        Transform lRearWheel, Transform rRearWheel, EnmCollisionLayer clLayer, CollisionCallback callback) :
        base(phyData, bodyTransform, lFrontWheel, rFrontWheel, lRearWheel, rRearWheel)
    {
        motorcontrol = new MotorControl(m_kPhydata);
        // The wheel array is filled by VW index before InitChassis reads it.
        wheels[(int)VW.VW_FrontLeft] = lFrontWheel;
        wheels[(int)VW.VW_FrontRight] = rFrontWheel;
        wheels[(int)VW.VW_BackLeft] = lRearWheel;
        wheels[(int)VW.VW_BackRight] = rRearWheel;

        InitChassis(wheels, fFrontTireRadius, fRearTireRadius, fSpring, fsuspensionDistance, bodyTransform.gameObject);
        
        // Built-in gravity is turned off and mass times Physics.gravity is stored instead, so only
        // modes that call CalculateGravity pull the body down; flying mode does not.
        m_vGravity = m_kRigidBody.mass * Physics.gravity;
        m_kRigidBody.useGravity = false;
        m_kRigidBody.isKinematic = false;
        // The composite collider must exist before the collision detector is initialised with it.
        m_kCompositeCollider = new BodyComponent(bodyTransform.gameObject, this, EnmCollisionLayer.CL_PLAYER);
        m_kCarCollisionCenter = new CarCollisionDetection();
        m_kCarCollisionCenter.Init(m_kCompositeCollider, callback, this);
        //还原飞行初始参数
        m_Flysimulator = new FlySimulator(this);
        m_kFallingSimulator = new FallingSimulator(this);
        m_kCollsionSimulator = new VehicleCollisionSimulator(this);
        m_kBounceSimulator = new BounceSimulator(this);
        // Head and tail colliders are optional; each one found takes the material of the composite
        // collider's first collider, and a missing child is skipped.
        Transform collider = bodyTransform.gameObject.transform.FindChild("collision/bodyhead");
        if (collider != null)
        {
            collider.collider.material = m_kCompositeCollider[0].GetCollider().material;
            collider.gameObject.layer = 19;
        }
        collider = bodyTransform.gameObject.transform.FindChild("collision/bodytail");
        if (collider != null)
        {
            collider.collider.material = m_kCompositeCollider[0].GetCollider().material;
            collider.gameObject.layer = 19;
        }
    }

    public override float MaxTurnScale
    {
        get { return maxTurnScale; }
        set
        { maxTurnScale = value; }
    }
    public override float MotorForceScale
    {
        get { return motoForceScale; }
        set
        { motoForceScale = value; }    
    }

    public override void Uninit()
    {
        // Collision detection and the composite collider are torn down before the base class.
        m_kCarCollisionCenter.Unint();
        m_kCompositeCollider.Uninit();
        base.Uninit();

    }

    /*
     * 落地,如果在这个点上没有找到碰撞物,则继续向下持续寻找。
     */
    public override bool MoveToGround(Vector3 vPos)
    {
        // Searches from 100 units above the target. Without a vertical hit the method returns
        // false and leaves the position unchanged.
        Vector3 intialPos = vPos;
        intialPos.y += 100;
        Vector3 vNormal;
        Vector3 hitPos;
        if (!CollisionLayer.Instance.VerticalIntersectHitPosition(intialPos, out vNormal, out hitPos))
        {
            return false;
        }
        // The vehicle is placed at the raised start point before it is projected down onto the
        // surface.
        SetPosition(intialPos);
        //从上方往下投掷射线，直到找到碰撞点或者碰撞点不存在
        Vector3 down = new Vector3(0, -10000, 0);
        bool contact = projectVehicleToSurface(down, true);
        // If projection finds no contact, the kart is placed 0.2 above the earlier hit point. The
        // method still returns false, so false can mean either no ground or a fallback placement.
        if (!contact)
        {
            //无法落地，则调整至碰撞点高度,往上抬高点儿
            hitPos.y += 0.2f;
            SetPosition(hitPos);
            return false;
        }
        return true;
    }

    public override void LockMovement(bool bLock)
    {
        m_bLockMovement = bLock;
    }
    public override bool GetLockMovement()
    {
        return m_bLockMovement;
    }

    public override bool CheckCanDriveNow()
    {
        // Driving is refused only in the in-air state; every other state allows it.
        if (m_state == RUNNINGSTATES.RS_INAIR)
        {
            return false;
        }
        return true;
    }

    //计算转向角度的
    private float CaculateSteering(float fVelcoity)
    {
        // 计算转向曲线，判断车子倾斜角度
        float fDir = maxTurnScale * m_kPhydata.GetInterpolatePointFromCurve(fVelcoity);
        // The curve value is the angle at full input for this speed; m_fSteering scales it.
        // Example: curve 30, scale 1, input 0.5 gives 15 degrees, which UpdateVehicle converts to
        // about 0.262 radians.
        float fAngle = m_fSteering * fDir;
        return fAngle;
    }

    //Input

    public override void Steering(bool bAccelation, bool bBrake, float fSteering)
    {
        // The adjustment returns its input unchanged, so steering is stored as given.
        fSteering = AdjustAngleAccordingSimulateState(fSteering);
        this.bBrake = bBrake;
        m_fSteering = fSteering;
        // PreAccelDir keeps the previous call's direction before AccelDir is overwritten below.
        PreAccelDir = AccelDir;
        // AccelDir still holds the previous call's value here. Moving forward with reverse input
        // on that call starts the 5 × 0.1 = 0.5 s cooldown.
        if (PreVelocityDir == ENMMOTIONDIR.ECMD_FORWARD && AccelDir == ENMMOTIONDIR.ECMD_BACK)
        {
            m_fBackwardCoolTime = 5.0f * 0.1f;
        }
        // Throttle alone drives forward. A locked kart heats its tires; a free one cools them.
        if (bAccelation && !bBrake)
        {
            AccelDir = ENMMOTIONDIR.ECMD_FORWARD;
            if (m_bLockMovement)
                IncreaseTireTemperature();
            else
                DecreaseTireTemperature();
        }
        else if (bBrake && !bAccelation)
        {
            // Brake alone becomes reverse only after the cooldown ends; until then there is no
            // acceleration, so the kart only brakes.
            if (m_fBackwardCoolTime <= 0)
                AccelDir = ENMMOTIONDIR.ECMD_BACK;
            else
                AccelDir = ENMMOTIONDIR.ECM_NONE;
            if (m_bLockMovement)
                IncreaseTireTemperature();
            else
                DecreaseTireTemperature();
        }
        else
        {
            // Both pressed or neither pressed: no acceleration, and the tires cool.
            AccelDir = ENMMOTIONDIR.ECM_NONE;
            DecreaseTireTemperature();
        }
    }

    public override void AISteeringNew(bool bAccelation, bool bBrake, bool bBackward, float fSteering)
    {
        // A backward request is treated as braking.
        if (bBackward)
            bBrake = true;
        // Above fLimitSpeed the AI's throttle is dropped, so it coasts and friction slows it.
        if ((GetVelocity() > fLimitSpeed) && bAccelation)//为了让AI不能无限加速
            bAccelation = false;
        Steering(bAccelation, bBrake, fSteering);
    }

    private float AdjustAngleAccordingSimulateState(float fSteering)
    {
        //X轴为正向是往右边，所以转向角度为正值是往右边-->顺时针
        float fAdjustAngle = fSteering;

        // Positive angles turn right, that is clockwise seen from above.
        return fAdjustAngle;
    }

    /** 增加轮胎温度
    */
    private void IncreaseTireTemperature()
    {
        // At 60 frames per second each frame adds about 0.167, which is 10 per second.
        m_fTireTemperature += 10 * Time.deltaTime;
    }

    /** 减少轮胎温度
    */
    private void DecreaseTireTemperature()
    {
        m_fTireTemperature -= 10 * Time.deltaTime;
        if (m_fTireTemperature < 0)
            m_fTireTemperature = 0;
    }

    private Vector3 CaculateAirFriction(Vector3 v)
    {
        // Drag points against horizontal velocity only. In Unity, normalizing a zero vector gives
        // zero, so a kart with no horizontal motion gets no horizontal drag.
        AirFriction = -v;
        AirFriction.y = 0;
        AirFriction.Normalize();
        float fMagnitude = v.x * v.x + v.z * v.z;
        float fMagnitudeH = v.y * v.y;

        if (m_state == RUNNINGSTATES.RS_ONEARTH)
        {
            // Magnitude grows with the square of horizontal speed. Example: v = (3, 0, 4) and
            // coefficient 0.1 give 0.1 × 25 × 10 = 25, so drag = (-15, 0, -20).
            AirFriction = AirFriction * fAeroDynamicCoeff * fMagnitude * 10;
            // On the ground, a downward vertical velocity adds a downward force proportional to
            // its square times 50.
            if (v.y < 0)
            {
                AirFriction += Vector3.down * fAeroDynamicCoeff * fMagnitudeH * 50;
            }
        }
        else
        {
            AirFriction = AirFriction * fAeroDynamicCoeff * fMagnitude * 10;
        }

        return AirFriction;
    }

    private void CalculateFriction(float fTickTime)
    {
        Vector3 vV = m_vVecGlobal;
        // vR is the negated forward component of velocity and is not normalized, so rolling and
        // ground friction resist only along-axis motion and grow with forward speed.
        Vector3 vR = -Vector3.Dot(vV, vForwardDir) * vForwardDir;
        m_vResistance = Vector2.zero;
        // vV is normalized only after vR is taken; the coasting deceleration below uses this unit
        // direction.
        vV.Normalize();
        //空气摩擦阻力
        Vector3 fAirFriction = CaculateAirFriction(m_vVecGlobal);
        AddForceGlobal(fAirFriction, ENMFORCETYPE.EFT_NORMAL, fTickTime);
        // m_vResistance.x adds up the horizontal size of every resistive force applied in this
        // step.
        m_vResistance.x += Mathf.Sqrt(fAirFriction.z * fAirFriction.z + fAirFriction.x * fAirFriction.x);
        m_vResistance.y = 0;
        //滚动摩擦阻力
        float fRollingFriction = m_kRigidBody.mass * 9.8f * fRollingCoefficient;
        Vector3 vRollingFriction = vR * fRollingFriction;
        AddForceGlobal(vRollingFriction, ENMFORCETYPE.EFT_NORMAL, fTickTime);
        //磨擦摩擦阻力
        Vector3 vGroundFriction = CalculateGroundFriction(fTickTime, vR);
        AddForceGlobal(vGroundFriction, ENMFORCETYPE.EFT_FRICTROLL, fTickTime);
        m_vResistance.x += Mathf.Sqrt(vRollingFriction.z * vRollingFriction.z + vRollingFriction.x * vRollingFriction.x);
        m_vResistance.x += Mathf.Sqrt(vGroundFriction.z * vGroundFriction.z + vGroundFriction.x * vGroundFriction.x);
        // Coasting while moving adds a braking force along -velocity of 18 × mass above speed 10
        // and 5 × mass at or below it. Below 0.1, velocity was already zeroed and the direction
        // set to stop, so a resting kart gets none.
        if (VelocityDir == ENMMOTIONDIR.ECMD_FORWARD || VelocityDir == ENMMOTIONDIR.ECMD_BACK)
        {
            if (AccelDir == ENMMOTIONDIR.ECM_NONE)
            {
                if (m_vVecGlobal.magnitude > 10f)
                {
                    Vector3 vDecForce = -vV * m_kRigidBody.mass * 18.0F;
                    AddForceGlobal(vDecForce, ENMFORCETYPE.EFT_NORMAL, fTickTime);
                    m_vResistance.x += Mathf.Sqrt(vDecForce.z * vDecForce.z + vDecForce.x * vDecForce.x);
                }
                else
                {
                    Vector3 vDecForce = -vV * m_kRigidBody.mass * 5f;
                    AddForceGlobal(vDecForce, ENMFORCETYPE.EFT_NORMAL, fTickTime);
                    m_vResistance.x += Mathf.Sqrt(vDecForce.z * vDecForce.z + vDecForce.x * vDecForce.x);
                }
            }
        }
        // After a boost ends, a dynamic kart faster than 30 loses 10 speed per second until it
        // reaches 30, and then the flag clears. Example: from 40 this takes about one second. A
        // kinematic kart just clears the flag.
        if (m_kBoostVar.m_bHandleEndOfBoost)
        {
            if (IsKinematic())
                m_kBoostVar.m_bHandleEndOfBoost = false;	//when take off,sponge's speed will be over max speed
            else
            {
                float fSpeed = GetVelocity();
                if (fSpeed > 30)
                {
                    Vector3 vDir = GetVecGlobal();
                    vDir.Normalize();
                    fSpeed = fSpeed - fTickTime * 10;
                    SetVecGlobal(fSpeed * vDir);
                }
                else
                {
                    m_kBoostVar.m_bHandleEndOfBoost = false;
                }
            }
        }
       
    }

    private Vector3 CalculateGroundFriction(float fTickTime, Vector3 vDragDir)
    {
        Vector3 vDrag = Vector3.zero;
        int nWheelOnGround = 0;
        float friction = 0.0f;
        // Each wheel in contact adds 0.5 when it has no ground object or no material, otherwise
        // its static friction.
        for (int i = 0; i < 4; i++)
        {
            if (Wheels(i).m_raycastInfo.m_isInContact)
            {
                if (null == Wheels(i).m_raycastInfo.m_groundObject)
                {
                    friction += 0.5f;
                }
                else
                {
                    PhysicMaterial mat = Wheels(i).m_raycastInfo.m_groundObject.material;
                    if (mat != null)
                    {
                        friction += mat.staticFriction;
                    }
                    else
                    {
                        friction += 0.5f;
                    }
                }
                ++nWheelOnGround;
            }
        }
        if (nWheelOnGround > 0)
        {
            //根据当前车身轮子在平面上的数量，计算出平面对车身的平均摩擦力
            friction = (friction - (nWheelOnGround * 0.5f)) / (float)nWheelOnGround;
            if (friction < 0)
            {
                friction = 0;
            }
            float fMagnitude = GetVelocity();
            // Drag also scales with speed / 5, so it vanishes at rest and doubles from speed 5 to
            // 10.
            float fFriction = fMagnitude / 5.0f;// maxspeed
            vDrag = m_kRigidBody.mass * 9.8f * friction * vDragDir * fFriction;
        }
        // With no wheel on the ground the drag is zero.
        return vDrag;
    }

    private void CalculateGravity(float fTickTime)
    {
        AddForceGlobal(m_vGravity, ENMFORCETYPE.EFT_GRAVITY, fTickTime);
    }

    private void GroundTick(bool handBrake, float motorFroce, float braketorque, float timestamp)
    {
        // 确立是否触地
        int nContactCount = 0;
        Vector3 vContactNormal = Vector3.zero;
        for (int i = 0; i < 4; ++i)
        {
            btWheelInfo wheel = Wheels(i);
            if (wheel.m_raycastInfo.m_isInContact)
            {
                ++nContactCount;
                vContactNormal += wheel.m_raycastInfo.m_contactNormalWS;
            }
        }
        if (nContactCount > 0)
        {
            // The ground normal is the average over contacting wheels, or straight up when none
            // touch.
            vContactNormal /= (float)nContactCount;
        }
        else
        {
            vContactNormal = Vector3.up;
        }
        //engine force
        vTractiveForce = Vector3.zero;
        // Drive force needs three or four wheels on the ground, no movement lock and a non-zero
        // motor force.
        if (m_eContactState == CONTACTSTATE.CS_FOURWHEEL || m_eContactState == CONTACTSTATE.CS_THREEWHEEL)	//first powered wheels position
        {
            if (!m_bLockMovement && motorFroce != 0.0f)
            {
                // The negated cross product of the ground normal with the right axis is the
                // forward direction lying in the ground plane, so the kart is pushed along slopes.
                Vector3 vDir = -Vector3.Cross(vContactNormal, GetRightGlobal());
                vDir.Normalize();
                vTractiveForce = vDir * motorFroce * 10f;
                AddForceGlobal(vTractiveForce, ENMFORCETYPE.EFT_PULL, timestamp);
                //每帧的所受的力
                m_vTraction.x = motorFroce * vDir.z * 10f;
                m_vTraction.y = motorFroce * vDir.x * 10f;
            }
        }

        // Boost needs remaining time, a dynamic body and no speed lock. A pending pause flag
        // consumes exactly one step.
        if ((m_kBoostVar.m_fBoostTime > 0.0f) && !(m_kRigidBody.isKinematic) && !m_LockSpeed)
        {
            if (m_kBoostVar.m_bPauseBoost)
            {
                m_kBoostVar.m_bPauseBoost = false;
            }
            else if (m_eContactState == CONTACTSTATE.CS_FOURWHEEL)
            {
                float fMaxSpeed = m_kBoostVar.m_fBoostMaxSpeed;
                // StartBoost without a speed stores 0, so this falls back to the vehicle's
                // extremum velocity.
                if (fMaxSpeed < 1.0f)
                {
                    fMaxSpeed = m_kPhydata.m_fextremumVelocity;
                }
                float fSpeedDifference = fMaxSpeed - GetVelocity();
                if (fSpeedDifference > 0)
                {
                    // The velocity change is the speed deficit × frame time × 2.5. Example: target
                    // 40, speed 30, dt 0.02 gives 0.5 per step, so speed closes in and never
                    // overshoots through this path.
                    Vector3 vBoostForce = GetForwardGlobal() * (fSpeedDifference * Time.deltaTime * 2.5f);
                    m_kRigidBody.AddForce(vBoostForce, ForceMode.VelocityChange);
                }
            }
        }
    }

    public float GetMotorForce(out float braketorque)
    {
        float engineForce = 0.0f;
        braketorque = 0.0f;
        engineForce = motorcontrol.GetMotorForce(m_fRPM, m_fSteering, AccelDir, 0);

        // Braking while moving forward zeroes the engine force and sets brake torque 100. Braking
        // in any other direction inverts the engine force, unless the one-shot brake is active,
        // which leaves the force as is.
        if (bBrake || m_bBreakVehicleOnce)
        {
            if (VelocityDir == ENMMOTIONDIR.ECMD_FORWARD)
            {
                braketorque = 100.0f;
                engineForce = 0.0f;
            }
            else if (!m_bBreakVehicleOnce)
            {
                braketorque = 0.0f;
                engineForce = -engineForce;
            }
        }
        // The final force is scaled by a motor factor looked up from m_fMaxVelocity.
        engineForce *= m_kPhydata.GetMotorFactor(m_fMaxVelocity);
        return engineForce;
    }

    public override Vector3 GetCurrentMotorForce()
    {
        return vTractiveForce;
    }

    public override void UpdateRunningRegion()
    {
        Vector3 pos = GetPosition();
        bool currInShallowWater = CollisionLayer.Instance.IsInShallowWater(pos);
        bool currInDeepWater = CollisionLayer.Instance.IsInDeepWater(pos);
        bool dive = false;

        // Only a change in deep-water status is acted on. Entering deep water sends a change-mode
        // message with the value 64 and the current position.
        if (InDeepWater != currInDeepWater)
        {
            if (currInDeepWater)
            {
                Debug.Log("Enter Deep");
                dive = true;
                ABMessageData messagedata = new COM_DATA();
                ((COM_DATA)messagedata).iValue = 64;
                ((COM_DATA)messagedata).vValue = pos;
                CTMessagePipeline.sendMessage(m_kUserData, EventID_Car.ID_CarChangeMode, ref messagedata);
            }
            else
            {
            }
            InDeepWater = currInDeepWater;
        }

        // Shallow-water changes only update the stored flag.
        if (InShallowWater != currInShallowWater)
        {
            if (currInShallowWater)
            {
                if (!dive)
                {
                }
            }
            else
            {
            }
            InShallowWater = currInShallowWater;
        }
    }

    /*
     * 更新车身信息,该函数输入物理系统的帧间隔时间
     */
    public override void UpdateVehicle()
    {
        // Uses the fixed step, so this must run from the physics update. State and boost are
        // refreshed before any force, so direction, RPM and boost time are current.
        float fTickTime = Time.fixedDeltaTime;
        // 处理改变状态
        UpdateVehicleState();
        //update boost time
        UpdateBoost(fTickTime);
        // 计算力
        switch (m_eRunnigMode)
        {
            case RUNNING_MDOE.RM_GROUNDRUNING:
                {
                    fLastMotorForce = 0.0f;
                    fLastBrakeForce = 0.0f;
                    // Steering is worked out from speed in degrees and converted to radians for
                    // the wheel and steering code.
                    m_fSteeringAngle = CaculateSteering(GetVelocity()) * ((float)Math.PI / 180.0f);
                    CalculateGravity(fTickTime);
                    UpdateRepulsion(fTickTime);
                    CalculateFriction(fTickTime);
                    // The motor force is scaled by MotorForceScale here only; the side-slip and
                    // bounce branches skip the scale.
                    motortorque = motoForceScale * GetMotorForce(out braketorque);
                    GroundTick(bBrake, motortorque, braketorque, fTickTime);
                    fLastMotorForce = motortorque;
                    fLastBrakeForce = braketorque;
                    TriggerForceTwistPool(fTickTime);
                    doSteering(fTickTime);
                    //同步轮子状态
                    SynchronizeWheel(m_fSteeringAngle, m_fRPM, fTickTime, VelocityDir);

                    //获取接触点的材质
                    //--将每个轮子轮流处理
                    if (m_state == RUNNINGSTATES.RS_ONEARTH)
                    {
                        // The index is advanced before use, so the first wheel checked is index 1.
                        // Each wheel's terrain is sampled once every WHEEL_COUNT steps.
                        m_WheelCount++;
                        m_WheelCount = m_WheelCount % CommonDefineClass.WHEEL_COUNT;
                        SetWheelTerrainType(m_wheelInfo[m_WheelCount].m_raycastInfo.m_groundObject);
                    }
                }
                break;
            case RUNNING_MDOE.RM_FLYING:
                {
                    // Flying applies no gravity or friction here; the kinematic fly simulator
                    // moves the body.
                    UpdateEjectMode(fTickTime, VelocityDir);
                }
                break;
            // Landing keeps the wheels straight and applies gravity; after 0.3 s UpdateLandingMode
            // returns to ground running.
            case RUNNING_MDOE.RM_LANDING:
                {
                    SynchronizeWheel(0, m_fRPM, fTickTime, VelocityDir);
                    CalculateGravity(fTickTime);
                    UpdateLandingMode(fTickTime);
                    TriggerForceTwistPool(fTickTime);
                }
                break;
            case RUNNING_MDOE.RM_FALLINGDOWN:
                {
                    SynchronizeWheel(0, m_fRPM, fTickTime, VelocityDir);
                    CalculateGravity(fTickTime);
                    UpdateFallingMode(fTickTime, VelocityDir);
                    TriggerForceTwistPool(fTickTime);
                }
                break;
            // Side slip applies gravity, friction and unscaled drive, with no steering step; the
            // collision simulator then moves the kart, and repulsion runs last.
            case RUNNING_MDOE.RM_SIDESLIP:
                {
                    CalculateGravity(fTickTime);
                    CalculateFriction(fTickTime);
                    motortorque = 0.0f;
                    braketorque = 0.0f;
                    motortorque = GetMotorForce(out braketorque);
                    GroundTick(m_bBrake, motortorque, braketorque, fTickTime);
                    
                    TriggerForceTwistPool(fTickTime);
                    UpdateSideSlipMode(fTickTime);
                    UpdateRepulsion(fTickTime);
                }
                break;
            // Bounce applies the same ground forces, then lets the bounce simulator update.
            case RUNNING_MDOE.RM_BOUNCE:
                {
                    CalculateGravity(fTickTime);
                    CalculateFriction(fTickTime);

                    motortorque = 0.0f;
                    braketorque = 0.0f;
                    motortorque = GetMotorForce(out braketorque);
                    GroundTick(m_bBrake, motortorque, braketorque, fTickTime);

                    TriggerForceTwistPool(fTickTime);
                    UpdateBounceMode(fTickTime);
                }
                break;
            default:
                break;
        }
    }
    private void UpdateVehicleState()
    {
        // The previous direction is saved before it is recomputed; Steering uses it for the
        // reverse cooldown.
        PreVelocityDir = VelocityDir;
        m_fBackwardCoolTime -= Time.deltaTime;
        //returns the velocity of the chassis
        //Velocity is a vector representing the speed and bearing travel of the rigidbody
        m_vVecGlobal = GetVecGlobal();
        vForwardDir = GetForwardGlobal();

        // Speeds of 0.1 or less count as stopped, and velocity is zeroed.
        if (m_vVecGlobal.magnitude > 0.1f)
        {
            //为前后行走做标志
            float fDir = Vector3.Dot(vForwardDir, m_vVecGlobal);
            if (fDir > 0)
            {
                VelocityDir = ENMMOTIONDIR.ECMD_FORWARD;
            }
            else
            {
                VelocityDir = ENMMOTIONDIR.ECMD_BACK;
            }
            // Speed / radius gives radians per second, and × 30 / π gives revolutions per minute.
            // Example: speed 10, radius 0.3, gear 1 gives about 318.
            m_fRPM = m_vVecGlobal.magnitude / fFrontTireRadius * 30 / 3.141592f * m_fGearRate;
        }
        else
        {
            if (m_bLockMovement)
            {
                m_vVecGlobal = Vector3.zero;
                VelocityDir = ENMMOTIONDIR.ECMD_STOP;
                if (AccelDir == ENMMOTIONDIR.ECMD_FORWARD)
                {
                    // A locked, stationary kart with throttle revs its RPM up; without throttle,
                    // RPM drops by 5000 per second down to 0.
                    m_fRPM = m_fRPM > 3000.0f ? 3000.0f : m_fRPM += 1000.0f * Time.deltaTime;
                }
                else
                {
                    m_fRPM = m_fRPM - 5000.0f * Time.deltaTime;
                    m_fRPM = m_fRPM < 0.0f ? 0.0f : m_fRPM;
                }
            }
            else
            {
                m_vVecGlobal = Vector3.zero;
                VelocityDir = ENMMOTIONDIR.ECMD_STOP;
                m_fRPM = 0;
            }
        }
        // The one-shot brake clears once speed is below 5.
        if (m_bBreakVehicleOnce && m_vVecGlobal.magnitude < 5.0f)
        {
            m_bBreakVehicleOnce = false;
        }
    }

    public override void SetKeepLiveVehicle(btVehicleBase kOther)
    {
        // The pair is registered on both vehicles' collision detectors.
        m_kCarCollisionCenter.AddKeepLivePair(kOther);
        kOther.m_kCarCollisionCenter.AddKeepLivePair(this);
    }

    //----------
    // 隐藏
    //----------
    public override void Hide()
    {
        m_bVisible = false;
        // Only the mesh renderers under car/root are turned off; the collision child is
        // deactivated so the hidden kart is not hit.
        MeshRenderer[] r = m_CenterofMassTransform.FindChild("car/root").GetComponentsInChildren<MeshRenderer>();
        foreach (var t in r)
        {
            t.enabled = false;
        }
        m_CenterofMassTransform.FindChild("collision").gameObject.SetActiveRecursively(false);
    }

    public override void Show()
    {
        m_bVisible = true;
        for (int i = 0; i < m_CenterofMassTransform.childCount; ++i)
        {
            // Every direct child is reactivated first, then the renderers. Renderers whose parent
            // carries an Effect component stay off.
            m_CenterofMassTransform.GetChild(i).gameObject.active = true;
        }

        MeshRenderer[] r = m_CenterofMassTransform.FindChild("car/root").GetComponentsInChildren<MeshRenderer>();
        foreach (var t in r)
        {
            t.enabled = true;
            if (null != t.gameObject.transform.parent && null != t.gameObject.transform.parent.GetComponent<Effect>())
                t.enabled = false;
        }

        m_CenterofMassTransform.FindChild("collision").gameObject.SetActiveRecursively(true);
    }


    /*
    * 车身的时间更新
    */
    public override void Update()
    {
        // The previous velocity is kept before refresh. A kinematic body takes velocity from the
        // fly simulator only while flying; in other kinematic modes the old value remains.
        m_vPreVelGlobal = m_vVecGlobal;
        vForwardDir = GetForwardGlobal();
        if (m_kRigidBody.isKinematic)
        {
            switch (m_eRunnigMode)
            {
                case RUNNING_MDOE.RM_FLYING:
                    {
                        m_vVecGlobal = m_Flysimulator.GetVelocity();
                        break;
                    }
                default:
                    break;
            }
        }
        else
        {
            m_vVecGlobal = m_kRigidBody.velocity;
        }
        UpdateVehicleState();
    }

    //计算车辆排斥力的
    public void UpdateRepulsion(float fTickTime)
    {
        // Checked against every other registered vehicle on the horizontal plane.
        foreach (btVehicleBase vehicle in btVehicleBase.ms_ListVehicel)
        {
            if (vehicle == this) continue;
            Vector3 vstart = GetPosition();
            Vector3 vend = vehicle.GetPosition();
            vstart = vend - vstart;
            vstart.y = 0;
            float fDis = vstart.magnitude;
            float fE = GetBody().BoundRadius + vehicle.GetBody().BoundRadius;
            // A push starts inside 90% of the summed bound radii; the 0.01 floor avoids dividing
            // by a near-zero distance.
            if ((fDis <= fE * 0.9f && fDis > 0.01f))//开始给速度加负向速度
            {
                Vector3 normalDir = -vstart / fDis;
                float fSpeed = GetVelocity();
                float fResultSpeed = 0.0f;
                float fDefSpeed = 20.0f;
                float crashModule = Mathf.Clamp(fE / fDis, 1.0f, 10.0f);
                // Push = (20 − own speed) / 20 × clamp(radii / distance, 1, 10), applied only
                // while own speed is under 20. Example: radii 2, distance 1, speed 10 gives 0.5 ×
                // 2 = 1 per step, repeated while they overlap.
                fResultSpeed = (fDefSpeed - fSpeed) / fDefSpeed * crashModule;
                if (fResultSpeed > 0)
                    m_kRigidBody.AddForce(normalDir * fResultSpeed, ForceMode.VelocityChange);
            }
        }
    }

    //----------------
    // 静止
    //----------------
    public override void EnableKinematic()
    {
        m_kRigidBody.isKinematic = true;
    }

    public override void DisableKinematic()
    {
        m_kRigidBody.isKinematic = false;
    }

    public override bool IsKinematic()
    {
        return m_kRigidBody.isKinematic;
    }

    //----------------
    // 加速
    //----------------     
    public override void StartBoost(float fTime)
    {
        m_kBoostVar.m_bBoost = true;
        m_kBoostVar.m_fBoostTime = fTime;
        // A max speed of 0 makes GroundTick use the vehicle's extremum velocity.
        m_kBoostVar.m_fBoostMaxSpeed = 0.0f;
    }

    public override void StartBoost(float fTime, float fSpeed)
    {
        m_kBoostVar.m_bBoost = true;
        m_kBoostVar.m_fBoostTime = fTime;
        m_kBoostVar.m_fBoostMaxSpeed = fSpeed;
    }

    private void UpdateBoost(float fTickTime)
    {
        // When time runs out, boost turns off and the end-of-boost flag is set, which
        // CalculateFriction then uses to slow the kart.
        if (m_kBoostVar.m_bBoost)
        {
            if (m_kBoostVar.m_fBoostTime > 0.0f)
            {
                // Counts down by frame time even though the caller passes a tick time.
                m_kBoostVar.m_fBoostTime -= Time.deltaTime;
            }
            else
            {
                m_kBoostVar.m_fBoostTime = 0.0f;
                m_kBoostVar.m_bBoost = false;
                m_kBoostVar.m_bHandleEndOfBoost = true;
            }
        }
        else
        {
            m_kBoostVar.m_fBoostTime = 0.0f;
            m_kBoostVar.m_bBoost = false;
        }
    }

    public override void StopBoost()
    {
        // Stopping early sets the same end flag, so speed above 30 is bled off.
        m_kBoostVar.m_bBoost = false;
        m_kBoostVar.m_fBoostTime = 0.0f;
        m_kBoostVar.m_bHandleEndOfBoost = true;
    }

    public override bool GetBoostMode()
    {
        return m_kBoostVar.m_bBoost;
    }
    //----------------
    // Jump
    //----------------
    // 触发跳跃平台
    private void BeginEject(Collider col, float speed)
    {
        // Ignored while a launch is already running.
        if (m_bEject)
            return;
        m_kBoostVar.m_bBoost = true;
        m_bEject = true;
        m_fFlyingTime = 0;
        m_curPlatformCollider = col;
        Vector3 vDirector = m_vVecGlobal;
        vDirector.Normalize();

        // 目前只有向前滑行时会触发kinematic
        if (VelocityDir != ENMMOTIONDIR.ECMD_FORWARD)
        {
            // When not moving forward, the launch follows the forward axis and m_bEject is cleared
            // at once, so another launch can start later.
            vDirector = vForwardDir;
            vDirector.Normalize();
            m_bEject = false;
        }
        Vector3 vEjectSpeed = vDirector * speed;
        SetVecGlobal(vEjectSpeed);
        ejectSpeed = vEjectSpeed;
        // The mode is set here as well, because SetWheelTerrainType calls this without going
        // through ChangeVehicleRunningMode. The switch to kinematic waits for UpdateEjectMode.
        m_eRunnigMode = RUNNING_MDOE.RM_FLYING;
    }

    /*
     * 更新飞行状态,其中平台也是个碰撞体,在踢出来的时候
     * 会碰撞该碰撞体.
     */
    private void UpdateEjectMode2(float fTickTime, ENMMOTIONDIR dir)
    {
        // This variant starts the fly simulator only after the platform no longer lies within 3
        // units below a point 1 above the kart.
        SimulateFlying(fTickTime, dir);

        float len = 3.0f;
        Vector3 Pos = new Vector3(0, 1.0f, 0);
        Ray ImpingentRay = new Ray(GetPosition() + Pos, Vector3.down);

        //如果已经踢出
        if (m_curPlatformCollider != null)
        {
            RaycastHit hit;
            if (!(m_curPlatformCollider.Raycast(ImpingentRay, out hit, len)))
            {
                if (m_Flysimulator.IsStarted() == false)
                {
                    if (!m_kRigidBody.isKinematic)
                    {
                        EnableKinematic();
                        m_Flysimulator.BeginSimulator(ejectSpeed);
                    }
                }
                m_fFlyingTime += Time.deltaTime;

                // The do-while(false) block lets the checks exit early with break. The kart lands
                // only once it is descending, off the ground and none of the four wheel rays hits
                // the platform within 2 units.
                do
                {
                    if (m_state == RUNNINGSTATES.RS_ONEARTH)
                        break;
                    if (m_Flysimulator.IsVelocityUp())
                        break;

                    // 同时检测前后四个轮子是否在地面上
                    Ray ImpingentRay1 = new Ray(vFrontLeft + Pos, Vector3.down);
                    Ray ImpingentRay2 = new Ray(vFrontRight + Pos, Vector3.down);
                    Ray ImpingentRay3 = new Ray(vBackLeft + Pos, Vector3.down);
                    Ray ImpingentRay4 = new Ray(vBackRight + Pos, Vector3.down);

                    bool bOn1 = m_curPlatformCollider.Raycast(ImpingentRay1, out hit, 2.0f);
                    bool bOn2 = m_curPlatformCollider.Raycast(ImpingentRay2, out hit, 2.0f);
                    bool bOn3 = m_curPlatformCollider.Raycast(ImpingentRay3, out hit, 2.0f);
                    bool bOn4 = m_curPlatformCollider.Raycast(ImpingentRay4, out hit, 2.0f);
                    if (!bOn1 && !bOn2 && !bOn3 && !bOn4)
                    {
                        ChangeVehicleRunningMode(RUNNING_MDOE.RM_LANDING, null);
                    }
                } while (false);
            }
        }
        else
        {
            // With no platform the simulator runs while on earth, and any other state triggers
            // landing.
            if (m_state == RUNNINGSTATES.RS_ONEARTH)
            {
                if (m_kRigidBody.isKinematic == false)
                {
                    EnableKinematic();
                    m_Flysimulator.BeginSimulator();
                }
                m_fFlyingTime += Time.deltaTime;
            }
            else
            {
                ChangeVehicleRunningMode(RUNNING_MDOE.RM_LANDING, null);
            }
        }
        m_Flysimulator.Update(fTickTime);
    }

    private void UpdateEjectMode(float fTickTime, ENMMOTIONDIR dir)
    {
        SimulateFlying(fTickTime, dir);

        // On the first flying step the body turns kinematic, the simulator starts from the launch
        // velocity, and a 1 s boost begins.
        if (!m_kRigidBody.isKinematic)
        {
            if (m_Flysimulator.IsStarted() == false)
            {
                EnableKinematic();
                m_Flysimulator.BeginSimulator(ejectSpeed);
                StartBoost(1.0f); //start boost at most 1s ,avoid speed too slow when less than end desired speed
            }
        }
			

        if (m_Flysimulator.IsStarted())
        {
            m_Flysimulator.Update(fTickTime);
            m_fFlyingTime += Time.deltaTime;
            // Once vertical velocity stops rising and the kart reports being on earth, it switches
            // to landing, which calls EndEject.
            if (!m_Flysimulator.IsVelocityUp() )
            {
                if (m_state == RUNNINGSTATES.RS_ONEARTH)
                {
                    ChangeVehicleRunningMode(RUNNING_MDOE.RM_LANDING, null);
                }
            }
        }
    }

    // 结束飞行状态
    private void EndEject()
    {
        m_curPlatformCollider = null;
        m_bEject = false;
        m_kBoostVar.m_bBoost = false;
        // The body returns to dynamic physics before the landing velocity is set.
        DisableKinematic();
        //计算接地点坐标
        Vector3[] vPos = new Vector3[2];
        vPos[0] = vFrontLeft;
        vPos[1] = vFrontRight;
        Vector3 vNormal = Vector3.zero;
        for (int i = 0; i < 2; i++)
        {
            vNormal += HeightMapManager.Instance.Normal(vPos[i].x, vPos[i].y, vPos[i].z);
        }
        // The landing normal is the average of the height-map normals at the two front wheels.
        vNormal /= 2.0f;
        Vector3 vDir = -Vector3.Cross(vNormal, GetRightGlobal());
        vDir.Normalize();
        // Velocity is set to m_fMaxVelocity along the ground tangent facing forward, so the kart
        // lands at full speed.
        vDir = m_fMaxVelocity * vDir;
        SetVecGlobal(vDir);
        m_Flysimulator.StopSimulator();
        NiLog.Log("End Jump !" + m_fFlyingTime);
    }

    //----------------
    // 落地
    //----------------
    private void BeginLanding()
    {
        m_fLastLandingTime = 0;
        // These LockRotation flags are all released by EndLanding.
        LockRotation(false, true, false);
    }

    private void UpdateLandingMode(float fTickTime)
    {
        m_fLastLandingTime += fTickTime;
        if (m_fLastLandingTime > 0.3f)
        {
            ChangeVehicleRunningMode(RUNNING_MDOE.RM_GROUNDRUNING, null);
        }
    }

    //结束落地状态
    private void EndLanding()
    {
        LockRotation(false, false, false);
    }

    //开始侧滑
    private void BeginSideSlip()
    {
        // These LockRotation flags are released by StopSideSlip.
        LockRotation(true, true, true);
    }

    //更新侧滑模式
    private void UpdateSideSlipMode(float fTickTime)
    {
        m_kCollsionSimulator.Update(fTickTime);
    }

    private void StopSideSlip()
    {
        LockRotation(false, false, false);
    }

    private void BeginBounce()
    {
        // ChangeVehicleRunningMode assigns the mode again after this.
        m_eRunnigMode = RUNNING_MDOE.RM_BOUNCE;
        EnableKinematic();
    }

    //更新反弹模式
    private void UpdateBounceMode(float fTickTime)
    {
        m_kBounceSimulator.Update(fTickTime);
    }

    private void StopBounce()
    {
        DisableKinematic();
        // When called from ChangeVehicleRunningMode, the target mode set afterwards overrides this
        // ground mode.
        m_eRunnigMode = RUNNING_MDOE.RM_GROUNDRUNING;
    }

    private void BeginFalling()
    {
        // The guard only stops direct repeat calls. Through ChangeVehicleRunningMode, EndFalling
        // first resets the mode, so falling to falling restarts the simulator.
        if (m_eRunnigMode == RUNNING_MDOE.RM_FALLINGDOWN)
        {
            //already falling,return
            return;
        }
        m_eRunnigMode = RUNNING_MDOE.RM_FALLINGDOWN;
        m_kFallingSimulator.Begin();
    }

    private void UpdateFallingMode(float fTickTime, ENMMOTIONDIR dir)
    {
        m_kFallingSimulator.Update(fTickTime);
    }

    private void EndFalling()
    {
        m_eRunnigMode = RUNNING_MDOE.RM_GROUNDRUNING;
    }

    private ENMTERRAIN_TYPE UpdateTerrainEffect(Collider col)
    {
        // A null collider gives no terrain type.
        if (col == null)
        {
            return ENMTERRAIN_TYPE.ETT_NONE;
        }

        string n = col.tag;
        ENMTERRAIN_TYPE type = ENMTERRAIN_TYPE.ETT_NONE;
        // The jump-platform tag is checked before water, so a platform over water still counts as
        // a platform.
        if (n.Equals("JumpPlatform"))
        {
            type = ENMTERRAIN_TYPE.ETT_BOOSTPLATFORM;
            return type;
        }
        //检查车的中央位置是否碰上了水体
        Vector3 vStart = GetPosition() + (m_kPhydata.fVehicleHeight) * GetUpGlobal();
        Vector3 vDown = -GetUpGlobal();
        Vector3 vHitWater;
        bool bHitDeep = CollisionLayer.Instance.CheckHitDeepWater(vStart, vDown, out vHitWater);
        if (bHitDeep)
        {
            type = ENMTERRAIN_TYPE.ETT_DEEPWATER;
            return type;
        }
        // Only this shallow check stores its hit point in m_vCurWaterPoint, the value later sent
        // with the deep-water mode message.
        bool bHitShallow = CollisionLayer.Instance.CheckHitShallowWater(vStart, vDown, out m_vCurWaterPoint);
        if(bHitShallow)
        {
            type = ENMTERRAIN_TYPE.ETT_WATER;
            return type;
        }
        // Other tags give no terrain type.
        if (n.Equals("Sand"))
        {
            type = ENMTERRAIN_TYPE.ETT_SAND;
        }
        else if (n.Equals("Grass"))
        {
            type = ENMTERRAIN_TYPE.ETT_GRASS;
        }
        return type;
    }

    public void SetWheelTerrainType(Collider collider)
    {
        ENMTERRAIN_TYPE oldType = GroundedType;
        ENMTERRAIN_TYPE newType = UpdateTerrainEffect(collider);
        GroundedType = newType;
        // A launch needs the TriggerPlatform flag and no running eject. Clearing the flag allows
        // one launch per arming, at the fixed platform speed.
        if ((GroundedType == ENMTERRAIN_TYPE.ETT_BOOSTPLATFORM) && TriggerPlatform && !m_bEject)
        {
            TriggerPlatform = false;
            ABMessageData messagedata = new COM_DATA();
            ((COM_DATA)messagedata).iValue = 0;
            CTMessagePipeline.sendMessage(m_kUserData, EventID_Car.chgMode, ref messagedata);
            BeginEject(collider, CommonDefineClass.THIRTYNINE);
        }
        // Terrain messages are sent only when the type changes.
        if (oldType == GroundedType)
        {
            return;
        }
        ABMessageData resultdata = new COM_DATA();
        ((COM_DATA)resultdata).iValue = (int)GroundedType;
        CTMessagePipeline.sendMessage(m_kUserData, EventID_Car.ID_CarChangeTerrain, ref resultdata);
        switch (GroundedType)
        {
            // Entering deep water also sends a change-mode message with the water point, but only
            // while the body is dynamic.
            case ENMTERRAIN_TYPE.ETT_DEEPWATER:
                {
                    //exclude role swith or between role and singlecopyrole ,eliminate this case which data state is triggered before
                    if (!m_kRigidBody.isKinematic)//start swim and not before
                    {
                        ((COM_DATA)resultdata).iValue = (int)GroundedType;
                        ((COM_DATA)resultdata).vValue = m_vCurWaterPoint;
                        CTMessagePipeline.sendMessage(m_kUserData, EventID_Car.ID_CarChangeMode, ref resultdata);
                    }
                    break;
                }
            case ENMTERRAIN_TYPE.ETT_BOOSTPLATFORM:
                {
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    public override bool GetShiftMode()
    {
        return false;
    }

    public override void ChangeVehicleRunningMode(RUNNING_MDOE eMode, object data)
    {
        // The current mode's end step runs before the new mode's begin step.
        switch (m_eRunnigMode)
        {
            case RUNNING_MDOE.RM_FLYING:
                {
                    EndEject();//结束飞行
                    break;
                }
            case RUNNING_MDOE.RM_LANDING:
                {
                    EndLanding();//结束落地
                    break;
                }
            case RUNNING_MDOE.RM_BOUNCE:
                {
                    StopBounce();
                    break;
                }
            case RUNNING_MDOE.RM_FALLINGDOWN:
                {
                    EndFalling();
                    break;
                }
            case RUNNING_MDOE.RM_SIDESLIP:
                {
                    StopSideSlip();
                    break;
                }
            default:
                break;
        }

        switch (eMode)
        {
            case RUNNING_MDOE.RM_BOUNCE:
                {
                    BeginBounce();
                    break;
                }
            case RUNNING_MDOE.RM_FALLINGDOWN:
                {
                    BeginFalling();
                    break;
                }
            case RUNNING_MDOE.RM_FLYING:
                {
                    // With a platform collider the launch uses the platform speed constant;
                    // without one it keeps the current speed.
                    Collider col = data as Collider;
                    float fspeed = CommonDefineClass.THIRTYNINE;
                    if (col == null)
                    {
                        fspeed = GetVelocity();
                    }
                    BeginEject(col, fspeed);//开始飞行
                    break;
                }
            case RUNNING_MDOE.RM_GROUNDRUNING:
            // Ground running and ground jump have no begin step.
            case RUNNING_MDOE.RM_GROUNDJUMP:
                {
                    break;
                }
            case RUNNING_MDOE.RM_LANDING:
                {
                    BeginLanding();
                    break;
                }
            case RUNNING_MDOE.RM_SIDESLIP:
                {
                    BeginSideSlip();
                    break;
                }
            default:
                {
                    break;
                }
        }
        // The mode is assigned last, so it overrides any mode set inside the begin and end
        // methods.
        m_eRunnigMode = eMode;
    }

    public override void OnGUI()
    {
    }

    public override void OnDrawGizmos()
    {
        base.OnDrawGizmos();
    }
}
