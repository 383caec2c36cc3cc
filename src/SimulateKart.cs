/*
 * Builds a kinematic kart body on btRaycastVehicle, set up like PhysxSimulateKart but pairing its
 * composite collider with a SimpleCarCollisionDetection and a BounceSimulator. The constructor
 * fills the wheel slots and builds the chassis. It turns off Unity gravity and makes the rigidbody
 * kinematic, then wires the collision objects. The input, boost and vehicle update overrides have
 * empty bodies. MoveToGround reports success without touching the position.
 */
using UnityEngine;

public class SimulateKart : btRaycastVehicle
{
    bool  m_bLockMovement;

    public SimulateKart(VehicleData phyData, Transform bodyTransform ,
                      Transform  lFrontWheel , Transform  rFrontWheel ,
                      Transform  lRearWheel , Transform  rRearWheel , EnmCollisionLayer clLayer,CollisionCallback callback)
         : base (phyData , bodyTransform , lFrontWheel , rFrontWheel,
                                    lRearWheel , rRearWheel)
    {
        // Slots are 0 left front, 1 right front, 2 right rear and 3 left rear; all are filled
        // before InitChassis receives the array.
        wheels[0] = lFrontWheel;
        wheels[1] = rFrontWheel;
        wheels[3] = lRearWheel;
        wheels[2] = rRearWheel;
        InitChassis(wheels, fFrontTireRadius, fRearTireRadius, fSpring, fsuspensionDistance, bodyTransform.gameObject);

        // The weight is kept in m_vGravity while Unity gravity is off and the body is kinematic,
        // so the solver does not move it.
        m_vGravity = m_kRigidBody.mass * UnityEngine.Physics.gravity;
        m_kRigidBody.useGravity = false;
        m_kRigidBody.isKinematic = true;

        m_kCompositeCollider = new BodyComponent(bodyTransform.gameObject, this , EnmCollisionLayer.CL_PLAYER);
        m_kBounceSimulator = new BounceSimulator(this);
        // Init receives the composite collider built above, the callback and this vehicle.
        m_kCarCollisionCenter = new SimpleCarCollisionDetection();
        m_kCarCollisionCenter.Init(m_kCompositeCollider, callback , this);

        // When present, the head and tail colliders copy the first composite collider's material
        // and go to layer 19.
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
    /// Collision detection is released before the composite collider it uses, then the base state.
    /// </summary>
    public override void Uninit()
    {
        m_kCarCollisionCenter.Unint();
        m_kCompositeCollider.Uninit();
        base.Uninit();
    }

    /// <summary>
    /// Requires car/root and collision children under the center-of-mass transform; renderers are
    /// disabled and collision objects deactivated.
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
    /// Links both collision centers to each other; kOther's center must exist.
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
    /// Returns true for any vPos and leaves the position unchanged.
    /// </summary>
    public override bool MoveToGround( Vector3 vPos)
    {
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
    /// Copies the current global velocity into the previous-velocity slot each tick.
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
