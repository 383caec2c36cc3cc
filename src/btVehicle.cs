using System;
#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_BLACKBERRY
using UnityEngine;
using System.Collections.Generic;
using Misc;
using RaceTrack;

public class BoostVar
{
    public bool m_bBoost;
    public float m_fBoostTime;
    public bool m_bHandleEndOfBoost;
    public bool m_bPauseBoost = false;//加速状态下侧翻非加速期时不自动弹起，等待玩家恢复该车后开始计时
    public float m_fBoostMaxSpeed;
}

public abstract class btVehicleBase : MovableObject,RaceTrack.INpcCar
{
    #region variable
    public const int MAXWHEELNUM = 4;
    //wheel flag
    public const int WHEEL_0 = 1 << 0;
    public const int WHEEL_1 = 1 << 1;
    public const int WHEEL_2 = 1 << 2;
    public const int WHEEL_3 = 1 << 3;
    public const int WHEELS_FRONT = WHEEL_0 | WHEEL_1;
    public const int WHEELS_BACK = WHEEL_2 | WHEEL_3;
    public const int WHEELS_LEFT = WHEEL_0 | WHEEL_3;
    public const int WHEELS_RIGHT = WHEEL_1 | WHEEL_2;
    public const int WHEELS_ALL = WHEEL_0 | WHEEL_1 | WHEEL_2 | WHEEL_3;

    public const int WHEEL0_INDEX = 0; //m_vCollidersLocalPos
    public const int WHEEL1_INDEX = 1;
    public const int WHEEL2_INDEX = 2;
    public const int WHEEL3_INDEX = 3;
    public const float fBoostVelocity = 39f;
    public Vector3 m_vPreVelGlobal = Vector3.zero; 

    protected Transform[] wheels = new Transform[MAXWHEELNUM];
    protected float m_fGearRate = 3.0f;
    protected float m_fMaxVelocity = 29.0f;
    protected float m_fMass = 2000.0f;
    protected float m_fCollisionMass = 2000.0f;
    protected float m_fWheelPosScale = 1.0f;
    public bool Flag_ProccessCarToTreeAndBox = true;  
    public bool Flag_ProccessCarToFenceEx = true;      
    public bool Flag_ProccessCarToCar = true;

    public ENMMOTIONDIR AccelDir = ENMMOTIONDIR.ECMD_STOP;
    public ENMMOTIONDIR PreAccelDir = ENMMOTIONDIR.ECMD_STOP;
    public ENMMOTIONDIR VelocityDir = ENMMOTIONDIR.ECMD_STOP;
    public ENMMOTIONDIR PreVelocityDir = ENMMOTIONDIR.ECMD_STOP;

    public ENMTERRAIN_TYPE GroundedType = ENMTERRAIN_TYPE.ETT_NONE;

    public CarCollisionDetection m_kCarCollisionCenter;
    public VehicleCollisionSide CollisionSide;

    protected bool m_bBrake;
    protected float m_fRPM;
    protected float m_fSteering;
    protected Vector3 m_vGravity;
    public bool InShallowWater;
    public bool InDeepWater;
    public int m_CarTorqueFlag;
    public Vector3 m_vOffsetFL;
    public Vector3 m_vOffsetFR;
    public Vector3 m_vOffsetRR;
    public Vector3 m_vOffsetRL;
    public bool m_LockSpeed;
    public bool m_bPhysicsUpdated;
    public bool bHeroVehicle;
    public BodyComponent m_kCompositeCollider;
    protected bool m_bBreakVehicleOnce;
    public bool bRemoteCollider;

    public float fFrontTireRadius = 0.2f;
    public float fRearTireRadius = 0.2f;
    public float fSpring = 5000;
    public float fsuspensionDistance = 0.3f;

    protected Vector3 prePos = Vector3.zero;

    public BoostVar m_kBoostVar = new BoostVar();

