/*
 * A kart whose motion is not simulated locally: its rigid body is kinematic with gravity off, and
 * most driving, boost and steering overrides do nothing. Update only derives velocity from how the
 * position changed. The constructor wires the four wheel transforms and gives the head and tail
 * collision children the first composite collider's material on layer 10. MoveToGround places the
 * kart on the map surface using CollisionLayer and the base class projection.
 */
using UnityEngine;

public class HostPhysxSimulateKart : PhysxSimulateKart
{
    private bool m_bLockMovement = false;

    public HostPhysxSimulateKart(VehicleData phyData, Transform bodyTransform, Transform lFrontWheel, Transform rFrontWheel, Transform lRearWheel, Transform rRearWheel, EnmCollisionLayer clLayer, CollisionCallback callback)
		:base(phyData,bodyTransform,lFrontWheel,rFrontWheel,lRearWheel, rRearWheel,clLayer,callback)
    {
        // The wheel slots are indexed by the EnmPhysxWheelType values cast to int.
        wheels[(int)EnmPhysxWheelType.PWS_FRONT_WHEEL_LEFT] = lFrontWheel;
        wheels[(int)EnmPhysxWheelType.PWS_FRONT_WHEEL_RIGHT] = rFrontWheel;
        wheels[(int)EnmPhysxWheelType.PWS_BACK_WHEEL_LEFT] = lRearWheel;
        wheels[(int)EnmPhysxWheelType.PWS_BACK_WHEEL_RIGHT] = rRearWheel;

        m_vGravity = m_kRigidBody.mass * Physics.gravity;//施加重力,为克服空气阻力
        m_kRigidBody.useGravity = false;

        //控制车辆为杆杠体，仅受碰撞力影响
        m_kRigidBody.isKinematic = true;

        // Either child may be absent, and each one found is set up independently.
        Transform bodyhead = bodyTransform.gameObject.transform.FindChild("collision/bodyhead");
        if (bodyhead != null)
        {
            bodyhead.collider.material = m_kCompositeCollider[0].GetCollider().material;
            bodyhead.gameObject.layer = 10;
        }

        Transform bodytail = bodyTransform.gameObject.transform.FindChild("collision/bodytail");
        if (bodytail != null)
        {
            bodytail.collider.material = m_kCompositeCollider[0].GetCollider().material;
            bodytail.gameObject.layer = 10;
        }
    }

    /// <summary>
    /// The flag is only stored and reported back; nothing in this class reads it to stop motion.
    /// </summary>
    public override void LockMovement(bool bLock)
    {
        m_bLockMovement = bLock;
    }

    public override bool GetLockMovement()
    {
        return m_bLockMovement;
    }

    public override void EnableKinematic()
    {
        m_kRigidBody.isKinematic = true;
    }
    public override void DisableKinematic()
    {
        m_kRigidBody.isKinematic = true;
    }
    public override bool IsKinematic()
    {
        return m_kRigidBody.isKinematic;
    }

    /// <summary>
    /// Registers the pair on both vehicles, so each collision center holds the other.
    /// </summary>
    public override void SetKeepLiveVehicle(btVehicleBase kOther)
    {
        m_kCarCollisionCenter.AddKeepLivePair(kOther);
        kOther.m_kCarCollisionCenter.AddKeepLivePair(this);
    }

    public override void StartBoost(float fTime)
    {
        
    }
    public override void StartBoost(float fTime, float fSpeed)
    {
        
    }
    public override void StopBoost()
    {
     
    }
    public override bool GetBoostMode()
    {
        return false;
    }

    public override bool GetShiftMode()
    {
        return false;
    }
	public override   Vector3 GetCurrentMotorForce()
    {
        return Vector3.zero;
    }
    

    /// <summary>
    /// Starts 100 units above vPos, and if no vertical hit is found the kart does not move.
    /// Otherwise it is placed at the raised point and projected along (0, -10000, 0). If that
    /// fails, it is left at v2 and false is returned.
    /// </summary>
    public override bool MoveToGround(Vector3 vPos)
    {
        Vector3 vPosOrgin = vPos;
        vPosOrgin.y += 100;
        Vector3 v1, v2;
        if (!CollisionLayer.Instance.VerticalIntersectHitPosition(vPosOrgin, out v1, out v2))//垂直射线没有碰撞到mapcollider层
        {
            return false;
        }

        SetPosition(vPosOrgin);
        Vector3 vecDown = new Vector3(0, -10000, 0);
        bool b = projectVehicleToSurface(vecDown, true);
        if (!b)
        {
            SetPosition(v2);
            return false;
        }
        return true;
    }

    public override void AISteeringNew(bool bAccelation, bool bBrake, bool bBackward, float fSteering)
    {
    }
    public override void Steering(bool bAccelation, bool bBrake, float fSteering)
    {
    }

    public override bool CheckCanDriveNow()
    {
        return (false);
    }

    public override void Update()
    {
        //计算车辆实际速度
        m_vPreVelGlobal = m_vVecGlobal;
        // Velocity is displacement over frame time: moving 0.5 units in 0.02 s gives 25 units per
        // second. The previous value is saved first so both frames stay available.
        m_vVecGlobal = (GetPosition() - prePos) / Time.deltaTime;
        prePos = GetPosition();
    }

    public override void UpdateVehicle()
    {
 	}
    public override void ChangeVehicleRunningMode(RUNNING_MDOE eMode, object data)
    {
    }
    public override void OnGUI()
    {
    }
}
