/*
 * Simulates a four-wheeled car on top of a rigid body. Update reads the current velocity and
 * derives the direction of travel and the engine RPM. UpdateVehicle steps by Time.fixedDeltaTime
 * and switches on the running mode: it applies gravity, friction, traction, braking and boost
 * forces itself, or hands the tick to the flying, landing, falling, side-slip or bounce
 * simulators. Steering and AISteeringNew only store driver input, which later ticks consume. Mode
 * changes go through ChangeVehicleRunningMode, which runs the current mode's end step before the
 * new mode's begin step, and wheel terrain reports through SetWheelTerrainType can start an eject
 * or end a drift.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Members such as m_kRigidBody, m_eRunnigMode, m_state, m_kBoostVar and the static vehicle list
/// ms_ListVehicel are not declared here and come from btVehicleBase. This class builds the chassis,
/// suspension, collision and mode simulators around that base.
/// </summary>
public class Vehicle : btVehicleBase
{
    public  ChassisSimulator      chassis;             // 车辆悬挂模拟对象
    public  Suspension            m_suspension;        // 悬挂
    public CollisionHandler        m_colHandler;       // 碰撞处理对象
    public  MotorControl          motorcontrol;        // 油门系统
    /// <summary>
    /// Overwritten from chassis.vForwardDir at the start of every Update. It decides forward or
    /// backward travel and sets the axis of rolling friction and the slope-gravity correction.
    /// </summary>
    public Vector3                vForwardDir = Vector3.zero;       // 车辆Z轴正方向的单位向量世界坐标系
    public Vector3                vLFWheelPosition;    // 左前轮的位置世界坐标系
    public Vector3                vRFWheelPosition;    // 右前轮的位置
    public Vector3                vRRWheelPosition;    // 右后轮的位置
    public Vector3                vLRWheelPosition;    // 左后轮的位置
    public Vector3                vMassCenter;         // 车辆的质心位置世界坐标系
    public Vector2                FrontSize = new Vector2(0.5f, 0.68f);
    public Vector2                RearSize = new Vector2(0.63f, 0.5f);
    /// <summary>
    /// Zeroed at the start of each UpdateVehicle and again in GroundTick. It is set only when
    /// traction is applied, so it reads zero on any tick without a driving force.
    /// </summary>
    public Vector3                vTractiveForce = Vector3.zero;    // 牵引力
    /// <summary>
    /// Written by CaculateAirFriction each time CalculateFriction runs, and zeroed at the start of
    /// each UpdateVehicle.
    /// </summary>
    public Vector3                AirFriction = Vector3.zero;       // 空力阻力
    /// <summary>
    /// Sum of rolling friction, material friction and the coasting deceleration recorded by
    /// CalculateFriction. ModifyTorque reads its magnitude during a drift, and GetAccelate reads
    /// the vector.
    /// </summary>
    public Vector3                vGroundFriction = Vector3.zero;   // 地面阻力
    /// <summary>
    /// One-shot torque request. When non-zero, the next traction step in GroundTick pushes at the
    /// front axle midpoint along the chassis right axis, scaled by this value and the motor force,
    /// and then resets the field to 0.
    /// </summary>
    public int m_bEnableForceRot = 0;

    public VehicleShift m_kShift;   // 漂移的相关信息


    /// <summary>
    /// Traction multiplier for holding the car at fLimitSpeed. It falls by 1 per second while speed
    /// is at or above the limit, has a floor of 0.1, and snaps back to 1 as soon as speed drops
    /// more than 0.02 below the limit.
    /// </summary>
    private float fTopSpeedLimitCoeff = 1.0f;

    /// <summary>
    /// Seconds left in a traction lockout. GroundTick starts it at 0.25 s whenever the required
    /// wheel contacts are missing and also drops maxAngularVelocity to 0.5. Traction resumes only
    /// after the count reaches exactly 0, which also restores 1.8.
    /// </summary>
    private  float                fLockTime;           // x轴旋转限制
    /// <summary>
    /// Used as mass * 9.8 * coefficient per unit of forward speed. For example, 1000 kg at 10 m/s
    /// forward gives 1000 * 9.8 * 0.02 * 10 = 1960 N of rolling resistance.
    /// </summary>
    public float fRollingCoefficient = 0.02f;           // 滚动阻力系数
    public float fBumpAngle = 10;
    private float m_fCurScaleFactore = 1.0f;            // 思路:将车辆的缩放系数乘以这个系数得到新的offset值,在CaculateSteering()函数中修改
    

    // 挪车的时候的倒车冷却
    private float m_fBackwardCoolTime = 0.0f;
    protected float m_fLastMotorForce = 0;       // 上一个逻辑计算周期的动力大小，在下一个周期的时候计算动能变化的话需要记录这个值。
    protected float m_fLastBrakeForce = 0;       // 上一个逻辑计算周期的刹车扭力大小。
    protected float m_fFlyingTime = 0;           // 记录起飞的时间。
    /// <summary>
    /// Platform collider stored by BeginEject and cleared by EndEject. It is null when the flying
    /// mode was entered without a platform.
    /// </summary>
    protected Collider m_curPlatformCollider;
    public FlySimulator m_Flysimulator;         // 飞天模拟对象。
    /// <summary>
    /// Head, tail and body colliders are looked up lazily by EnableWallCollider under the
    /// "collision" child and then cached here.
    /// </summary>
    public Collider cHead;
    public Collider cTail;
    public Collider cBody;
    private Vector3 ejectSpeed = Vector3.zero;   // 记录弹射的时候的初始速度。

    /// <summary>
    /// Seconds spent in landing mode. Once it passes 0.3, UpdateLandingMode switches back to ground
    /// running.
    /// </summary>
    private float m_fLastLandingTime = 0;        // 记录降落的时间。
    private FallingSimulator m_kFallingSimulator;  // 降落地面模拟
    /// <summary>
    /// While set, GroundTick applies no traction. A stopped car then revs its RPM and heats its
    /// tires from throttle or brake input instead of moving.
    /// </summary>
    private bool m_bLockMovement;

    /// <summary>
    /// Kept at zero or above. It rises by 10 per second while movement is locked and the throttle
    /// or brake is held, and otherwise falls by 10 per second.
    /// </summary>
    public float m_fTireTemperature;

    /// <summary>
    /// Last pose angles saved while the pose was unlocked. UpdateVehiclePose restores them on every
    /// tick while m_bLockPose is set.
    /// </summary>
    private float m_fPreYaw;
    private float m_fPrePitch;
    private float m_fPreBank;

    
    private bool m_bLockPose;
    /// <summary>
    /// Guards BeginEject against re-entry. It is cleared by EndEject, or at once when an eject
    /// starts while the car is not moving forward.
    /// </summary>
    private bool m_bEject;
    /// <summary>
    /// Unit direction of the last traction force. OnDrawGizmos draws it and then clears it, so the
    /// line only shows when traction was applied since the last draw.
    /// </summary>
    Vector3 curForce = Vector3.zero;

    // 构造函数
    public Vehicle(VehicleData phydata, Transform bodyTransform, Transform lFrontWheel, Transform rFrontWheel, Transform lRearWheel, Transform rRearWheel, EnmCollisionLayer clLayer, CollisionCallback callback)
        : base(phydata, bodyTransform, lFrontWheel, rFrontWheel, lRearWheel, rRearWheel)
    {
        m_bVisible = true;
        GroundedType = ENMTERRAIN_TYPE.ETT_NONE;

        // The chassis owns the wheel colliders and the corner and axle positions that the pose,
        // traction and terrain code reads later.
        chassis = new ChassisSimulator(wheels, fFrontTireRadius, fRearTireRadius, fSpring, fsuspensionDistance,
                                                bodyTransform.gameObject, this, m_kPhydata);
        m_kCompositeCollider = new BodyComponent(bodyTransform.gameObject, this, clLayer, callback);

        m_kCarCollisionCenter = new CarCollisionDetection();
        m_kCarCollisionCenter.Init(m_kCompositeCollider, callback, this);

        motorcontrol = new MotorControl(m_kPhydata);

        m_kShift = new VehicleShift(this);
        // The cast yields null when the callback is not a Car. SetWheelTerrainType handles that
        // case by always breaking a drift on grass or sand.
        m_kShift.m_carModel = callback as Car;
        m_kShift.SetPhyXData(phydata);
        m_Flysimulator = new FlySimulator(this);
        m_kFallingSimulator = new FallingSimulator(this);
        m_kCollsionSimulator = new VehicleCollisionSimulator(this);
        m_kBounceSimulator = new BounceSimulator(this);

        // The suspension is added as a component on the body object, so it lives on that
        // GameObject. Landing, flying and bounce lock and unlock it through this reference.
        m_suspension = bodyTransform.gameObject.AddComponent<Suspension>();
        m_suspension.Init(this, m_fMass);

        // The same 1.8 cap is restored by GroundTick when a traction lockout ends. The lockout
        // lowers it to 0.5 in the meantime.
        m_kRigidBody.maxAngularVelocity = 1.8f;

         Flag_ProccessCarToFenceEx = false;
         Flag_ProccessCarToTreeAndBox = false;
    }


    /// <summary>
    /// Calls StopWheelDistanceVisual on the chassis wheels at indices 0 to 3. The loop assumes the
    /// chassis has at least four wheels.
    /// </summary>
    public void StopWheelDistanceVisual()
    {
        for (int i = 0; i < 4; ++i)
        {
            chassis.Nxwheels[i].StopWheelDistanceVisual();
        }
    }

    // 重置
    public override void Uninit()
    {
        // Removing this vehicle from the shared list stops other vehicles' UpdateRepulsion from
        // pushing against it after teardown.
        ms_ListVehicel.Remove(this);

        m_kCarCollisionCenter.Unint();  
        chassis.Uninit();
        
        m_kCompositeCollider.Uninit();

        base.Uninit();
    }

    // 更新车辆的位置
    private void UpdateVehiclePose()
    {
        // AdjustVehiclePose returns false on every path, so this early return is never taken and
        // the angle clamping below always runs. AdjustVehiclePose still updates m_eLockMotion on
        // each call.
        if (AdjustVehiclePose()) return;
        // eulerAngles reports each angle in 0 to 360. The clamps below keep pitch and bank within
        // 80 degrees of level on either side. For example, 250 becomes 280, 100 becomes 80, and
        // 300 or 30 stay unchanged. A value of exactly 180 matches neither branch and passes
        // through.
        Vector3 angle = m_CenterofMassTransform.rotation.eulerAngles;
        m_fYaw = angle.y;
        m_fPitch = angle.x;
        m_fBank = angle.z;
        if (m_fBank > 180.0f)
        {
            m_fBank = Mathf.Clamp(m_fBank, 280.0f, 360.0f);
        }
        if (m_fBank < 180.0f)
        {
            m_fBank = Mathf.Clamp(m_fBank, 0.0f, 80.0f);
        }

        if (m_fPitch > 180.0f)
        {
            m_fPitch = Mathf.Clamp(m_fPitch, 280.0f, 360.0f);
        }
        if (m_fPitch < 180.0f)
        {
            m_fPitch = Mathf.Clamp(m_fPitch, 0.0f, 80.0f);
        }

        // While the pose is locked, the saved angles are written back, so the body keeps its last
        // unlocked orientation. When unlocked, the clamped angles are saved and applied, which
        // also takes any clamping into effect on the transform.
        if (m_bLockPose)
        {
            m_fYaw = m_fPreYaw;
            m_fPitch = m_fPrePitch;
            m_fBank = m_fPreBank;
            m_CenterofMassTransform.rotation = Quaternion.Euler(m_fPitch, m_fYaw, m_fBank);
        }
        else
        {
            m_fPreYaw = m_fYaw;
            m_fPrePitch = m_fPitch;
            m_fPreBank = m_fBank;
            m_CenterofMassTransform.rotation = Quaternion.Euler(m_fPitch, m_fYaw, m_fBank);
        }
    }

    // 根据车头和车尾的高度算出车辆的坡度
    private bool AdjustVehiclePose()
    {

        // Without a valid height map, nothing is changed and m_eLockMotion keeps its previous
        // value.
        if (!HeightMapManager.Instance.bValidate) return false;

        // Corner order is front-left, front-right, back-right, back-left. Only the first two
        // normals are used below, to get the terrain normal under the front axle.
        Vector3[] canReg = new Vector3[4] {
        chassis.vFrontLeft,chassis.vFrontRight,chassis.vBackRight,chassis.vBackLeft
        };
        Vector3[] vNormal = new Vector3[4];
        float[] fDis = new float[4];
        float fMinDis = 10.0f;
        for (int i = 0; i < 4; ++i)
        {
            float CanHeight = HeightMapManager.Instance.Height(canReg[i].x, canReg[i].z);
            fDis[i] = canReg[i].y - CanHeight;
            fMinDis = Mathf.Min(fMinDis, fDis[i]);

            vNormal[i] = HeightMapManager.Instance.Normal(canReg[i].x, canReg[i].y, canReg[i].z);
        }

        Vector3 forward = (vNormal[0] + vNormal[1]) / 2f;
        forward.Normalize();

        // An angle above 120 degrees between the chassis forward axis and the front terrain normal
        // means the nose points more than 30 degrees into the surface. While on the ground, motion
        // is then locked to the Z axis. Any other case clears the lock.
        float fAngle = Vector3.Angle(chassis.GetForwardGlobal(), forward);
        if (fAngle > 120.0f && m_state == RUNNINGSTATES.RS_ONEARTH)
        {
            m_eLockMotion = ENMLOCKMOTION.ELM_MOVE_ZAXIS;
        }
        else
        {
            m_eLockMotion = ENMLOCKMOTION.ELM_LOCKNONE;
        }
        
        return false;
    }
    // 显示、隐藏以及点火和交车
    public override void Hide()
    {
        m_bVisible = false;
        GroundedType = ENMTERRAIN_TYPE.ETT_NONE;
        chassis.DisableWheels();

        // Only the MeshRenderers under "car/root" are switched off, and the "collision" subtree is
        // deactivated. Other children stay active, which is why Show turns every direct child back
        // on first.
        MeshRenderer[] mr = m_CenterofMassTransform.FindChild("car/root").GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < mr.Length; ++i)
        {
            mr[i].enabled = false;
        }
        m_CenterofMassTransform.FindChild("collision").gameObject.SetActiveRecursively(false);
    }

    public override void Show()
    {
        m_bVisible = true;
        // Activates every direct child before re-enabling the renderers and collision, undoing any
        // deactivation made while hidden.
        for (int i = 0; i < m_CenterofMassTransform.childCount; i++)
        {
            m_CenterofMassTransform.GetChild(i).gameObject.active = true;
        }

        chassis.EnableWheels();

        MeshRenderer[] mr = m_CenterofMassTransform.FindChild("car/root").GetComponentsInChildren<MeshRenderer>();
        for (int i =0; i< mr.Length; ++i )
        {
            mr[i].enabled = true;
        }
        m_CenterofMassTransform.FindChild("collision").gameObject.SetActiveRecursively(true);
    }

    public override bool CheckCanDriveNow()
    {
        // While the car-to-car collision simulation runs, input is accepted even in the air.
        // Otherwise the car can be driven whenever it is not airborne.
        if (m_kCarCollisionCenter.IsSimulating())
        {
            return true;
        }
        return m_state != RUNNINGSTATES.RS_INAIR;
    }


    public override void Update()
    {
        // The previous velocity is kept before it is replaced, so the base class can compare the
        // two ticks.
        m_vPreVelGlobal = m_vVecGlobal;

        vForwardDir = chassis.vForwardDir;

        // A kinematic body reports no useful velocity. In flying mode the fly simulator supplies
        // it, and in other kinematic modes m_vVecGlobal keeps its last value.
        if (this.m_kRigidBody.isKinematic)
        {
            switch (m_eRunnigMode)
            {
                case RUNNING_MDOE.RM_FLYING: //弹射状态下手动模拟速度
                    m_vVecGlobal = m_Flysimulator.GetVelocity();
                    break;
            }
        }
        else
        {
            m_vVecGlobal = this.m_kRigidBody.velocity;
        }

        // The spherical companion collider is moved to the current position before the state
        // update, so later collision checks in the tick see the new position.
        m_kCompositeCollider.SynchronousSpherebuddy(GetPosition());

        UpdateVehicleState();

        vMassCenter = m_kRigidBody.worldCenterOfMass;
    }

    /// <summary>
    /// The motor control returns a force from RPM, steering and throttle direction. Braking while
    /// moving forward gives brake torque 100 and no drive. Braking while stopped or reversing
    /// negates the force to drive backwards, unless the one-shot break is set, in which case the
    /// force stays as it is. The result is scaled by the vehicle data's factor for m_fMaxVelocity.
    /// </summary>
    public float GetMotorForce(out float braketorque)
    {
        float motorF = 0;
        braketorque = 0;
        motorF = motorcontrol.GetMotorForce(m_fRPM, m_fSteering, AccelDir, 0);

        if (m_bBrake || m_bBreakVehicleOnce)
        {
            if (VelocityDir == ENMMOTIONDIR.ECMD_FORWARD)
            {
                braketorque = 100;
                motorF = 0;
            }
            else if (!m_bBreakVehicleOnce)
            {
                braketorque = 0;
                motorF = -motorF;
            }
        }
        motorF *= m_kPhydata.GetMotorFactor(m_fMaxVelocity);
        return motorF;
    }

    // 获取牵引力由外部进行赋值的时候调用
    public override Vector3 GetCurrentMotorForce()
    {
        return vTractiveForce;
    }


    // 验证物理参数是否有问题（当BUFFER掉落虚空的时候）
    private void ValidatePhysicsParam()
    {
        // Caps the falling speed at 100 m/s and writes the value back to the body, so a car that
        // drops far does not gather an unbounded downward velocity.
        if (m_vVecGlobal.y < -100)
        {
            m_vVecGlobal.y = -100;
            SetVecGlobal(m_vVecGlobal);
        }
    }


    // 更新车辆状态
    public override void UpdateRunningRegion()
    {
        // Shallow and deep water are tested at the current position. A message goes out only on
        // entering deep water. Leaving deep water, or any shallow-water change, just updates the
        // stored flags.
        Vector3 vPosition = GetPosition();
        bool bInShallowWater = CollisionLayer.Instance.IsInShallowWater(vPosition);
        bool bInDeepWater = CollisionLayer.Instance.IsInDeepWater(vPosition);

        if (InDeepWater != bInDeepWater)
        {
            if (bInDeepWater)
            {
                Debug.Log("Enter Deep");
                
                ABMessageData msgData = new COM_DATA();
                ((COM_DATA)msgData).iValue = 64;
                ((COM_DATA)msgData).vValue = vPosition;
                CTMessagePipeline.sendMessage(m_kUserData, EventID_Car.ID_CarChangeMode, ref msgData);

            }
            InDeepWater = bInDeepWater;
        }   
        if (InShallowWater != bInShallowWater)
        {
            InShallowWater = bInShallowWater;
        }
    }

    // 更新车辆
    public override void UpdateVehicle()
    {
        // 清空记录容器
        vTractiveForce = Vector3.zero;
        // These records are cleared every tick, so modes that skip friction or traction leave them
        // at zero for GetAccelate.
        AirFriction = Vector3.zero;
        vGroundFriction = Vector3.zero;

        float fTickTime = Time.fixedDeltaTime;

        // The boost timer is updated before the mode step, so a boost that expires this tick no
        // longer counts as active in the coasting check of CalculateFriction.
        UpdateBoost(fTickTime);

        // A drift can only continue while ground-running and free to move. Any other mode, or a
        // movement lock, ends it before the mode step.
        if (m_eRunnigMode != RUNNING_MDOE.RM_GROUNDRUNING)
        {
            if (m_kShift.IsShiftMode())
            {
                m_kShift.BreakShift();
            }
        }

        if (GetLockMovement())
        {
            if (m_kShift.IsShiftMode())
            {
                m_kShift.BreakShift();
            }
        }

        switch (m_eRunnigMode)
        {
            case RUNNING_MDOE.RM_GROUNDRUNING:
                // Ground-running order: clamp the fall speed, steer and sync the wheels, run the
                // suspension and drift update, then apply gravity, repulsion and friction before
                // traction. Traction runs after friction because a drift's ModifyTorque reads the
                // friction magnitude just recorded.
                ValidatePhysicsParam();

                // 重置最后一帧的刹车力和牵引力
                m_fLastMotorForce = 0;
                m_fLastBrakeForce = 0;

                // 获取最终的转向角度
                float finalSteering = CaculateSteering(m_vVecGlobal.magnitude);

                // 有可能需要强制进行反向转动
                if (m_bBreakVehicleOnce )
                {
                    m_fSteering = finalSteering = 0.0f;
                }

                if ( m_kShift.IsShiftMode() )
                {
                    finalSteering = m_kShift.AdjustShiftSteering(m_fSteering, finalSteering);
                }
                
                chassis.SynchronizeWheel(finalSteering, m_fRPM, fTickTime, VelocityDir);
                chassis.SimpleHarmonicVibration(fTickTime);


                // 悬挂模拟
                m_suspension.Simulate(fTickTime);
                // 更新漂移状态
                m_kShift.UpdateShift();
            

                // 1.更新地心引力
                UpdateGravity(fTickTime);
                // 2.更新推拉力
                UpdateRepulsion(fTickTime);
                // 3.更新地面阻力
                CalculateFriction(fTickTime);
                // 4.更新牵引力和刹车力
                float motorForce = 0;
                float fbrake = 0;
                motorForce = GetMotorForce(out fbrake);
                // Torque flag 1 scales the drive by fBigTorqueScale and flag 2 by
                // fSmallTorqueScale. Any other value leaves it unchanged.
                if ( m_CarTorqueFlag == 1 )
                {
                    motorForce *= m_kPhydata.fBigTorqueScale;
                }
                else if (m_CarTorqueFlag == 2)
                {
                    motorForce *= m_kPhydata.fSmallTorqueScale;
                }
                if (m_kShift.IsShiftMode() )
                {
                    motorForce = m_kShift.ModifyTorque(motorForce, vGroundFriction.magnitude);
                }

                GroundTick(m_bBrake, motorForce, fbrake, fTickTime);

                // 记录最后一帧的数据，在弹射状态的时候这两个数据交给弹射状态的计算动能的函数处理
                m_fLastMotorForce = motorForce;
                m_fLastBrakeForce = fbrake;

                TriggerForceTwistPool(fTickTime);

                break;
            case RUNNING_MDOE.RM_FLYING:
                // Flying bypasses the force pipeline completely. Motion comes from the fly
                // simulator while the body is kinematic.
                UpdateEjectMode( fTickTime, VelocityDir);
                break;
            case RUNNING_MDOE.RM_LANDING:
                ValidatePhysicsParam();
                // Landing and falling sync the wheels with zero steering, so the wheels spin with
                // the RPM but do not turn.
                chassis.SynchronizeWheel(0, m_fRPM, fTickTime, VelocityDir);
                m_suspension.Simulate(fTickTime);
                UpdateGravity(fTickTime);
                UpdateLandingMode( fTickTime);

                TriggerForceTwistPool(fTickTime);
                break;
            case RUNNING_MDOE.RM_FALLINGDOWN:
                // 不做任何处理就不会前进了。
                chassis.SynchronizeWheel(0, m_fRPM, fTickTime, VelocityDir);
                UpdateGravity(fTickTime);
                UpdateFallingMode(fTickTime, VelocityDir);
                TriggerForceTwistPool(fTickTime);
                break;
            case RUNNING_MDOE.RM_SIDESLIP:
                // 更新地心引力
                UpdateGravity(fTickTime);
                // 更新地面阻力
                CalculateFriction(fTickTime);
                // 更新牵引力和刹车力
                motorForce = 0;
                fbrake = 0;
                motorForce = GetMotorForce(out fbrake);
                GroundTick(m_bBrake, motorForce, fbrake, fTickTime);

                m_fLastMotorForce = motorForce;
                m_fLastBrakeForce = fbrake;

                TriggerForceTwistPool(fTickTime);

                UpdateSideSlipMode(fTickTime);

                UpdateRepulsion(fTickTime);
                break;
            // Bounce runs the ground forces as well, but the car is kinematic during this mode, so
            // the bounce simulator's update drives the motion.
            case RUNNING_MDOE.RM_BOUNCE:
                // 更新地心引力
                UpdateGravity(fTickTime);
                // 更新地面阻力
                CalculateFriction(fTickTime);
                // 更新牵引力和刹车力
                motorForce = 0;
                fbrake = 0;
                motorForce = GetMotorForce(out fbrake);
                GroundTick(m_bBrake, motorForce, fbrake, fTickTime);

                m_fLastMotorForce = motorForce;
                m_fLastBrakeForce = fbrake;

                TriggerForceTwistPool(fTickTime);

                UpdateBounceMode(fTickTime);
                break;
        }

        // 5.更新车辆姿态
        UpdateVehiclePose();

        //6.更新车辆的运行环境
        UpdateRunningRegion();


        // Only for a dynamic body: a yaw rate above 1.78 rad/s (positive y only) is cut to 1 and
        // angular drag is raised to 1. Otherwise drag returns to 0.05. The check runs after all
        // forces of the tick are added.
        if (!this.m_kRigidBody.isKinematic)
        {
            if (this.m_kRigidBody.angularVelocity.y > 1.78f)
            {
                Vector3 vv = m_kRigidBody.angularVelocity;
                vv.y = 1.0f; 
                this.m_kRigidBody.angularVelocity = vv;
                this.m_kRigidBody.angularDrag = 1.0f;
            }
            else
            {
                this.m_kRigidBody.angularDrag = 0.05f;
            }
        }


    }

    // 获取最终对象的4个轮子的位置信息

    public override Vector3 GetwheelsPosition(int idx)
    {
        // Index 0 to 3 into the chassis wheel list. MoveToGround treats indices 0 and 1 as front
        // wheels and 2 and 3 as rear wheels.
        return chassis.Nxwheels[idx].GetPosition();
    }

    public override bool MoveToGround(Vector3 vPos)
    {
        // 1. 设置水平坐标，判断垂直方向是否有碰撞
        Vector3 vStart = vPos;
        // Casting down from 100 units above the target finds the ground even when the given point
        // is below it. Returns false and leaves the car unmoved if nothing is hit.
        vStart.y += 100.0f;
        Vector3 vNormal, vHitPoint;
        if (!CollisionLayer.Instance.VerticalIntersectHitPosition(vStart, out vNormal, out vHitPoint))
        {
            return false;
        }

        // 2.设置当前的实际布偶信息 调整为判断后的高度
        SetPosition(vHitPoint);

        // 3.获取四个轮子的World坐标
        Vector3 WorldWheel0 = GetwheelsPosition(0);
        Vector3 WorldWheel1 = GetwheelsPosition(1);
        Vector3 WorldWheel2 = GetwheelsPosition(2);
        Vector3 WorldWheel3 = GetwheelsPosition(3);
        Vector3 vDown = Vector3.down;
        // Each wheel ray starts 10 units above the wheel and reaches 30 units down. A miss falls
        // back to the wheel's own position, which gives that wheel a height difference of minus
        // its tire radius.
        Vector3 vStartAdjust = -vDown * 10.0f;

        // 4.四个轮子作为出发点计算到地面的距离（误差值为30m）
        Vector3 hitNormal0;
        Vector3 hitPos0;

        bool bResult0 = CollisionLayer.Instance.RaycastDistancetoGround(WorldWheel0 + vStartAdjust, vDown, 30.0f, out hitNormal0, out hitPos0);

        hitPos0 = bResult0 ? hitPos0 : WorldWheel0;

        Vector3 hitNormal1;
        Vector3 hitPos1;
        bool bResult1 = CollisionLayer.Instance.RaycastDistancetoGround(WorldWheel1 + vStartAdjust, vDown, 30.0f, out hitNormal1, out hitPos1);

        hitPos1 = bResult1 ? hitPos1 : WorldWheel1;

        Vector3 hitNormal2;
        Vector3 hitPos2;
        bool bResult2 = CollisionLayer.Instance.RaycastDistancetoGround(WorldWheel2 + vStartAdjust, vDown, 30.0f, out hitNormal2, out hitPos2);


        hitPos2 = bResult2 ? hitPos2 : WorldWheel2;

        Vector3 hitNormal3;
        Vector3 hitPos3;
        bool bResult3 = CollisionLayer.Instance.RaycastDistancetoGround(WorldWheel3 + vStartAdjust, vDown, 30.0f, out hitNormal3, out hitPos3);

        hitPos3 = bResult3 ? hitPos3 : WorldWheel3;

        // 5.计算距离的差值分别为两两距离的高度差

        float fDiff0 = WorldWheel0.y - hitPos0.y - chassis.fFrontTireRadius;
        float fDiff1 = WorldWheel1.y - hitPos1.y - chassis.fFrontTireRadius;
        float fDiff2 = WorldWheel2.y - hitPos2.y - chassis.fRearTireRadius;
        float fDiff3 = WorldWheel3.y - hitPos3.y - chassis.fRearTireRadius;

        // 6.取得最小的高度差 作为最后偏移
        float fMinDifference = Mathf.Min(fDiff0, fDiff1);
        fMinDifference = Mathf.Min(fMinDifference, fDiff2);
        fMinDifference = Mathf.Min(fMinDifference, fDiff3);

        // 7.移动最小高度差
        vHitPoint += fMinDifference * vDown;
        SetPosition(vHitPoint);
        return true;
    }

    // 向NX Wheel中添加扭力
    void GroundTick(bool handBrake, float motorFroce, float braketorque, float timestamp)
    {
        int numsOfGroundedWheels;
        // Only grounded wheels get the brake torque and add their ground normal. The average
        // starts from Vector3.up, so it stays defined with no wheel grounded. Because the vector
        // is normalized after the cross product, only its direction matters.
        WheelCollider[] nxwheels = chassis.GetWheels(out numsOfGroundedWheels);       // 获取在地上的轮子
        int groudedNums = 0;

        Vector3 vTotalNormal = Vector3.up;
   
        for (int i = 0; i < 4; i++)
        {
            
            if (nxwheels[i].isGrounded)
            {
                groudedNums++;
                nxwheels[i].brakeTorque = braketorque;

                vTotalNormal += chassis.Nxwheels[i].vGroundNormal;
            }
        }

        // The lockout timer counts down before the contact check. When it runs out, the angular
        // velocity cap returns to 1.8, and traction can resume on this same tick.
        if (fLockTime > 0.0f)
        {
            fLockTime -= Time.deltaTime;
            if (fLockTime <= 0.0f)
            {
                fLockTime = 0.0f;

                m_kRigidBody.maxAngularVelocity = 1.8f;
            }
        }

        if (groudedNums != 0)
        {
            vTotalNormal /= (float)groudedNums;
        }

        // 增加车辆的牵引力

        vTractiveForce = Vector3.zero;
        // Traction needs both contact bits 8 and 4 of the chassis contact flag. Without them the
        // car enters a 0.25 s lockout with the rotation cap at 0.5. This happens only for a
        // dynamic body.
        if (((chassis.m_iContactFlag & 8) > 0 && ( chassis.m_iContactFlag & 4) > 0))
        {
            if ( !m_bLockMovement )
            {
                if (motorFroce != 0.0f && fLockTime == 0.0f)
                {
                    // The negated cross product of the averaged ground normal and the chassis
                    // right axis points forward along the ground. On flat ground, up crossed with
                    // right is -Z, and the negation gives +Z.
                    Vector3 v = -Vector3.Cross(vTotalNormal, chassis.GetRightGlobal());
                    v.Normalize();
                    curForce = v;
                    float fSpeed = GetVelocity();

                    float diff = fSpeed - fLimitSpeed;

                    // 增加机制触发限速变成阻力
                    if (diff >= -0.02f)
                    {
                        fTopSpeedLimitCoeff -= 1.0f * Time.deltaTime;
                        if (fTopSpeedLimitCoeff< 0.1f)
                        {
                            fTopSpeedLimitCoeff = 0.1f;
                        }
                    }
                    else
                    {
                        fTopSpeedLimitCoeff = 1.0f;
                    }

                    // Drive force is direction * motor * 10 * limit coefficient. For example, a
                    // motor force of 50 at full coefficient gives 500 N, and after 0.5 s at the
                    // speed limit the coefficient is 0.5, giving 250 N.
                    vTractiveForce = v * motorFroce * 10f * fTopSpeedLimitCoeff;
                    AddForceGlobal(vTractiveForce, ENMFORCETYPE.EFT_PULL, timestamp);
                    if ( m_bEnableForceRot != 0)
                    {
                        Vector3 vTorqu = m_bEnableForceRot * chassis.GetRightGlobal() * motorFroce * 1f;
                        m_bEnableForceRot = 0;
                        AddForceAtPointGlobal(vTorqu, chassis.vFrontMid, timestamp);
                    }
                }
            }
        }
        else
        {
            //锁死期间不能丝毫旋转，否則會有BUG
            if (!this.m_kRigidBody.isKinematic)
            {
                fLockTime = 0.25f;
                m_kRigidBody.maxAngularVelocity = 0.5f;
            }

        }

        // 增加车辆的加速度
        if (m_kBoostVar.m_fBoostTime > 0.0f && !m_kRigidBody.isKinematic && !m_LockSpeed)
        {
            if (m_kBoostVar.m_bPauseBoost)
            {
                m_kBoostVar.m_bPauseBoost = false;
            }
            else
            {
                if (chassis.m_eContactState == CONTACTSTATE.CS_FOURWHEEL)
                {
                    float maxBoostSpeed = m_kBoostVar.m_fBoostMaxSpeed;
                    // A target below 1 means no explicit boost speed, as set by the one-argument
                    // StartBoost, so the vehicle's extremum velocity is used.
                    if (maxBoostSpeed < 1.0f)
                    {
                        maxBoostSpeed = m_kPhydata.m_fextremumVelocity;
                    }

                    float velDiff = maxBoostSpeed - GetVelocity();
                    if (velDiff > 0)
                    {
                        // The velocity change is the gap to the target * deltaTime * 5. For
                        // example, a target of 40 at a speed of 30 with a 0.02 s tick adds 10 *
                        // 0.02 * 5 = 1 m/s forward. At or above the target nothing is added.
                        Vector3 boostForce = GetForwardGlobal() * (velDiff * Time.deltaTime * 5);
                        m_kRigidBody.AddForce(boostForce, ForceMode.VelocityChange);
                    }
                }
            }
        }
    }

    // 更新车辆的状态
    private void UpdateVehicleState()
    {
        // The previous direction is saved first, because Steering compares it with the throttle to
        // start the reverse cooldown.
        PreVelocityDir = VelocityDir;
        m_fBackwardCoolTime -= Time.deltaTime;
        // Above 0.1 m/s, travel direction comes from the sign of the velocity along the forward
        // axis. Exactly perpendicular motion counts as backward.
        if (m_vVecGlobal.magnitude > 0.1f)
        {
            float val = Vector3.Dot(vForwardDir, m_vVecGlobal);
            
            if (val > 0.0f)
            {
                this.VelocityDir = ENMMOTIONDIR.ECMD_FORWARD;
            }
            else
            {
                this.VelocityDir = ENMMOTIONDIR.ECMD_BACK;                              
            }

            // Speed divided by front tire radius gives the wheel angular speed in rad/s, and * 30
            // / π converts it to rev/min. For example, 10 m/s on a 0.5 radius gives 20 rad/s, or
            // about 191 rpm before the gear rate is applied.
            m_fRPM = m_vVecGlobal.magnitude / fFrontTireRadius * 30 / Mathf.PI * m_fGearRate;
        }
        else if (m_bLockMovement)
        {
            m_vVecGlobal = Vector3.zero;
            VelocityDir = ENMMOTIONDIR.ECMD_STOP;
            if (AccelDir == ENMMOTIONDIR.ECMD_FORWARD)
            {
                // With movement locked and the throttle held, RPM climbs 1000 per second. Once it
                // is past 3000 it is set back to 3000. Without throttle it falls 5000 per second,
                // down to 0.
                m_fRPM = (m_fRPM > 3000.0f) ? 3000.0f : (m_fRPM += 1000.0f * Time.deltaTime);
            }
            else
            {
                m_fRPM = m_fRPM - 5000.0f * Time.deltaTime;
                m_fRPM = m_fRPM < 0.0f ? 0.0f : m_fRPM;
            }
        }
        else
        {
            // Below 0.1 m/s the stored velocity is zeroed and the car counts as stopped with zero
            // RPM, so later direction checks see ECMD_STOP.
            m_vVecGlobal = Vector3.zero;
            VelocityDir = ENMMOTIONDIR.ECMD_STOP;
            m_fRPM = 0;
        }

        // The one-shot break stays set until speed falls under 1 m/s. Until then, GetMotorForce
        // and the steering reset keep acting on it.
        if (m_bBreakVehicleOnce && m_vVecGlobal.magnitude< 1.0f)
        {
            
            m_bBreakVehicleOnce = false;
        }
    }

    /// <summary>
    /// 计算空气阻力
    ///     计算公式：大小为空气动力系数*物体对风的面积系数*（风速的平方）
    ///     方向与风速方向一致
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    private Vector3 CaculateAirFriction(Vector3 v)
    {
        // The direction is the opposite of the horizontal velocity. A zero horizontal velocity
        // normalizes to zero, so no horizontal drag results.
        AirFriction = -v;
        AirFriction.y = 0;
        AirFriction.Normalize();
        // Horizontal drag grows with the square of horizontal speed: coefficient * speed² * 10.
        // For example, a coefficient of 0.01 at 20 m/s gives 0.01 * 400 * 10 = 40 N.
        float vv = v.x * v.x + v.z * v.z;
        float vh = v.y * v.y;


        if (m_state == RUNNINGSTATES.RS_INAIR)
        {
            AirFriction = AirFriction * fAeroDynamicCoeff * vv * 10.0f;
            // 下落修正
            if (v.y < 0)
            {
                AirFriction += Vector3.down * fAeroDynamicCoeff * vh * 50.0f;
            }
        }
        else
        {
            AirFriction = AirFriction * fAeroDynamicCoeff * vv * 10.0f;
        }

        return AirFriction;
    }

    // 计算阻力
    private void CalculateFriction(float fTickTime)
    {
        Vector3 vel = m_vVecGlobal;
        // The forward part of the velocity, reversed. Its length equals the forward speed, so both
        // frictions built from it grow with speed.
        Vector3 vOrthogonal = -Vector3.Dot(vel, vForwardDir) * vForwardDir;

        // vel is normalized only after vOrthogonal has been taken from the full velocity. The
        // coasting forces below use this unit direction, which includes any vertical component.
        vel.Normalize();

        Vector3 airFriction = CaculateAirFriction(m_vVecGlobal);

        AddForceGlobal(airFriction, ENMFORCETYPE.EFT_NORMAL, fTickTime);

        vGroundFriction = Vector3.zero;
        // 地面摩擦力
        if (m_state == RUNNINGSTATES.RS_ONEARTH)
        {
            //滚动摩擦力
            float fF = m_kRigidBody.mass * 9.8f * fRollingCoefficient;
            Vector3 rollingForce = vOrthogonal * fF;
            AddForceGlobal(rollingForce, ENMFORCETYPE.EFT_NORMAL, fTickTime);

            Vector3 groundFriction = CalculateGroundFriction(fTickTime, vOrthogonal);
            AddForceGlobal(groundFriction, ENMFORCETYPE.EFT_FRICTROLL, fTickTime);


            vGroundFriction = rollingForce + groundFriction;

            
        }

        if (VelocityDir == ENMMOTIONDIR.ECMD_FORWARD || VelocityDir == ENMMOTIONDIR.ECMD_BACK)
        {
            // 地面上且没有加速
            if (AccelDir == ENMMOTIONDIR.ECM_NONE && m_state == RUNNINGSTATES.RS_ONEARTH && !m_kBoostVar.m_bBoost)
            {
                // 进入减速度滑行状态
                if (m_vVecGlobal.magnitude > 10.0f)
                {
                    Vector3 vDecelator = -vel * m_kRigidBody.mass * 18.0f;
                    AddForceGlobal(vDecelator, ENMFORCETYPE.EFT_NORMAL, fTickTime);
                    vGroundFriction += vDecelator;
                }
                else
                {
                    
                    Vector3 vDecelator = -vel * m_kRigidBody.mass * 5.0f;
                    AddForceGlobal(vDecelator, ENMFORCETYPE.EFT_NORMAL, fTickTime);
                    vGroundFriction += vDecelator;
                }
            }
        }
    }

    // 计算地面摩擦力 fTickTime目前没有用
    private Vector3 CalculateGroundFriction(float fTickTime, Vector3 vDragDir)
    {
        
        Vector3 vGroundFriction = Vector3.zero;
        //空中不收地面阻力
        if (m_state == RUNNINGSTATES.RS_INAIR || !m_bGroundFriction)
        {
            return vGroundFriction;
        }
        int iGrounded = 0;

        float fGroundFriction = 0f;
        for (int i = 0; i < 4; ++i)
        {
            // Each grounded wheel adds its material's static friction, or 0.5 when the surface has
            // no physic material.
            if (chassis.Nxwheels[i].bGrounded)     // 只处理着地的轮子
            {
                PhysicMaterial mtl = chassis.Nxwheels[i].GroundPhyMaterial;
                if (mtl != null)
                {
                    fGroundFriction += mtl.staticFriction;
                }
                else
                {
                    fGroundFriction += 0.5f;
                }
                iGrounded++;
            }
        }

        if (iGrounded > 0)
        {
            // The 0.5 baseline is subtracted and the result averaged, then clamped at 0, so only
            // surfaces above 0.5 add drag. For example, two wheels on 0.9 and 0.5 give (1.4 - 1.0)
            // / 2 = 0.2.
            fGroundFriction = (fGroundFriction - iGrounded * 0.5f) / iGrounded;
            if (fGroundFriction < 0)
            {
                fGroundFriction = 0;
            }
            //本应计算输出功率/速度得到牵引力
            //但此处乘个系数简化：阻力跟阻力比成正比
            float vv = GetVelocity();
            float vscale = vv / 5.0f;
            // Scaled by speed / 5 on top of the drag direction, which already grows with forward
            // speed. For example, 1000 kg at a factor of 0.2 and 10 m/s gives 1000 * 9.8 * 0.2 * 2
            // = 3920 N per unit of the drag vector.
            vGroundFriction = m_kRigidBody.mass * 9.8f * fGroundFriction * vDragDir * vscale;
        }
        return vGroundFriction;
    }

    // 更新地心引力
    private void UpdateGravity(float fTickTime)
    {
        if (m_state == RUNNINGSTATES.RS_INAIR)     // 空中重力是按照世界坐标系的下方作为方向
        {
            AddForceGlobal(m_vGravity, ENMFORCETYPE.EFT_GRAVITY, fTickTime);
            return;
        }
        // Full gravity always applies. On the ground, modes other than bounce, flying, falling and
        // side slip also get a correction force.
        AddForceGlobal(m_vGravity, ENMFORCETYPE.EFT_GRAVITY, fTickTime);
        if (m_eRunnigMode != RUNNING_MDOE.RM_BOUNCE
            && m_eRunnigMode != RUNNING_MDOE.RM_FLYING
            && m_eRunnigMode != RUNNING_MDOE.RM_FALLINGDOWN
            && m_eRunnigMode != RUNNING_MDOE.RM_SIDESLIP
            )
        {
            Vector3 GroundNormal = chassis.GetGroundNormal();

            // Removing the normal component leaves the part of gravity along the slope.
            Vector3 gForce = m_vGravity - GroundNormal * Vector3.Dot(m_vGravity, GroundNormal);

            // 在新的物理引擎中，如果不修正沿着前进方向有的力，会发现在坡度上一直处于滑行状态  （这里的力要根据地面的坡度矢量修正一下）

            gForce = -Vector3.Dot(gForce, vForwardDir) * vForwardDir;

            AddForceGlobal(gForce, ENMFORCETYPE.EFT_GRAVITY, fTickTime);
        }
    }

    /// <summary>
    /// 车辆之间如果撞在一起的话缓慢的弹开
    /// </summary>
    /// <param name="fTickTime"></param>
    public void UpdateRepulsion(float fTickTime)
    {
        // Checks every other registered vehicle in the horizontal plane. A pair closer than 90% of
        // their summed bound radii pushes this car away from the other. The other car applies the
        // matching push on its own update.
        foreach (btVehicleBase other in ms_ListVehicel)
        {
            
            if (other != this)
            {
                Vector3 distance = GetPosition();
                Vector3 otherpos = other.GetPosition();
                distance = otherpos - distance;
                distance.y = 0;
                float len = distance.magnitude;
                float range = GetBody().BoundRadius + other.GetBody().BoundRadius;

                // A distance of 0.01 or less is skipped, which also avoids dividing by zero for
                // stacked cars.
                if (len <= range * 0.9f && len > 0.01f)
                {
                    Vector3 direction = -distance / len;
                    float fv = GetVelocity();
                    float scale = 0.0f;
                    float tuningVal = 20.0f;

                    float off = Mathf.Clamp(range / len, 1f, 10f);

                    // The push shrinks as speed nears 20 and stops at 20 or above. It grows as the
                    // cars overlap more, with the overlap factor clamped to 1 to 10. For example,
                    // speed 5, radii summing to 4, and a distance of 2 give 0.75 * 2 = 1.5 m/s.
                    scale = (tuningVal - fv) / tuningVal * off;
                    if (scale > 0)
                    {                        
                        m_kRigidBody.AddForce(direction * scale, ForceMode.VelocityChange);
                    }
                }
            }
        }
    }

    #region 控制操作

    // 不同的镜头造成小车的缩放大小不一致，需要
    // 计算出缩放系数造成的车的缩放的影响
    public override void SetDynamicScaleFactor(float fScale)
    {
        base.SetDynamicScaleFactor(fScale);
        // The stored factor multiplies the maximum steering angle in CaculateSteering, so a
        // scaled-up car steers by a scaled angle.
        m_fCurScaleFactore = fScale;
    }

    // 计算转弯力矩
    private float CaculateSteering(float fVelcoity)
    {
        // The maximum steering angle is read from a speed-indexed curve in the vehicle data, then
        // scaled and possibly changed by the drift logic before the driver input is applied.
        float steering = m_kPhydata.GetInterpolatePointFromCurve(fVelcoity);

        // 缩放后转弯修正
        steering *= m_fCurScaleFactore;

        if (m_kShift.RequireModifyMaxSteering())
        {
            steering = m_kShift.ModifyMaxSteering(steering);
        }
        float finalSteering = m_fSteering * steering;
        
        return finalSteering;
    }

    /**
    * @brief 点油门或刹车
    *
    * @param [in] bAccelation ：加油门
    * @param [in] bBrake ： 刹车
    * @param [in] fSteering ：转弯值[-1,1]，其中0表示直线运动，正值向右，负值向左
    */
    public override void Steering(bool bAccelation, bool bBrake, float fSteering)
    {
        // During a car-to-car collision simulation, steering input is zeroed.
        fSteering = AdjustAngleAccordingSimulateState(fSteering);
        m_bBrake = bBrake;
        m_fSteering = fSteering;
        this.PreAccelDir = AccelDir;

        // 倒车延迟的处理
        if( PreVelocityDir == ENMMOTIONDIR.ECMD_FORWARD && AccelDir == ENMMOTIONDIR.ECMD_BACK)
        {
            m_fBackwardCoolTime = 0.5f;
        	
        }

        
        // 第一种情况 加速 且 没有减速
        if (bAccelation == true && m_bBrake == false)
        {
            AccelDir = ENMMOTIONDIR.ECMD_FORWARD;
            if( m_bLockMovement)
            {
                IncreaseTireTemperature();
            }
            else
            {
                DecreaseTireTemperature();
            }

        }	// 没有加速，但是有减速
        else if (m_bBrake == true && bAccelation == false)
        {
        	// During the reverse cooldown, brake input gives no throttle direction. Only after it
        	// expires does the brake become a reverse request.
        	if (m_fBackwardCoolTime <= 0.0f)
        	{ 
        		AccelDir = ENMMOTIONDIR.ECMD_BACK;
        	}
        	else
        	{
        		AccelDir = ENMMOTIONDIR.ECM_NONE;
        	}
            if (m_bLockMovement)
            {
                IncreaseTireTemperature();
            }
            else
            {
                DecreaseTireTemperature();
            }
        }	// 没有加速也没有刹车，或者两者都按下
        else
        {
            // Neither pedal, or both pressed together, counts as no input and cools the tires.
            AccelDir = ENMMOTIONDIR.ECM_NONE;
            DecreaseTireTemperature();
        }
    }

    /**
        * @brief AI小车的控制
        *
        */
    public override void AISteeringNew(bool bAccelation, bool bBrake, bool bBackward, float fSteering)
    {
        // A backward request is passed on as a brake press, since braking is how Steering
        // reverses.
        if (bBackward)
        {
            bBrake = true;
        }
        Steering(bAccelation, bBrake, fSteering);
    }

    // 在碰撞的时候进行取消转弯的操作
    private float AdjustAngleAccordingSimulateState(float fSteering)
    {
        float fReturn = fSteering;
        if (m_kCarCollisionCenter.IsSimulating())
        {
            fReturn = 0.0f;
        }

        return fReturn;
    }

    /// <summary>
    /// 设置车头车尾碰撞是否生效
    /// </summary>
    /// <param name="enable"></param>
    public void EnableWallCollider(bool enable)
    {
        // Each collider is looked up once under "collision" and cached. A missing child is
        // searched for again on later calls.
        if (cHead == null)
        {
            Transform t = m_CenterofMassTransform.gameObject.transform.FindChild("collision/bodyhead");
            if (t != null)
            {
                cHead = t.collider;
            }
        }

        if (cTail == null)
        {
            Transform t = m_CenterofMassTransform.gameObject.transform.FindChild("collision/bodytail");
            if (t != null)
            {
                cTail = t.collider;
            }
        }

        if (cBody == null)
        {
            Transform t = m_CenterofMassTransform.gameObject.transform.FindChild("collision/bodybox");
            if (t != null)
            {
                cBody = t.collider;
            }
        }
        // Only the head and tail colliders are switched. The body collider is looked up but its
        // enabled state is not changed.
        if (cHead != null)
        {
            cHead.enabled = enable;
        }

        if (cTail != null)
        {
            cTail.enabled = enable;
        }

        if (cBody != null)
        {
            Debug.Log("Body=" + enable);
        }
    }

    #endregion

    /// <summary>
    /// 弹射
    /// </summary>
    /// <param name="col"></param>
    /// <param name="speed">速度</param>
    private void BeginEject(Collider col, float speed)
    {
        // A second eject while one is active is ignored.
        if (m_bEject)
        {
            return;
        }

        m_bEject = true;

        m_fFlyingTime = 0;
        m_curPlatformCollider = col;
        
        Vector3 dir = m_vVecGlobal;
        dir.Normalize();
        // When the car is not moving forward, it is launched along its forward axis instead. The
        // eject flag is cleared, so a later platform contact can start another eject.
        if ( VelocityDir != ENMMOTIONDIR.ECMD_FORWARD )
        {
            dir = vForwardDir;
            dir.Normalize();
            m_bEject = false;
        }
        // The launch velocity is applied to the body and stored, so UpdateEjectMode can hand it to
        // the fly simulator on the next tick.
        Vector3 v = dir * speed;
        SetVecGlobal(v);

        ejectSpeed = v;

        // The mode is set here directly. When SetWheelTerrainType calls this method, flying starts
        // without going through ChangeVehicleRunningMode.
        m_eRunnigMode = RUNNING_MDOE.RM_FLYING;

        // Head and tail colliders are off during flight and turned back on by EndEject.
        EnableWallCollider(false);
    }

    private void UpdateEjectMode2( float fTickTime, ENMMOTIONDIR dir)
    {
        chassis.SimulateFlying(fTickTime, dir);

        Vector3 adj = new Vector3(0.0f, 1.0f, 0.0f );
        Vector3 v = GetPosition() + adj;
        Ray ray = new Ray(v, Vector3.down);
        if ( m_curPlatformCollider != null )
        {
            RaycastHit hit;
            if (!m_curPlatformCollider.Raycast(ray, out hit, 3.0f))
            {
                if (m_state == RUNNINGSTATES.RS_INAIR)
                {
                    if (!m_kRigidBody.isKinematic)
                    {
                        EnableKinematic();
                        m_Flysimulator.BeginSimulator(ejectSpeed);
                        StartBoost(1.0f);
                    }
                    m_fFlyingTime += Time.deltaTime;
                }
                else
                {
                    Ray rayLeft = new Ray(chassis.vFrontLeft + adj, Vector3.down);
                    Ray rayRight = new Ray(chassis.vFrontRight + adj, Vector3.down);
                    Ray rayLeft1 = new Ray(chassis.vBackLeft + adj, Vector3.down);
                    Ray rayRight1 = new Ray(chassis.vBackRight + adj, Vector3.down);
                    bool bResult1 = m_curPlatformCollider.Raycast(rayLeft, out hit, 2.0f);
                    bool bResult2 = m_curPlatformCollider.Raycast(rayRight, out hit, 2.0f);
                    bool bResult3 = m_curPlatformCollider.Raycast(rayLeft1, out hit, 2.0f);
                    bool bResult4 = m_curPlatformCollider.Raycast(rayRight1, out hit, 2.0f);

                    if (!bResult1 && !bResult2 && !bResult3 && !bResult4)
                    {
                        ChangeVehicleRunningMode(RUNNING_MDOE.RM_LANDING, null);
                    }
                }
            }
        }
        else
        {
            if (m_state == RUNNINGSTATES.RS_INAIR)
            {
                if (!m_kRigidBody.isKinematic)
                {
                    EnableKinematic();
                    m_Flysimulator.BeginSimulator();
                    StartBoost(1.0f);
                }
                m_fFlyingTime += Time.deltaTime;
            }
            else
            {
                if (m_Flysimulator.IsStarted() && !m_Flysimulator.IsVelocityUp() )
                {
                    ChangeVehicleRunningMode(RUNNING_MDOE.RM_LANDING, null);
                }
            }
        }
        m_Flysimulator.Update(fTickTime);

    }

    /// <summary>
    /// On the first flying tick the body is made kinematic, the fly simulator starts from the
    /// stored launch velocity, and a one-second boost begins.
    /// </summary>
    private void UpdateEjectMode(float fTickTime, ENMMOTIONDIR dir)
    {
        chassis.SimulateFlying(fTickTime, dir);

        if (!m_kRigidBody.isKinematic && !m_Flysimulator.IsStarted())
        {
            EnableKinematic();
            m_Flysimulator.BeginSimulator(ejectSpeed);
            StartBoost(1.0f);
        }


        // The flight lasts until the simulator reports no upward velocity while the car touches
        // the ground. Landing mode then takes over, which runs EndEject first.
        if (m_Flysimulator.IsStarted())
        {
            m_Flysimulator.Update(fTickTime);
            m_fFlyingTime += Time.deltaTime;
            if (!m_Flysimulator.IsVelocityUp())
            {
                if (m_state == RUNNINGSTATES.RS_ONEARTH)
                {
                    ChangeVehicleRunningMode(RUNNING_MDOE.RM_LANDING, null);
                }
            }
        }
    }

    private void EndEject()
    {
        // Turning the head and tail colliders back on and clearing the platform undoes BeginEject.
        // The body becomes dynamic again before the new velocity is set.
        EnableWallCollider(true);

        m_curPlatformCollider = null;
        m_bEject = false;

        m_kBoostVar.m_bBoost = false;
        DisableKinematic();

        // 矫正车头，确定up方向
        Vector3[] chassisLine = new Vector3[]{
            chassis.vFrontLeft,
            chassis.vFrontRight
        };

        // The normal is the height-map normal averaged over the two front corners. The landing
        // velocity is the maximum velocity along the ground direction under the nose, so the car
        // leaves the flight at full speed.
        Vector3 vNormal = Vector3.zero;
        for (int i = 0; i < 2; ++i)
        {
            vNormal +=
                HeightMapManager.Instance.Normal(chassisLine[i].x, chassisLine[i].y, chassisLine[i].z);
        }
        vNormal /= 2.0f;
        // 矫正方向
        Vector3 v = - Vector3.Cross(vNormal, chassis.GetRightGlobal());
        v.Normalize();
        v = m_fMaxVelocity * v;
        SetVecGlobal(v);
        m_Flysimulator.StopSimulator();

        
    }

    public override void EnableKinematic()
    {
        // A kinematic body with disabled wheels and a locked suspension is moved only by the
        // active simulator. DisableKinematic reverses all three steps.
        m_kRigidBody.isKinematic = true;
        chassis.DisableWheels();
        m_suspension.Lock(true);
    }

    public override void DisableKinematic()
    {
        m_kRigidBody.isKinematic = false;
        chassis.EnableWheels();
        m_suspension.UnLock();
    }

    public override bool IsKinematic() { return m_kRigidBody.isKinematic; }

    /// <summary>
    /// 降落着陆模式 开始
    /// </summary>
    private void BeginLanding()
    {
        // Starts the suspension's landing behaviour, resets the landing timer, passes (false,
        // true, false) to LockRotation and locks the suspension. EndLanding undoes the lock and
        // the suspension state.
        m_suspension.BeginLanding();
        m_fLastLandingTime = 0;
        LockRotation(false, true, false);
        m_suspension.Lock(true);
    }
    /// <summary>
    /// 降落着陆模式 更新
    /// </summary>
    /// <param name="fTickTime"></param>
    private void UpdateLandingMode(float fTickTime)
    {
        // Landing lasts 0.3 s of ticks. For example, at a 0.02 s tick the switch happens on the
        // 16th tick.
        m_fLastLandingTime += fTickTime;
        if (m_fLastLandingTime > 0.3f)
        {
            ChangeVehicleRunningMode(RUNNING_MDOE.RM_GROUNDRUNING, null);
        }
    }
    /// <summary>
    /// 降落着陆模式 停止
    /// </summary>
    private void EndLanding()
    {
        LockRotation(false, false, false);
        m_suspension.EndLanding();
        m_suspension.UnLock();
    }

    /// <summary>
    /// 自由降落模式 开始
    /// </summary>
    private void BeginFalling()
    {
        // Sets the mode when called on its own. From ChangeVehicleRunningMode it has already been
        // set.
        if (m_eRunnigMode != RUNNING_MDOE.RM_FALLINGDOWN)
        {
            m_eRunnigMode = RUNNING_MDOE.RM_FALLINGDOWN;
        }
        m_kFallingSimulator.Begin();
    }
    /// <summary>
    /// 自由降落模式 更新
    /// </summary>
    /// <param name="fTickTime"></param>
    private void UpdateFallingMode(float fTickTime, ENMMOTIONDIR dir)
    {
        m_kFallingSimulator.Update(fTickTime);
    }
    /// <summary>
    /// 自由降落模式 结束
    /// </summary>
    private void EndFalling()
    {
        // Snaps the car onto the ground before leaving the falling mode. ChangeVehicleRunningMode
        // then overwrites the mode with the requested one.
        MoveToGround(GetPosition());
        m_eRunnigMode = RUNNING_MDOE.RM_GROUNDRUNING;
    }

    /// <summary>
    /// 升高轮胎温度
    /// </summary>
    private void IncreaseTireTemperature()
    {
        m_fTireTemperature += 10.0f * Time.deltaTime;
    }

    private void DecreaseTireTemperature()
    {
        m_fTireTemperature -= 10.0f * Time.deltaTime;
        if (m_fTireTemperature < 0.0f)
        {
            m_fTireTemperature = 0;
        }
    }

    /// <summary>
    /// 开启Boost fTime表示持续的时间
    /// </summary>
    /// <param name="fTime"></param>
    public override void StartBoost(float fTime)
    {
        m_kBoostVar.m_bBoost = true;
        m_kBoostVar.m_fBoostTime = fTime;

        // A maximum speed of 0 makes GroundTick fall back to the vehicle's extremum velocity as
        // the boost target.
        m_kBoostVar.m_fBoostMaxSpeed = 0.0f;
    }

    public override void StartBoost(float fTime, float fSpeed)
    {
        m_kBoostVar.m_bBoost = true;
        m_kBoostVar.m_fBoostTime = fTime;

        m_kBoostVar.m_fBoostMaxSpeed = fSpeed;
    }

    public override void StopBoost()
    {
        m_kBoostVar.m_bBoost = false;
        m_kBoostVar.m_fBoostTime = 0;
        // Sets the end-of-boost flag as a natural timeout does.
        m_kBoostVar.m_bHandleEndOfBoost = true;
        m_kBoostVar.m_fBoostMaxSpeed = 0.0f;
    }

    public override bool GetBoostMode()
    {
        return m_kBoostVar.m_bBoost;
    }

    public override bool GetShiftMode()
    {
        return (m_kShift.m_bShiftMode);
    }

    private void UpdateBoost(float fTickTime)
    {
        if (m_kBoostVar.m_bBoost == true)
        {
            // The timer counts down while positive. The tick after it reaches zero, boost is
            // turned off and the end-of-boost flag is set.
            if (m_kBoostVar.m_fBoostTime > 0)
            {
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
            // With boost off, any leftover time is cleared, so GroundTick's boost push cannot run.
            m_kBoostVar.m_fBoostTime = 0.0f;
            m_kBoostVar.m_bBoost = false;
        }

    }

    public override void LockMovement(bool bLock)
    {
        m_bLockMovement = bLock;
    }

    public override bool GetLockMovement() { return m_bLockMovement; }


    private void BeginSideSlip()
    {
        // Side slip passes true on all three LockRotation arguments, and StopSideSlip passes false
        // on all three.
        LockRotation(true, true, true);
    }

    private void UpdateSideSlipMode(float fTickTime)
    {
        m_kCollsionSimulator.Update(fTickTime);
    }

    /// <summary>
    /// 侧滑模式 结束 对象状态还原
    /// </summary>
    private void StopSideSlip()
    {
        LockRotation(false, false, false);
    }

    private void BeginBounce()
    {
        // Bounce makes the body kinematic, so the bounce simulator moves it. StopBounce restores
        // dynamics and ground running.
        m_eRunnigMode = RUNNING_MDOE.RM_BOUNCE;
        EnableKinematic();
    }

    private void UpdateBounceMode(float fTickTime)
    {
        m_kBounceSimulator.Update(fTickTime);
    }

    private void StopBounce()
    {
        DisableKinematic();
        m_eRunnigMode = RUNNING_MDOE.RM_GROUNDRUNING;
    }


    /// <summary>
    /// 获取地面的类型
    /// </summary>
    /// <param name="col"></param>
    /// <returns></returns>
    private ENMTERRAIN_TYPE UpdateTerrainEffect(Collider col)
    {
        // Priority order: jump-platform tag, then a deep-water hit, then a shallow-water hit, then
        // the Sand and Grass tags. The water checks cast down from the vehicle height above the
        // car's position, whatever the collider's tag.
        if (col == null)
        {
            return ENMTERRAIN_TYPE.ETT_NONE;
        }
        string tag = col.tag;
        ENMTERRAIN_TYPE type = ENMTERRAIN_TYPE.ETT_NONE;

        if (tag.Equals("JumpPlatform"))
        {
            type = ENMTERRAIN_TYPE.ETT_BOOSTPLATFORM;
            return type;
        }

        Vector3 originHeight = GetPosition() + m_kPhydata.fVehicleHeight * Vector3.up;
        Vector3 dir = Vector3.down;

        // 深水区域
        Vector3 hitWater;
        if (CollisionLayer.Instance.CheckHitDeepWater(originHeight, dir, out hitWater))
        {
            type = ENMTERRAIN_TYPE.ETT_DEEPWATER;
            return type;
        }

        // 浅水区域
        bool bResult = CollisionLayer.Instance.CheckHitShallowWater(originHeight, dir, out m_vCurWaterPoint);
        if (bResult)
        {
            type = ENMTERRAIN_TYPE.ETT_WATER;
            return type;
        }

        // 沙漠
        if (tag.Equals("Sand"))
        {
            type = ENMTERRAIN_TYPE.ETT_SAND;
            return type;
        }

        // 草地
        if (tag.Equals("Grass"))
        {
            type = ENMTERRAIN_TYPE.ETT_GRASS;
            return type;
        }
        return type;
    }

    /// <summary>
    /// 根据车轮的地形类型来获取车轮所处的实际地形类型
    /// </summary>
    /// <returns></returns>
    private ENMTERRAIN_TYPE GetRealWheelTerrainType()
    {
        ENMTERRAIN_TYPE realType = ENMTERRAIN_TYPE.ETT_NONE;
        for (int i = 0; i < chassis.Nxwheels.Length; ++i)
        {
            // The wheel types are ORed together, then the highest-priority flag present wins. For
            // example, one wheel on sand and one on grass give ETT_SAND, and any wheel on a
            // platform gives ETT_BOOSTPLATFORM.
            realType |= chassis.Nxwheels[i].GroundType;
        }

        if ((realType & ENMTERRAIN_TYPE.ETT_BOOSTPLATFORM) != ENMTERRAIN_TYPE.ETT_NONE)
        {
            return ENMTERRAIN_TYPE.ETT_BOOSTPLATFORM;
        }

        if ((realType & ENMTERRAIN_TYPE.ETT_DEEPWATER) != ENMTERRAIN_TYPE.ETT_NONE)
        {
            return ENMTERRAIN_TYPE.ETT_DEEPWATER;
        }

        if ((realType & ENMTERRAIN_TYPE.ETT_WATER) != ENMTERRAIN_TYPE.ETT_NONE)
        {
            return ENMTERRAIN_TYPE.ETT_WATER;
        }
        if ((realType & ENMTERRAIN_TYPE.ETT_SAND) != ENMTERRAIN_TYPE.ETT_NONE)
        {
            return ENMTERRAIN_TYPE.ETT_SAND;
        }
        if ((realType & ENMTERRAIN_TYPE.ETT_GRASS) != ENMTERRAIN_TYPE.ETT_NONE)
        {
            return ENMTERRAIN_TYPE.ETT_GRASS;
        }

        return ENMTERRAIN_TYPE.ETT_NONE;
    }

    public void SetWheelTerrainType(NxWheel wheel)
    {
        Collider col = wheel.GroundedCollider;
        // GroundedType is taken from the wheels' stored types before this wheel's new type is
        // written, so this wheel's change appears in the aggregate on a later call.
        ENMTERRAIN_TYPE eType = UpdateTerrainEffect(col);

        // 保存老的模式
        ENMTERRAIN_TYPE oldGroundedType = GroundedType;

        // 更新状态
        ENMTERRAIN_TYPE realWheelTerrainType = GetRealWheelTerrainType();

        GroundedType = realWheelTerrainType;
        wheel.GroundType = eType;

        #region Condition

        // A platform under the car starts an eject at speed 39 only while TriggerPlatform is set
        // and no eject is running. The flag is cleared, so it fires once until it is set again.
        if (GroundedType == ENMTERRAIN_TYPE.ETT_BOOSTPLATFORM &&
            TriggerPlatform == true &&
            m_bEject == false)
        {
            TriggerPlatform = false;

            ABMessageData msgData = new COM_DATA();
            ((COM_DATA)msgData).iValue = (int)RUNNING_MDOE.RM_FLYING;
            CTMessagePipeline.sendMessage(m_kUserData, EventID_Car.chgMode, ref msgData);

            BeginEject(col, 39);
        }

        // Platform and deep water end any drift.
        if (GroundedType == ENMTERRAIN_TYPE.ETT_BOOSTPLATFORM ||
            GroundedType == ENMTERRAIN_TYPE.ETT_DEEPWATER )
        {
            if (m_kShift.IsShiftMode())
            {
                m_kShift.BreakShift();
            }
        }
        else
        {	// 草地或者沙地
            if (GroundedType == ENMTERRAIN_TYPE.ETT_GRASS  ||
                GroundedType == ENMTERRAIN_TYPE.ETT_SAND )
            {
                if (m_kShift.IsShiftMode())
                {
                    if (this.m_kShift.m_carModel!=null)
                    {
                        // Sliding on grass or sand is cut short only when the car model is neither
                        // under a thunder cloud, scaled big nor invincible; with no car model
                        // attached, sliding always ends here.
                        if ((this.m_kShift.m_carModel.CarState & (uint)CarLogicState.CarThunderCloud) == 0 &&
                            (this.m_kShift.m_carModel.CarState & (uint)CarLogicState.CarScaleBig) == 0 &&
                            (this.m_kShift.m_carModel.CarState & (uint)CarLogicState.CarInvincible) == 0)
                        {
                            m_kShift.BreakShift();
                        }
                    }
                    else
                    {
                        m_kShift.BreakShift();
                    }
                }
            }
        }
        #endregion

        // Terrain-change messages go out only when the aggregate type changes, not on every wheel
        // report.
        if (oldGroundedType == GroundedType)
        {
            return;
        }

        ABMessageData msgData1 = new COM_DATA();
        ((COM_DATA)msgData1).iValue = (int)GroundedType;
        CTMessagePipeline.sendMessage(m_kUserData, EventID_Car.ID_CarChangeTerrain, ref msgData1);

        switch (GroundedType)
        {
            case ENMTERRAIN_TYPE.ETT_DEEPWATER:
                // Entering deep water with a dynamic body also sends a mode-change request with
                // the stored water point. The same message object is reused with new values.
                if (!m_kRigidBody.isKinematic)
                {
                    ((COM_DATA)msgData1).iValue = (int)GroundedType;
                    ((COM_DATA)msgData1).vValue = m_vCurWaterPoint;
                    CTMessagePipeline.sendMessage(m_kUserData, EventID_Car.ID_CarChangeMode, ref msgData1);
                }
                break;

            case ENMTERRAIN_TYPE.ETT_BOOSTPLATFORM:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 改变车辆的运行模式
    /// </summary>
    /// <param name="eMode"></param>
    /// <param name="data">现在数据只有了弹射的时候是个platformcollider的类型的物理形状</param>
    public override void ChangeVehicleRunningMode(RUNNING_MDOE eMode, object data)
    {
        // The change message goes out only for a different mode. The end and begin steps below run
        // even when the mode is unchanged, so re-requesting a mode restarts it.
        if (m_eRunnigMode != eMode)
        {
            ABMessageData msgData = new COM_DATA();
            ((COM_DATA)msgData).iValue = (int)eMode;
            CTMessagePipeline.sendMessage(m_kUserData, EventID_Car.chgMode, ref msgData);
        }

        // 清理模式的时候
        switch (m_eRunnigMode)
        {
            case RUNNING_MDOE.RM_FLYING:
                EndEject();
                break;
            case RUNNING_MDOE.RM_LANDING:
                EndLanding();
                break;
            case RUNNING_MDOE.RM_BOUNCE:
                StopBounce();
                break;
            case RUNNING_MDOE.RM_FALLINGDOWN:
                EndFalling();
                break;
            case RUNNING_MDOE.RM_SIDESLIP:
                StopSideSlip();
                break;
        }

        // The new mode is stored between the end and begin steps. Begin methods that check or set
        // m_eRunnigMode therefore see the new value.
        m_eRunnigMode = eMode;


        // 切换初始化模式
        switch (m_eRunnigMode)
        {
            case RUNNING_MDOE.RM_BOUNCE:
                BeginBounce();
                break;
            case RUNNING_MDOE.RM_FALLINGDOWN:
                BeginFalling();
                break;
            case RUNNING_MDOE.RM_FLYING:
                // 这里作一层转换，如果data为null，说明这个非弹射获取到的目的状态是弹射的时状态
                Collider col = data as Collider;
                float speed = 39.0f; // 速度
                if (col == null)
                {
                    speed = GetVelocity();
                }

                BeginEject(col, speed);
                break;
            case RUNNING_MDOE.RM_GROUNDRUNING:
                break;
            case RUNNING_MDOE.RM_GROUNDJUMP:     
                break;
            case RUNNING_MDOE.RM_LANDING:
                BeginLanding();
                break;
            case RUNNING_MDOE.RM_SIDESLIP:
                BeginSideSlip();
                break;
        }
    }

    /// <summary>
    /// 选择转动中心，完全没有碰撞检测的部分，可以直接调用选择中心的函数，但是如果有碰撞检测的部分，需要
    /// 自己实现转动。
    /// </summary>
    /// <param name="fAngle"></param>
    public void RotateAroundFrontWheelsLocalUp(float fAngle, bool bRotateVelocity)
    {
        // The pivot is the front axle midpoint turned into world space. Rotating the velocity by
        // the same angle keeps the car moving the way it now faces.
        Vector3 vPoint = chassis.vLocalMidFrontWheels;
        vPoint = chassis.TransformToWorld(vPoint);
        m_CenterofMassTransform.RotateAround(vPoint, chassis.GetUpGlobal(), fAngle);
        if (bRotateVelocity)
        {
            Quaternion rot = Quaternion.AngleAxis(fAngle, chassis.GetUpGlobal());
            Vector3 v = rot * m_vVecGlobal;
            SetVecGlobal(v);
        }
    }

    /// <summary>
    /// 选择转动中心，完全没有碰撞检测的部分，可以直接调用选择中心的函数，但是如果有碰撞检测的部分，需要
    /// 自己实现转动。
    /// </summary>
    /// <param name="fAngle"></param>
    public void RotateAroundFrontWheelsWorldUp(float fAngle, bool bRotateVelocity)
    {
        Vector3 vPoint = chassis.vLocalMidFrontWheels;
        vPoint = chassis.TransformToWorld(vPoint);
        // Same as the local version, but the rotation axis is world up rather than the chassis up
        // axis, so on a slope the yaw stays level.
        m_CenterofMassTransform.RotateAround(vPoint, Vector3.up, fAngle);
        if (bRotateVelocity)
        {
            Quaternion rot = Quaternion.AngleAxis(fAngle, Vector3.up);
            Vector3 v = rot * m_vVecGlobal;
            SetVecGlobal(v);
        }
    }

    public void RotateAroundRearWheelsLocalUp(float fAngle, bool bRotateVelocity)
    {
        // Pivots on the rear axle midpoint around the chassis up axis, optionally turning the
        // velocity with the body.
        Vector3 vPoint = chassis.vLocalMidRearWheels;
        vPoint = chassis.TransformToWorld(vPoint);
        m_CenterofMassTransform.RotateAround(vPoint, chassis.GetUpGlobal(), fAngle);
        if (bRotateVelocity)
        {
            Quaternion rot = Quaternion.AngleAxis(fAngle, chassis.GetUpGlobal());
            Vector3 v = rot * m_vVecGlobal;
            SetVecGlobal(v);
        }
    }

    /// <summary>
    /// 选择转动中心，完全没有碰撞检测的部分，可以直接调用选择中心的函数，但是如果有碰撞检测的部分，需要
    /// 自己实现转动。
    /// </summary>
    /// <param name="fAngle"></param>
    public override void RotateAroundRearWheelsWorldUp(float fAngle, bool bRotateVelocity)
    {
        Vector3 vPoint = chassis.vLocalMidRearWheels;
        vPoint = chassis.TransformToWorld(vPoint);
        // Pivots on the rear axle midpoint around world up, optionally turning the velocity with
        // the body.
        m_CenterofMassTransform.RotateAround(vPoint, Vector3.up, fAngle);
        if (bRotateVelocity)
        {
            Quaternion rot = Quaternion.AngleAxis(fAngle, Vector3.up);
            Vector3 v = rot * m_vVecGlobal;
            SetVecGlobal(v);
        }
    }

    /// <summary>
    /// 选择转动中心，完全没有碰撞检测的部分，可以直接调用选择中心的函数，但是如果有碰撞检测的部分，需要
    /// 自己实现转动。
    /// </summary>
    /// <param name="fAngle"></param>
    public override void RotateAroundPoint(Vector3 vOrigo, float fAngle,bool bRotateVelocity)
    {
        // Rotates about an arbitrary world point around the chassis up axis.
        m_CenterofMassTransform.RotateAround(vOrigo, chassis.GetUpGlobal(), fAngle);
        if (bRotateVelocity)
        {
            Quaternion rot = Quaternion.AngleAxis(fAngle, chassis.GetUpGlobal());
            Vector3 v = rot * m_vVecGlobal;
            SetVecGlobal(v);
        }
    }

    /// <summary>
    /// 车身转动
    /// </summary>
    /// <param name="fAngleX"></param>
    /// <param name="fAngleY"></param>
    /// <param name="fAngleZ"></param>
    public override void RotateCarLocal(float fAngleX, float fAngleY, float fAngleZ)
    {
        // Sets the local rotation outright as the chassis root rotation followed by the given
        // Euler angles. Repeated calls do not add up.
        Quaternion qRot = Quaternion.Euler(fAngleX, fAngleY, fAngleZ);
        qRot = chassis.GetRootRotate() * qRot;

        m_CenterofMassTransform.localRotation = qRot;
    }

    /// <summary>
    /// 车辆平移
    /// </summary>
    /// <param name="OffsetX"></param>
    /// <param name="OffsetY"></param>
    /// <param name="OffsetZ"></param>
    public override void TranslateCarLocal(float OffsetX, float OffsetY, float OffsetZ)
    {
        Vector3 vOffset = new Vector3(OffsetX, OffsetY, OffsetZ);
        // Moves the body along its own axes. TranslateCarWorld below moves along world axes.
        m_CenterofMassTransform.Translate(vOffset, Space.Self);
    }

    /// <summary>
    /// 车辆平移
    /// </summary>
    /// <param name="vOffset"></param>
    public override void TranslateCarWorld(Vector3 vOffset)
    {
        m_CenterofMassTransform.Translate(vOffset, Space.World);
    }

   
    public bool bEject
    {
        get
        {
            return m_bEject;
        }
    }

    public void LockPose()
    {
        // Pose locking is refused while a car-to-car collision simulation runs, so the simulation
        // can still rotate the car.
        if (m_kCarCollisionCenter.IsSimulating())
        {
            return;
        }
        m_bLockPose = true;
    }

    public void UnLockPose() { m_bLockPose = false; }

    public bool CheckLock()
    {
        return m_bLockPose;
    }

    /// <summary>
    /// 绘制的过程中尽量不要验证物理对象的存储是否合法。
    /// </summary>
    public override void OnDrawGizmos()
    {
        base.OnDrawGizmos();
        m_kFallingSimulator.OnDrawGizmos();
        m_kCollsionSimulator.OnDrawGizmos();

        Color c = Gizmos.color;
        Gizmos.color = Color.red;
        // Draws the last traction direction three units long from the chassis position.
        Gizmos.DrawLine(chassis.GetWorldPosition(), chassis.GetWorldPosition() + curForce * 3);
        curForce = Vector3.zero;

        Gizmos.color = c;
    }

    public override void OnGUI()
    {
    }

    public override void SetKeepLiveVehicle(btVehicleBase kOther)
    {
        // Registers the pair on both vehicles' collision centers, so each side knows about the
        // other.
        m_kCarCollisionCenter.AddKeepLivePair(kOther);
        kOther.m_kCarCollisionCenter.AddKeepLivePair(this);
    }

    public override Vector3 GetUpGlobal() { return chassis.GetUpGlobal(); }

    public override Vector3 GetForwardGlobal() { return chassis.vForwardDir; }
    public override Vector3 GetRightGlobal() { return chassis.GetRightGlobal(); }

    public override Vector3 GetGroundNormal() { return chassis.GetGroundNormal(); }

    public override Vector3 GetAccelate()
    {
        // Only the three recorded forces (material and coasting friction, traction and air drag)
        // are summed and divided by mass. Gravity and repulsion are left out. For example, 500 N
        // of traction and -200 N of friction on 1000 kg give 0.3 m/s².
        Vector3 v = vGroundFriction + vTractiveForce + AirFriction;
        v /= m_kRigidBody.mass;
        return v;
    }
}