    //阻力系数
    public float fAeroDynamicCoeff = 0.01f;
    protected Vector3 vAccelate = Vector3.zero;
    protected bool m_bGroundFriction = true;
    protected Vector3 m_vCurWaterPoint = Vector3.zero;
    #endregion

    public abstract void SetKeepLiveVehicle(btVehicleBase kOther);
    public abstract void LockMovement(bool bLock);
    public abstract bool GetLockMovement() ;
    public abstract void Update();
    public abstract void UpdateVehicle();
    public abstract void UpdateRunningRegion();
    public abstract bool GetBoostMode();
    public abstract bool GetShiftMode();
    public abstract bool MoveToGround(Vector3 vPos);
    public abstract void OnGUI();
    public abstract void EnableKinematic();
    public abstract void DisableKinematic();
    public abstract bool IsKinematic();
    public abstract void StartBoost(float fTime);
    public abstract void StartBoost(float fTime, float fSpeed);
    public abstract void StopBoost();
    public abstract Vector3 GetUpGlobal() ;
    public abstract Vector3 GetForwardGlobal();
    public abstract Vector3 GetRightGlobal();
    public abstract void AISteeringNew(bool bAccelation, bool bBrake, bool bBackward, float fSteering);
    public abstract void Steering(bool bAccelation, bool bBrake, float fSteering);
    public abstract bool CheckCanDriveNow();
    public abstract void ChangeVehicleRunningMode(RUNNING_MDOE eMode, System.Object data = null);
    public abstract void RotateCarLocal(float fAngleX, float fAngleY, float fAngleZ);
    public abstract void TranslateCarLocal(float OffsetX, float OffsetY, float OffsetZ);
    public abstract void TranslateCarWorld(Vector3 vOffset);
    public abstract void RotateAroundRearWheelsWorldUp(float fAngle, bool bRotateVelocity);
    public abstract void RotateAroundPoint(Vector3 vOrigo, float fAngle, bool bRotateVelocity);
    public abstract Vector3 GetCurrentMotorForce () ;
    public abstract Vector3 GetGroundNormal();
    public abstract Vector3 GetwheelsPosition(int idx);

    public static List<btVehicleBase> ms_ListVehicel = new List<btVehicleBase>();

    protected VehicleData m_kPhydata;
    public UnityEngine.Object m_kUserData = null;
    public btVehicleBase(VehicleData phydata, Transform bodyTransform, Transform lFrontWheel, Transform rFrontWheel, Transform lRearWheel, Transform rRearWheel)
    {
        m_kPhydata = phydata;

        fLimitSpeed = m_kPhydata.m_fextremumVelocity;//通过曲线求取同步的最大速度。
        m_fMass = m_kPhydata.m_fMass;

        wheels[0] = lFrontWheel;
        wheels[1] = rFrontWheel;
        wheels[3] = lRearWheel;
        wheels[2] = rRearWheel;
        m_CenterofMassTransform = bodyTransform;

        AccelDir = ENMMOTIONDIR.ECMD_STOP;
        VelocityDir = ENMMOTIONDIR.ECMD_STOP;
        GroundedType = ENMTERRAIN_TYPE.ETT_NONE;

        m_kRigidBody = bodyTransform.GetComponent<Rigidbody>();

        m_vGravity = m_kRigidBody.mass * Physics.gravity;

        m_kRigidBody.useGravity = false;
        m_vOffsetFL = new Vector3(-0.5f, -0.3f, 0.68f);
        m_vOffsetFR = new Vector3(0.5f, -0.3f, 0.68f);
        m_vOffsetRR = new Vector3(0.68f, -0.3f, -0.5f);
        m_vOffsetRL = new Vector3(-0.68f, -0.3f, -0.5f);
        Transform wheelcolldier = bodyTransform.FindChild("WheelColliders");
		for (int wheelid = 0; wheelid < MAXWHEELNUM; ++wheelid)
		{
			 WheelCollider coll = null;
			 switch (wheelid) 
			 {
			 case 0:
			   coll = wheelcolldier.FindChild("LFWheel").GetComponent<WheelCollider>();
			   m_vOffsetFL = TransformPositionToRoot(coll.gameObject, new Vector3(0f, 0f, 0f));
			   break;
			 case 1:
			   coll = wheelcolldier.FindChild("RFWheel").GetComponent<WheelCollider>();
			   m_vOffsetFR = TransformPositionToRoot(coll.gameObject, new Vector3(0f, 0f, 0f));
			   break;
			 case 2:
			   coll = wheelcolldier.FindChild("RBWheel").GetComponent<WheelCollider>();
			   m_vOffsetRR = TransformPositionToRoot(coll.gameObject, new Vector3(0f, 0f, 0f));
			   break;
			 case 3:
			   coll = wheelcolldier.FindChild("LBWheel").GetComponent<WheelCollider>();
			   m_vOffsetRL = TransformPositionToRoot(coll.gameObject, new Vector3(0f, 0f, 0f));
			   break;
			 default:
			   break;
			 }
		}

        ms_ListVehicel.Add(this);

        m_bVisible = true;
    }
  /// <summary>
  /// 车内相机缩放系数
  /// </summary>
    public virtual float MaxTurnScale
    {
        set { }
        get { return 1f; }
    }

