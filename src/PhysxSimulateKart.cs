/*
 * Builds a kinematic kart body on top of btRaycastVehicle. The constructor fills the four wheel
 * slots and builds the chassis. It turns off Unity's gravity and makes the rigidbody kinematic,
 * then wires a composite collider into a LimitCarCollisionDetection and a
 * SimpleVehicleCollisionSimulator. The steering, boost and per-frame vehicle update overrides have
 * empty bodies here. MoveToGround places the body on the ground below a point. Uninit releases the
 * collision objects before the base state.
 */
using UnityEngine;

public class PhysxSimulateKart : btRaycastVehicle
{
    bool  m_bLockMovement;

    // Use this for initialization
    public PhysxSimulateKart(VehicleData phyData, Transform bodyTransform ,
                      Transform  lFrontWheel , Transform  rFrontWheel ,
                      Transform  lRearWheel , Transform  rRearWheel , EnmCollisionLayer clLayer,CollisionCallback callback)
         : base (phyData , bodyTransform , lFrontWheel , rFrontWheel,
                                    lRearWheel , rRearWheel)
    {
        // Wheel slots are 0 left front, 1 right front, 2 right rear and 3 left rear, so the rear
        // slots are swapped relative to argument order; all four are filled before InitChassis
        // receives the array.
        wheels[0] = lFrontWheel;
        wheels[1] = rFrontWheel;
        wheels[3] = lRearWheel;
        wheels[2] = rRearWheel;
        InitChassis(wheels, fFrontTireRadius, fRearTireRadius, fSpring, fsuspensionDistance, bodyTransform.gameObject);

        // The weight force is stored in m_vGravity while Unity's own gravity is switched off and
        // the body is made kinematic, so the physics solver does not move the body by itself.
        m_vGravity = m_kRigidBody.mass * UnityEngine.Physics.gravity;
        m_kRigidBody.useGravity = false;
        m_kRigidBody.isKinematic = true;

        m_kCompositeCollider = new BodyComponent(bodyTransform.gameObject, this , EnmCollisionLayer.CL_PLAYER);

        // Init needs the composite collider built on the line above and this vehicle.
        m_kCarCollisionCenter = new LimitCarCollisionDetection();
        m_kCarCollisionCenter.Init(m_kCompositeCollider, callback, this);

        m_kCollsionSimulator = new SimpleVehicleCollisionSimulator(this);

        // The head and tail colliders are optional; each one found takes the material of the
        // composite collider's first entry and is moved to layer 19.
        Transform tsf = bodyTransform.gameObject.transform.FindChild("collision/bodyhead");
        if (null != tsf)
        {
            tsf.collider.material = m_kCompositeCollider[0].GetCollider().material;
            tsf.gameObject.layer = 19;
        }

        tsf = bodyTransform.gameObject.transform.FindChild("collision/bodytail");
        if (null != tsf)
        {
            tsf.collider.material = m_kCompositeCollider[0].GetCollider().material;
            tsf.gameObject.layer = 19;
        }
       
    }

    /// <summary>
    /// Releases collision detection before the composite collider it was initialised with, and only
    /// then the base vehicle state.
    /// </summary>
    public override void Uninit()
    {
        m_kCarCollisionCenter.Unint();
        m_kCompositeCollider.Uninit();
        base.Uninit();
    }

    /// <summary>
    /// Expects children named car/root and collision under the center-of-mass transform; renderers
    /// are switched off and the collision subtree is deactivated, but the object itself is not
    /// destroyed.
    /// </summary>
    public override void Hide()
    {
        m_bVisible = false;
        MeshRenderer[] renders = m_CenterofMassTransform.FindChild("car/root").GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].enabled = false;
        }

        m_CenterofMassTransform.FindChild("collision").gameObject.SetActiveRecursively(false);
    }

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
    /// Registers the pair on both sides, so each collision center holds the other vehicle; kOther
    /// must already have its collision center set.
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
    public override  bool GetBoostMode()
    {
        return false;
    }
    public override bool GetShiftMode()
    {
        return false;
    }
    public override Vector3 GetCurrentMotorForce()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// Example: for vPos (5, 2, 8) the probe starts at (5, 102, 8). If no ground is hit below it,
    /// the kart is not moved and false is returned. Otherwise the kart is placed at the probe and
    /// projected down along (0, -10000, 0). If that projection fails, the kart is left at the
    /// vertical hit point and false is still returned.
    /// </summary>
    public override bool MoveToGround( Vector3 vPos)
    {
        Vector3 kStart = vPos;
        kStart.y += 100;

        Vector3 vIntersect;
        Vector3 hitNormal;

        if (false == CollisionLayer.Instance.VerticalIntersectHitPosition(kStart, out hitNormal, out vIntersect) )
        {
            return false;
        }

        SetPosition(kStart);
        Vector3 vDir = new Vector3(0f, -10000f, 0f);
        bool bOK = projectVehicleToSurface( vDir ,true);
        if (false == bOK)
        {
            SetPosition(vIntersect);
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
        return false;
    }

    /// <summary>
    /// Only the previous-velocity snapshot is refreshed each tick, so after this call it equals the
    /// current global velocity.
    /// </summary>
    public override void Update()
    {
        m_vPreVelGlobal = m_vVecGlobal;
    }
    public override void UpdateRunningRegion()
    {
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
