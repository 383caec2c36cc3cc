/*
 * Wraps a WheelCollider and the visual mesh of one wheel on a simulated chassis. The constructor
 * fixes the suspension spring and the forward and sideways friction curves. RotateTurnWheel is
 * then called once per tick: it spins and steers the mesh, reads ground contact into the public
 * ground fields and TouchState, and pushes the contact into m_kRoadPoint for road-shape checks.
 * TurnAngular sets the physical steer angle separately.
 */
using UnityEngine;

public class NxWheel
{
	public enum ENMSTATUS
	{
		ENS_NONE,	//悬空
		ENS_OTHER,	//空闲
		ENS_NEAR,	//地
		ENS_FAR,	//空中
	}
	
	/// <summary>
	/// WheelFrictionCurve is a struct, so the stored copy is edited and then reassigned; editing
	/// the collider's curve fields in place would not reach the collider.
	/// </summary>
	public void AdjustSideStiffness (float val)
	{
		sideway.stiffness = val;
		kWheel.sidewaysFriction = sideway;
	}

	public float GetSideStiffness ()
	{
		return sideway.stiffness;
	}
	
    /// <summary>
    /// Rolling history of recent contact points and normals, fed once per RotateTurnWheel call.
    /// </summary>
    public RoadPonit m_kRoadPoint = new RoadPonit();   
	public void StopWheelDistanceVisual()
	{
		m_bEnableWheelVisual = false;
	}
		
	/// <summary>
	/// wheelroot may be null, which leaves no mesh to animate; otherwise its first child is taken
	/// as the mesh. kCollider is required.
	/// </summary>
	public NxWheel (ChassisSimulator chassis, Transform wheelroot, float fRadius, float fYoffset, WheelCollider kCollider)
	{
		this.chassis = chassis;
		meshnode = (null == wheelroot) ? null : wheelroot.GetChild (0);
		parentnode = wheelroot;
		m_vOriginPos = (null == wheelroot) ? Vector3.zero : wheelroot.localPosition;
		this.fRadius = fRadius;
		ColliderTransform = kCollider.transform;
		LocalOrignPosition = ColliderTransform.localPosition;

		kWheel = kCollider;

		JointSpring kSpring = new JointSpring ();
		kSpring.spring = 400;
		kSpring.damper = 500;
		kSpring.targetPosition = 1;

		kWheel.suspensionDistance = 0.2f;
		kWheel.suspensionSpring = kSpring;

		forward.extremumValue = 20000;
		forward.extremumSlip = 1F;
		forward.asymptoteValue = 10000;
		forward.asymptoteSlip = 2F;
		forward.stiffness = 1;

		sideway.extremumValue = 10000;
		sideway.extremumSlip = 1F;
		sideway.asymptoteValue = 10000;
		sideway.asymptoteSlip = 2F;
		sideway.stiffness = 1;
		
		// Assigned only after every field is set, because the collider keeps its own copy of each
		// curve.
		kWheel.forwardFriction = forward;
		kWheel.sidewaysFriction = sideway;

		kWheel.radius = fRadius;
		eState = ENMSTATUS.ENS_NONE;
	}	
	