    /// <summary>
    /// motor force放缩系数
    /// </summary>
    public virtual float MotorForceScale
    {
        set { }
        get { return 1f; }
    }

    public VehicleData GetPhyData()//just for tire trace
    {
        return m_kPhydata;
    }
    /// <summary>
    /// 速度换算中用到的车速上限，非实际的速度
    /// </summary>
    public float MaxVelocity
    {
        get { return m_fMaxVelocity; }
        set { m_fMaxVelocity = value; }
    }
    public float CurrentSteering
    {
        get { return m_fSteering; }
    }
    public Vector3 Position
    { 
        get { return GetPosition();}
    }
    public Vector2 Pos
    {
        get { return GetPosition().To2D(); }
    }
    protected bool m_bVisible = false;
    public bool bVisible
    {
        get { return m_bVisible; }
    }
    /// <summary>
    /// m/s
    /// </summary>
    public float fLimitSpeed  
    {
        get;
        set;
    }
    protected bool triggerPlatform = false;
    public bool TriggerPlatform
    {
        get { return triggerPlatform; }
        set
        {
            triggerPlatform = value;
        }
    }


    public virtual void Uninit()
    {
        ms_ListVehicel.Remove(this);
    }

    /// <summary>
    /// 以车子上是某个物体坐标为中心的点，坐标系没有发生改变的情况下计算这个点到车子上的坐标。
    /// </summary>
    /// <param name="wheelroot"></param>
    /// <param name="vPos"></param>
    /// <returns></returns>
    private Vector3 TransformPositionToRoot(GameObject wheelroot, Vector3 vPos)
    {
        vPos = wheelroot.transform.localToWorldMatrix.MultiplyPoint(vPos);
        vPos = m_CenterofMassTransform.worldToLocalMatrix.MultiplyPoint(vPos);
        return vPos;
    }

    /// <summary>
    /// 得到车的根节点
    /// </summary>
    /// <returns></returns>
    public Transform GetNode()
    {
        return m_CenterofMassTransform;
    }

    /// <summary>
    /// 得到车世界坐标系下的重心
    /// </summary>
    /// <returns></returns>
    public Vector3 GetMassCenter()
    {
        return m_kRigidBody.worldCenterOfMass;
    }
    
    public virtual void Hide()
    {
    }

    public virtual void Show()
    {
    }

    public virtual Vector3 GetAccelate()
    {
        return vAccelate;
    }

    public virtual void SetAccelate(Vector3 vAccel)
    {
        vAccelate = vAccel;
    }

    /// <summary>
    /// 车的几个点，都为世界坐标系下的点(前左)
    /// </summary>
    public Vector3 vFrontLeft
    {
        get { Vector3 vFL = m_CenterofMassTransform.localToWorldMatrix.MultiplyPoint(m_vOffsetFL); return vFL; }
    }
    /// <summary>
    /// (前右)
    /// </summary>
    public Vector3 vFrontRight
    {
        get { Vector3 vFR = m_CenterofMassTransform.localToWorldMatrix.MultiplyPoint(m_vOffsetFR); return vFR; }
    }
    /// <summary>
    /// (前中)
    /// </summary>
    public Vector3 vFrontMid
    {
        get { Vector3 vFM = (m_vOffsetFL + m_vOffsetFR) / 2; vFM = m_CenterofMassTransform.localToWorldMatrix.MultiplyPoint(vFM); return vFM; }
    }
    /// <summary>
    /// (后左)
    /// </summary>
    public Vector3 vBackLeft
    {
        get { Vector3 vBL = m_CenterofMassTransform.localToWorldMatrix.MultiplyPoint(m_vOffsetRL); return vBL; }
    }
    /// <summary>
    /// (后右)
    /// </summary>
    public Vector3 vBackRight
    {
        get { Vector3 vBR = m_CenterofMassTransform.localToWorldMatrix.MultiplyPoint(m_vOffsetRR); return vBR; }
    }
    /// <summary>
    /// 得到的值为局部坐标系下的值.
    /// </summary>
    public Vector3 vLocalMidFrontWheels
    {
        get
        {
            Vector3 vMF1 = (m_vOffsetFL + m_vOffsetFR) / 2;
            return vMF1;
        }
    }
    /// <summary>
    /// 得到的值为局部坐标系下的值.
    /// </summary>
    public Vector3 vLocalMidRearWheels
    {
        get
        {
            Vector3 vMF1 = (m_vOffsetRL + m_vOffsetRR) / 2;
            return vMF1;
        }
    }
    public Vector2 Velocity
    {
        get { Vector3 v = GetVecGlobal(); return new Vector2(v.x, v.z); }
    }
    public Vector2 Heading
    {
        get
        {
            Vector2 temp = GetForwardGlobal().To2D();
            if (temp.magnitude <= float.Epsilon)
            {
                return Vector2.right;
            }
            return temp.normalized;
        }
    }
    public Vector2 Right
    {
        get { return Heading.RotateRight(); }
    }
    public Vector2 Left
    {
        get { return Heading.RotateLeft(); }
    }

    public virtual BodyComponent GetBody()
    {
        return m_kCompositeCollider;
    }
    
    public virtual BoxComponent GetBox(int i)
    {
        if (m_kCompositeCollider != null)
        {
            return m_kCompositeCollider[i];
        }
        return null;
    }
    public virtual void SetDynamicScaleFactor(float fScale)
    {
        if (m_kCompositeCollider != null)
        {
            m_kCompositeCollider.Scale(fScale);
        }
        //wheel center pos and collider localpos
        float temp = fScale / m_fWheelPosScale;
        m_fWheelPosScale = fScale;
        if (this is Vehicle)
        {
            Vehicle v = this as Vehicle;
            for (int i = 0; i < 4; i++)
            {
                Vector3 vPos = v.chassis.Nxwheels[i].LocalOrignPosition;
                vPos.x *= temp; vPos.z *= temp;
                v.chassis.Nxwheels[i].LocalOrignPosition = vPos;
                v.chassis.WheelsColliders[i].transform.localPosition = v.chassis.Nxwheels[i].LocalOrignPosition;
            }
        }
    }
    public virtual void EnableGroundFriction(bool bEnable)
    {
        m_bGroundFriction = bEnable;
    }
    public bool bGroundFriction
    {
        get { return m_bGroundFriction; }
    }
    protected bool m_bMaxColliderMass = false;
    public virtual void SetMaxColliderMass(bool bMax)
    {
        m_bMaxColliderMass = bMax;
    }
    public virtual bool GetMaxColliderMass()
    {
        return m_bMaxColliderMass;
    }
    public virtual void BreakVehicle(float fAutoBreakTime)
    {
        m_bBreakVehicleOnce = true;
    }