	public ENMSTATUS TouchState {
		get {
			return eState;
		}
	}
	public Transform SuspensionTrasnform {
		get {			
			return parentnode;
		}
	}	
	public void RotateTurnWheel (float fRpm, float fTickTime, ENMMOTIONDIR VelocityDir, float fSteering)
	{
		// Added to the accumulated roll that AngleAxis reads as degrees; moving backwards reverses
		// the spin.
		float fDrltRadian = fTickTime * fRpm;
		fDrltRadian = VelocityDir == ENMMOTIONDIR.ECMD_BACK ? -fDrltRadian : fDrltRadian;
		fCurrentRollingAngle += fDrltRadian;

		Quaternion RollingRotation = Quaternion.AngleAxis (fCurrentRollingAngle, Vector3.right);

		// Visual steering is 20 degrees at full input, so fSteering 0.5 gives 10 degrees about the
		// local forward axis, applied on top of the roll.
		float fAngle = 20.0f * fSteering;
		Quaternion SteeringRotation = Quaternion.AngleAxis (fAngle, Vector3.forward);
		if (null != meshnode) {
			meshnode.localRotation = SteeringRotation * RollingRotation;
			meshnode.localPosition = position;
		}
		if (kWheel.isGrounded) {
			WheelHit Hit;
			kWheel.GetGroundHit (out Hit);
			vGroundNormal = Hit.normal;
			vGroundPoint = Hit.point;
			bGrounded = true;
			eState = ENMSTATUS.ENS_NEAR;

			GroundedCollider = Hit.collider;
			GroundPhyMaterial = GroundedCollider.material;
			if (null != meshnode && m_bEnableWheelVisual) {
				// fDiff is how far the collider centre sits above the contact along the ground
				// normal; the mesh moves by half of radius minus that, so radius 0.4 and fDiff 0.3
				// give z 0.05.
				float fDiff = Vector3.Dot ((kWheel.transform.position - Hit.point), Hit.normal);
				position.z = kWheel.radius - fDiff;
				position.z *= 0.5f;
				meshnode.localPosition = position;
			}
		} else {
			// In the air the normal falls back to world up and the ground point is estimated one
			// radius below position along the chassis up vector. The mesh then hangs at half the
			// suspension travel, which is -0.1 with the 0.2 set in the constructor.
			bGrounded = false;
			vGroundNormal = Vector3.up;
			vGroundPoint = position - chassis.GetUpGlobal() * fRadius;
			eState = ENMSTATUS.ENS_NONE;
			GroundedCollider = null;
			GroundPhyMaterial = null;
			if (null != meshnode && m_bEnableWheelVisual) {

				position.z = -kWheel.suspensionDistance;
				position.z *= 0.5f;

				meshnode.localPosition = position;
			}
		}
        // Pushed on every call, grounded or not, so airborne estimates also enter the road
        // history.
        m_kRoadPoint.Push( vGroundPoint, vGroundNormal ); 
	}

	//转轮胎
	public void TurnAngular (float fAngle)
	{
		// Changes under 0.01 degrees leave the current steer angle in place.
		if (Mathf.Abs (fAngle - kWheel.steerAngle) < 0.01f) {
			return;
		}
		kWheel.steerAngle = fAngle;
	}

	public float WheelOffset {
		get {
			return m_fSuspensionOffset;
		}
	}

	public void OffsetRoot (float fOffset, float fExtend)
	{

	}

	public Vector3 GetPosition ()
	{
		return kWheel.transform.position;
	}

	/// <summary>
	/// Reads GroundedCollider, which is set only while the wheel is grounded.
	/// </summary>
	private void Trace ()
	{
		Debug.Log (meshnode.name + "Touch" + GroundedCollider.transform.name);
		Debug.Log ("TouchMaterial:" + GroundPhyMaterial);
	}

	public Vector3 vGroundNormal = Vector3.up;
	public Vector3 vGroundPoint = Vector3.zero;
	public ENMTERRAIN_TYPE GroundType;

	public WheelCollider kWheel;
	public Collider GroundedCollider;
	public PhysicMaterial GroundPhyMaterial;
	public Transform ColliderTransform;
	
	public float fCurrentRollingAngle;
	public float fSteeringAngle;
	public float fRadius;
	public Vector3 position;
	public bool bGrounded;
	
	public Vector3 LocalOrignPosition;
	
	private ChassisSimulator chassis;
	private WheelFrictionCurve forward = new WheelFrictionCurve ();
	private WheelFrictionCurve sideway = new WheelFrictionCurve ();
	private Transform meshnode;
	private Transform parentnode;
	private Vector3 m_vOriginPos;
	private float m_fSuspensionOffset = 0; //偏移量
	private ENMSTATUS eState; //轮胎状态
	
	/// <summary>
	/// When false, the mesh still rotates but no longer moves along z to follow the suspension.
	/// </summary>
	public bool m_bEnableWheelVisual = true;
	private Vector3 m_vOffsetDirection = new Vector3 (0, 0, -1f);
	private Vector3 m_vExtendDirection = new Vector3 (1, 0, 0);
}