    public virtual void SetMass(float fValue)
    {
        m_fMass = fValue;
    }
    public virtual float GetMass()
    {
        return m_fMass;
    }
    public virtual float GetCollisionMass()
    {
        return m_fCollisionMass;
    }
    public virtual Vector3 GetCurrentWaterPoint()
    {
        return m_vCurWaterPoint;
    }

    /// <summary>
    /// 当前汽车的最小转弯半径
    /// </summary>
    public float CurrentMinimalCurveRadius
    {
        get
        {
            float radius = GetMinimalCurveRadius(m_vVecGlobal.magnitude);
            return radius;
        }
    }
    /// <summary>
    /// 某速度下汽车的最小转弯半径
    /// </summary>
    /// <param name="speed"></param>
    /// <returns></returns>
    public virtual float GetMinimalCurveRadius(float speed)
    {
        //转弯半径R,角度a
        //打方向盘角度为b，最大打方向盘时角度为d
        //这些角度通过测试曲线图获得，速度与角度的曲线。所以某速度下一定有各种角度
        //（2* 3.1415926 * R）/ （ 2*3.1415926 * R / m） = c / a
        //R = m/ asin(c/a);
        float ab = m_kPhydata.GetInterpolatePointFromCurve(speed);
        ab = Mathf.Abs(ab) * Mathf.Deg2Rad;
        if (ab < 0.001f)
            ab = 0.001f;
        float f1 = m_kPhydata.fWheelBase / Mathf.Sin(ab);//弧长 弦长
        return f1;
    }
    public virtual float GetSteeringAngle(float fRadius)
    {
        float t5 = Mathf.Asin(m_kPhydata.fWheelBase / fRadius);
        return t5;
    }
    /// <summary>
    /// 获取车在速度为speed时的角度
    /// </summary>
    public virtual float GetMaxSteeringAngleInDegree(float speed)
    {
        return m_kPhydata.GetInterpolatePointFromCurve(speed);
    }
    public virtual float GetMaxSteeringAngle(float speed)
    {
        return GetMaxSteeringAngleInDegree(speed) * Mathf.Deg2Rad;
    }
    #region collision
    protected VehicleCollisionSimulator m_kCollsionSimulator;
    protected BounceSimulator m_kBounceSimulator;
    public VehicleCollisionSimulator GetCollisionSimulator()
    {
        return m_kCollsionSimulator;
    }
    #endregion
    #region BounceSimulator
    public BounceSimulator GetBounceSimulator()
    {
        return m_kBounceSimulator;
    }
    #endregion

    #region 调试绘图部分
    public virtual void OnDrawGizmos()
    {
        Color c = Gizmos.color;
        //合力
        if (SystemConfig.Instance.GizmosTotalForce)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawRay(Position, m_vTotalForce);
        }
        //当前速度下最小转弯用曲线加以显示
        if (SystemConfig.Instance.GizmosMinimalCurveRadius)
        {
            Gizmos.color = Color.cyan;
            float radius = CurrentMinimalCurveRadius;
            if (radius < 200f)//数值太大就不显示
            {
                Vector2 to = radius * Heading;
                // 左右转弯中心至车的向量
                Vector2 left = to.Rotate(Mathf.PI / 2);
                Vector2 right = -left;
                //左右转弯中心
                Vector3 leftcenter = Position.Add(left);
                Vector3 rightcenter = Position.Add(right);
                Gizmos.color = Color.cyan;
                GizmosEx.DrawCircle(leftcenter, radius);
                GizmosEx.DrawCircle(rightcenter, radius);
                Gizmos.color = Color.white;
                Gizmos.DrawLine(leftcenter, rightcenter);
            }
        }
        Gizmos.color = c;
    }

    public void OnDrawGizmosSelected()
    {
        if (RaceWorld.Instance.PartitionOfVehicle != null)
        {
            RaceWorld.Instance.PartitionOfVehicle.OnDrawGizmosCellsNearPos(Pos);
        }
    }
    #endregion
}
#endif
