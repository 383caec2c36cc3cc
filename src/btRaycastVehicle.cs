/*
 * Runs a four-wheeled vehicle whose wheels are probed by segment tests against the
 * HeightMapManager height map instead of physics raycasts. InitChassis links the rigidbody and
 * adds the wheels in the order front-left, front-right, rear-right, rear-left, so indices 0 and 1
 * are the front wheels and 2 and 3 the rear wheels. The rest of the class relies on that order. On
 * each SynchronizeWheel call, some wheels are probed, contact is shared between wheels on the same
 * side, and the contact state is refreshed. Spring-damper suspension forces are then applied at
 * the contact points. doSteering and DoWheelSteering instead turn and move the body directly
 * through the base class's yaw, position, rotation and velocity setters.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class btRaycastVehicle : btVehicleBase
{
  /// constants
  const float DRAG = 5.0f;
  const float RESISTANCE = 50.0f;
  /// <summary>
  /// Negative factors that turn a slip angle in radians into a lateral force factor. For example, a
  /// front slip of 0.5 gives -5 * 0.5 = -2.5, which MAX_GRIP clamps to -2 before it is scaled by
  /// half the weight.
  /// </summary>
  const float CA_R = -5.20f;		//cornering stiffness
  const float CA_F = -5.0f;
  const float MAX_GRIP = 2.0f;	//1.0 ~ 3.0 force multipiler when loosing traction
  
  protected float m_tau;
  protected float m_damping;

  protected List<btWheelInfo> m_wheelInfo = new List<btWheelInfo>();

	protected btVehicleRaycaster m_vehicleRaycaster;
	protected float m_pitchControl;

	protected float m_steeringValue;

  protected int m_indexRightAxis;
	protected int m_indexUpAxis;
	protected int m_indexForwardAxis;

  /// <summary>
  /// UpdateContaceState sets this from the number of touching wheels, 0 to 4. doSteering only acts
  /// when it is CS_FOURWHEEL.
  /// </summary>
  public CONTACTSTATE  m_eContactState = CONTACTSTATE.CS_FOURWHEEL;
  public float m_fFrontDistance = 0.2f;
  public float m_fBackDistacne  = 0.2f;
  
  protected float m_fSteeringAngle;

  protected GameObject BodyObject;

  protected Vector2 m_vTraction = Vector2.zero;
  protected Vector2 m_vResistance = Vector2.zero;

  protected float motortorque;
  protected float braketorque;

  private float m_track_connect_accel;
  /// <summary>
  /// Index, kept in 0..3, of the wheel that SynchronizeWheel probes first. It advances by one on
  /// each call, so the probes rotate through the wheels.
  /// </summary>
  private int iCurIngore;

  /// <summary>
  /// Planar velocity that persists between DoWheelSteering calls, which integrate it from
  /// acceleration.
  /// </summary>
  private Vector2 velocity_wc = Vector2.zero;

  private Vector3 m_vGroundNormal = Vector3.up;
  /// <summary>
  /// Contact normal for each wheel index, refreshed by SimulateFlying and SynchronizeWheel.
  /// </summary>
  public Vector3[] m_arrGroundNormal = new Vector3[4];
  public Vector3[] m_arrGroundPoint = new Vector3[4];
	
	public btRaycastVehicle(VehicleData phydata,Transform bodyTransform,Transform lFrontWheel,Transform rFrontWheel,Transform lRearWheel,Transform  rRearWheel) : base(phydata,bodyTransform,lFrontWheel,rFrontWheel,lRearWheel,rRearWheel)
  {
    m_pitchControl = 0;
    m_indexRightAxis   = 0;
    m_indexUpAxis      = 2;
    m_indexForwardAxis = 1;
  }

  private bool Init(btVehicleTuning tuning,Rigidbody chassis,btVehicleRaycaster raycaster)
  {
    // On any null argument, Init returns before touching any state.
    if (null==chassis || null==tuning || null == raycaster )
    {
      return false;
    }
 
	  m_vehicleRaycaster = raycaster;
		m_pitchControl = 0f;

    m_kRigidBody = chassis;
    m_indexRightAxis = 0;
    m_indexUpAxis = 2;
    m_indexForwardAxis = 1;

    defaultInit(tuning);

    return true;
  }

	private void defaultInit(btVehicleTuning tuning)
  {	
    m_steeringValue = 0;	
  }

  public void InitChassis(Transform[] wheels,float fFrontTireRadius,float fRearTireRadius,float fSpring,float fsuspensionDistance,GameObject body)
  {
    // Init reassigns m_kRigidBody to the same chassis; its return value is not checked here.
    m_kRigidBody = body.GetComponent<Rigidbody>();
    Init(new btVehicleTuning(),m_kRigidBody,new btVehicleRaycaster());
    BodyObject   = body;
    this.fFrontTireRadius   = fFrontTireRadius;
    this.fRearTireRadius    = fRearTireRadius;
    this.fsuspensionDistance = fsuspensionDistance;
      
    // FindChild only searches direct children. SetActiveRecursively(false) deactivates that child
    // and everything under it.
    Transform collider = body.transform.FindChild("WheelColliders");
    // The cast to UnityEngine.Object makes the comparison use Unity's null check, which also
    // treats destroyed objects as null.
    if (null!=(Object)collider)
    {
      collider.gameObject.SetActiveRecursively(false);
    }
      
    CaculateMassCenter(body);
    // The order here fixes the wheel indices: 0 front-left, 1 front-right, 2 rear-right, 3
    // rear-left. GetwheelsPosition, UpdateContaceState and the side pairing in SynchronizeWheel
    // all depend on it.
    addWheel(m_vOffsetFL, Vector3.down, Vector3.right, fsuspensionDistance, fFrontTireRadius, new btVehicleTuning(), true);
    addWheel(m_vOffsetFR, Vector3.down, Vector3.right, fsuspensionDistance, fFrontTireRadius, new btVehicleTuning(), true);
    addWheel(m_vOffsetRR, Vector3.down, Vector3.right, fsuspensionDistance, fRearTireRadius, new btVehicleTuning(), false);
    addWheel(m_vOffsetRL, Vector3.down, Vector3.right, fsuspensionDistance, fRearTireRadius, new btVehicleTuning(), false);
  }
  void CaculateMassCenter(GameObject body)
  {
    m_kRigidBody.centerOfMass = Vector3.zero;
  }

	btWheelInfo addWheel( Vector3 connectionPointCS,Vector3 wheelDirectionCS0,Vector3 wheelAxleCS,float suspensionRestLength,float wheelRadius,btVehicleTuning tuning,bool isFrontWheel ) 
	{
    // The struct local is declared without new, so C# requires every field to be assigned before
    // it is passed on. A new field in the struct must get a line here.
    btWheelInfoConstructionInfo ci;
		ci.m_chassisConnectionCS =connectionPointCS;
		ci.m_wheelDirectionCS = wheelDirectionCS0;
		ci.m_wheelAxleCS = wheelAxleCS;
		ci.m_suspensionRestLength = suspensionRestLength;
		ci.m_wheelRadius = wheelRadius;
		ci.m_suspensionStiffness = tuning.m_suspensionStiffness;
		ci.m_wheelsDampingCompression = tuning.m_suspensionCompression;
		ci.m_wheelsDampingRelaxation = tuning.m_suspensionDamping;
		ci.m_frictionSlip = tuning.m_frictionSlip;
		ci.m_bIsFrontWheel = isFrontWheel;
    ci.m_maxSuspensionTravel = tuning.m_maxSuspensionTravel;

    ci.m_maxSuspensionForce = tuning.m_maxSuspensionForce;

    m_wheelInfo.Add(new btWheelInfo(ci));

    // The new wheel gets its world hard point and pose right away, so it is valid before the first
    // probe.
    btWheelInfo wheel = m_wheelInfo[getNumWheels() - 1];
    updateWheelTransformsWS(wheel,false);
    updateWheelTransform(getNumWheels()-1, false);
    
    return wheel;
	}

  protected int getNumWheels()
  {
    return m_wheelInfo.Count;
  }
  protected btWheelInfo Wheels(int idx)
  {
    // An out-of-range index gives null. doSteering dereferences indices 0 to 3 without a check, so
    // it needs all four wheels.
    if (idx < getNumWheels() && idx >= 0)
    {
      return m_wheelInfo[idx];
    }
    return null;
  }
  public Transform getChassisWorldTransform()
  {
    return m_CenterofMassTransform;
  }

  void updateWheelTransformsWS(btWheelInfo wheel,bool interpolatedTransform)
  {
    // Every refresh clears the contact flag. Only a probe through rayCast sets it again, so a
    // wheel counts as touching only until its transforms are next refreshed.
    wheel.m_raycastInfo.m_isInContact = false;
    
    wheel.m_raycastInfo.m_hardPointWS = m_CenterofMassTransform.localToWorldMatrix.MultiplyPoint(wheel.m_chassisConnectionPointCS);
    wheel.m_raycastInfo.m_wheelDirectionWS = m_CenterofMassTransform.TransformDirection(wheel.m_wheelDirectionCS);
    wheel.m_raycastInfo.m_wheelAxleWS      = m_CenterofMassTransform.TransformDirection(wheel.m_wheelAxleCS);
  }

  void updateWheelTransform(int wheelIndex,bool interpolatedTransform)
  {
    btWheelInfo wheel = m_wheelInfo[wheelIndex];
    
    updateWheelTransformsWS(wheel, interpolatedTransform);
    
    Vector3 up       = -wheel.m_raycastInfo.m_wheelDirectionWS;
    Vector3 right    = wheel.m_raycastInfo.m_wheelAxleWS;
    float steering     = wheel.m_steering;

    // AngleAxis takes degrees, so m_steering and m_rotation are read as degrees. The wheel is
    // steered about its up axis and then spun about its axle.
    Quaternion steeringOrn   = Quaternion.AngleAxis(steering, up);
    Quaternion rotatingOrn   = Quaternion.AngleAxis(-wheel.m_rotation, right);

    wheel.setRotation(steeringOrn * rotatingOrn);
    // Hangs the wheel below its hard point by the suspension length. For example, a hard point at
    // y = 1 with a downward direction and length 0.3 puts the origin at y = 0.7.
    wheel.setOrigin(wheel.m_raycastInfo.m_hardPointWS + (wheel.m_raycastInfo.m_wheelDirectionWS * wheel.m_raycastInfo.m_suspensionLength));
  }

  protected bool projectVehicleToSurface(Vector3 ray,bool btranslate_vehicle)
  {
    // A zero-length ray cannot be probed, so the body is left where it is.
    if (ray.magnitude <= 0)
    {
      return false;
    }

    for (int i = 0; i < getNumWheels(); i++)
    {
      updateWheelTransform(i, false);
    }

    float lowest = -1;
    int   lowestIdx = 0;
    int   secLowestIdx = 0, thirdLowestIdx = 0;

    // Holds one distance per wheel, so this only supports up to four wheels.
    float[] cast = new float[4];

    for (int i = 0; i < m_wheelInfo.Count; i++)
    {
      cast[i] = rayCast(m_wheelInfo[i], ray);
      // Removes the tire radius so the value is the gap between the tire bottom and the ground. It
      // is negative when the tire is sunk in.
      cast[i] = cast[i] - m_wheelInfo[i].m_wheelsRadius;
      if (m_wheelInfo[i].m_raycastInfo.m_isInContact == false)
      {
        // As soon as any wheel misses, the method returns false without moving the body. Wheels
        // already probed keep their new contact data.
        return false;
      }
      if (cast[i] < lowest || i == 0)
      {
        lowest = cast[i];
        lowestIdx = i;
      }
    }

    bool first = true;
    for (int i = 0; i < m_wheelInfo.Count; i++)
    {
      if (i == lowestIdx)
      {
        continue;
      }
      if (cast[i] < lowest || first)
      {
        lowest = cast[i];
        secLowestIdx = i;
        first = false;
      }
    }
    first = true;
    for (int i = 0; i < m_wheelInfo.Count; i++)
    {
      if (i == lowestIdx || i == secLowestIdx)
      {
        continue;
      }
      if (cast[i] < lowest || first)
      {
        lowest = cast[i];
        thirdLowestIdx = i;
        first = false;
      }
    }


    // Only the smallest gap moves the body. For gaps of 0.3, 0.1, 0.4 and 0.2, the body drops by
    // 0.1 so the closest tire just touches. A gap of -0.05 would lift it by 0.05.
    lowest = cast[lowestIdx];
    btWheelInfo lowWheel = m_wheelInfo[lowestIdx];
    btWheelInfo secLowWheel = m_wheelInfo[secLowestIdx];
    btWheelInfo thirdLowWheel = m_wheelInfo[thirdLowestIdx];

    Vector3 pos = GetPosition();
    pos.y -= lowest;
    SetPosition(pos);
    return true;
  }

  private float rayCast(btWheelInfo wheel)
  {
    float depth = -1;
    //use the wheel radius, not the suspension, since the wheels can be higher off the ground than maximum suspension (flying in the air)
    float raylen = wheel.getSuspensionRestLength() + wheel.m_wheelsRadius + wheel.m_maxSuspensionTravel;
    Vector3 down    = -GetUpGlobal();
    Vector3 downc = down * raylen;

    depth = rayCast(wheel, downc);
    
    // The no-contact result -1 is compared exactly. The suspension then rests at its rest length
    // with no velocity and a factor of 1, so SynchronizeWheel adds no spring or damper force.
    if (depth == -1f)
    {
      //wheel is not in contact with the ground
      wheel.m_raycastInfo.m_suspensionLength = wheel.getSuspensionRestLength();
      wheel.m_suspensionRelativeVelocity = 0f;
      wheel.m_raycastInfo.m_contactNormalWS = -wheel.m_raycastInfo.m_wheelDirectionWS;
      wheel.m_clippedInvContactDotSuspension = 1f;
    }
    else
    {
      //contact point - stays where it is
      wheel.m_raycastInfo.m_suspensionLength = depth - wheel.m_wheelsRadius;
      float minSuspensionLength = wheel.getSuspensionRestLength() - wheel.m_maxSuspensionTravel;
      float maxSuspensionLength = wheel.getSuspensionRestLength() + wheel.m_maxSuspensionTravel;
      // Keeps compression within rest length plus or minus travel. With rest 0.5, travel 0.2 and
      // radius 0.4, a depth of 0.7 gives 0.3 (the minimum), and a depth of 1.3 gives 0.9, clamped
      // to 0.7.
      wheel.m_raycastInfo.m_suspensionLength = Mathf.Clamp(wheel.m_raycastInfo.m_suspensionLength, minSuspensionLength, maxSuspensionLength);

      Vector3 rel_pos = wheel.m_raycastInfo.m_contactPointWS - m_CenterofMassTransform.position;
      Vector3 chassis_velocity_at_contactPoint = m_kRigidBody.GetRelativePointVelocity(rel_pos);
      // projVel is the chassis point velocity measured along the contact normal.
      float projVel = Vector3.Dot(wheel.m_raycastInfo.m_contactNormalWS, chassis_velocity_at_contactPoint);
      float denominator = Vector3.Dot(wheel.m_raycastInfo.m_contactNormalWS, wheel.m_raycastInfo.m_wheelDirectionWS);

      // The denominator is -1 on flat ground with the wheel pointing straight down, which gives a
      // factor of 1. Near -0.1 or above, the ground is almost parallel to the suspension, so the
      // factor is capped at 10 and the velocity zeroed instead of dividing by a value near zero.
      // For example, -0.5 gives a factor of 2, which doubles the spring force.
      if (denominator >= -0.1f)
      {
        wheel.m_suspensionRelativeVelocity = 0f;
        wheel.m_clippedInvContactDotSuspension = 10f;
      }
      else
      {
        float inv = -1f / denominator;
        wheel.m_suspensionRelativeVelocity = projVel * inv;
        wheel.m_clippedInvContactDotSuspension = inv;
      }

    }

    return depth;
  }

  private float rayCast(btWheelInfo wheel,Vector3 ray)
  {
    // Refreshes the hard point first so the probe starts from the current body pose. This also
    // clears the contact flag.
    updateWheelTransformsWS(wheel, false);

    float depth = -1f;
    
    Vector3 from = wheel.m_raycastInfo.m_hardPointWS;
    // The contact point defaults to the ray's end and only moves when the terrain is hit.
    wheel.m_raycastInfo.m_contactPointWS = from + ray;

    float m = ray.magnitude;

    Vector3 to =  from + ray;
    
    if (HeightMapManager.Instance.bValidate)
    {

      float toHeight = HeightMapManager.Instance.Height(to.x, to.z);
      float fromHeight = HeightMapManager.Instance.Height(from.x, from.z);

      // dFrom and dTo are the signed heights of the ray's ends above the terrain directly beneath
      // them.
      float dFrom = from.y - fromHeight;
      float dTo = to.y - toHeight;

      // Opposite signs mean the ray crosses the ground. The terrain is treated as linear between
      // the two samples, so with dFrom 0.6 and dTo -0.2 the hit lies at 0.6 / 0.8 = 0.75 of the
      // ray, and the depth is 0.75 times the ray length.
      if (dFrom * dTo < 0)
      {
        //ray casted intersected with the terrian
        Vector3 inter = dFrom / (dFrom - dTo) * ray + from;
        Vector3 normal = HeightMapManager.Instance.Normal(inter.x,inter.y,inter.z);

        depth = (inter - from).magnitude;
        wheel.m_raycastInfo.m_contactPointWS = inter;
        wheel.m_raycastInfo.m_contactNormalWS = normal;
        wheel.m_raycastInfo.m_isInContact = true;
        wheel.m_raycastInfo.m_groundObject = HeightMapManager.Instance.Collider(inter.x, inter.y, inter.z);
      }
      else if (dFrom <= 0)
      {
        //lower than the terrian
        Vector3 inter = from;
        inter.y = fromHeight;
        Vector3 normal = HeightMapManager.Instance.Normal(inter.x, inter.y, inter.z);

        depth = dFrom;
        wheel.m_raycastInfo.m_contactPointWS = inter;
        wheel.m_raycastInfo.m_contactNormalWS = normal;
        wheel.m_raycastInfo.m_isInContact = true;
        wheel.m_raycastInfo.m_groundObject = HeightMapManager.Instance.Collider(inter.x, inter.y, inter.z);
      }
      else
      {
        //intersection not found in the terrain, assume that no intersection exist
        wheel.m_raycastInfo.m_isInContact = false;
        wheel.m_raycastInfo.m_contactNormalWS = Vector3.up;
        wheel.m_wheelsSuspensionForce = 0f;
      }
    }
    else
    {
      wheel.m_raycastInfo.m_isInContact = false;
      wheel.m_raycastInfo.m_contactNormalWS = Vector3.up;
      wheel.m_wheelsSuspensionForce = 0f;
    }
    // Runs after every branch, including misses and an invalid height map.
    wheel.updateWheel(m_kRigidBody, ref wheel.m_raycastInfo);

    return depth;
  }

  public override Vector3 GetwheelsPosition(int idx)
  {
    // An index past the wheel list throws here, before the switch.
    btWheelInfo wheel = m_wheelInfo[idx];

    // Adds the suspension offset along the wheel's world direction to the stored base offset for
    // that index, in the same wheel order as InitChassis.
    Vector3 pos = wheel.m_raycastInfo.m_wheelDirectionWS * wheel.m_raycastInfo.m_suspensionLength;

    switch (idx)
    {
      case 0:
        {
          pos += vFrontLeft;
        }
        break;
      case 1:
        {
          pos += vFrontRight;
        }
        break;
      case 2:
        {
          pos += vBackRight;
        }
        break;
      case 3:
        {
          pos += vBackLeft;
        }
        break;
      default:
        break;
    }
    return pos;

  }


  void DoWheelSteering(float fTickTime)
  {
    GetEulerAngle();

    // The yaw is in degrees, and sn/cs rotate between world and car axes.
    float sn = Mathf.Sin(Mathf.Deg2Rad * m_fYaw);
    float cs = Mathf.Cos(Mathf.Deg2Rad * m_fYaw);

    //velocity in car space
    Vector2 velocity_lc = Vector2.zero;
    velocity_lc.x = cs * velocity_wc.y + sn * velocity_wc.x;
    velocity_lc.y = -sn * velocity_wc.y + cs * velocity_wc.x;

    // The half wheelbase times the yaw rate gives the sideways speed at an axle caused by
    // rotation.
    float yawspeed = m_kPhydata.fWheelBase * 0.5f * m_fAngularVelocity;

    float rot_angle = 0f;
    // With no forward speed, the atan2 angles are set to zero, so a stopped car has no slip.
    if (velocity_lc.x == 0f)
    {
      rot_angle = 0f;
    }
    else
    {
      rot_angle = Mathf.Atan2(yawspeed, velocity_lc.x);
    }

    float sideslip = 0f;
    if (velocity_lc.x == 0f)
    {
      sideslip = 0f;
    }
    else
    {
      sideslip = Mathf.Atan2(velocity_lc.y, velocity_lc.x);
    }

    //slip angle
    float slipanglefront = sideslip + rot_angle - m_fSteeringAngle;
    float slipanglerear  = sideslip - rot_angle;

    // weight is the per-axle load, half the mass times gravity; weight_half is half the mass and
    // is used to turn force into acceleration.
    float gravity = 9.8f;

    //force
    float weight_half = m_kRigidBody.mass * 0.5f;
    float weight = m_kRigidBody.mass * gravity * 0.5f;

    Vector2 vec_Ff = Vector2.zero;
    Vector2 vec_Fr = Vector2.zero;

    vec_Ff.x = 0;
    vec_Ff.y = CA_F * slipanglefront;
    // Clamps the factor to plus or minus MAX_GRIP before scaling by the load, so lateral force
    // saturates once slip grows large.
    vec_Ff.y = Mathf.Min(MAX_GRIP, vec_Ff.y);
    vec_Ff.y = Mathf.Max(-MAX_GRIP, vec_Ff.y);
    vec_Ff.y *= weight;

    vec_Fr.x = 0;
    vec_Fr.y = CA_R * slipanglerear;
    vec_Fr.y = Mathf.Min(MAX_GRIP, vec_Fr.y);
    vec_Fr.y = Mathf.Max(-MAX_GRIP, vec_Fr.y);
    vec_Fr.y *= weight;

    Vector2 vec_Fmg = Vector2.zero;
    Vector2 vec_Fwl = Vector2.zero;

    // Mathf.Sign returns 1 for zero, so at rest the brake torque acts as backward traction.
    m_vTraction.x = motortorque - (braketorque) * Mathf.Sign(velocity_lc.x);
    m_vTraction.y = 0f;

    m_vResistance.x = -m_vResistance.x * Mathf.Sign(velocity_lc.x);
    vec_Fwl = m_vTraction + m_vResistance;

    vec_Fmg.x = Mathf.Sin(m_fSteeringAngle) * vec_Ff.x + vec_Fr.x + vec_Fwl.x;

    Vector2 accel_lc = Vector2.zero;
    accel_lc.x = vec_Fmg.x / weight_half;
    accel_lc.y = vec_Fmg.y / weight_half;

    //acceleration in world space
    Vector2 accel_wc = Vector2.zero;
    accel_wc.x = cs * accel_lc.y + sn * accel_lc.x;
    accel_wc.y = -sn * accel_lc.y + cs * accel_lc.x;

    velocity_wc.x += fTickTime * accel_wc.x;
    velocity_wc.y += fTickTime * accel_wc.y;

    m_vVecGlobal.x = velocity_wc.y;
    m_vVecGlobal.y = 0f;
    m_vVecGlobal.z = velocity_wc.x;

    Vector3 pos = GetPosition();
    pos.x = pos.x + velocity_wc.x * fTickTime;
    pos.z = pos.z + velocity_wc.y * fTickTime;

    // When the height map is valid, the height is snapped to the terrain, so this model moves only
    // in the ground plane.
    if (HeightMapManager.Instance.bValidate)
    {
      pos.y = HeightMapManager.Instance.Height(pos.x, pos.z);
    }
    
    SetPosition(pos);

    //angular acceleration
    float torque_yaw = m_kPhydata.b * vec_Ff.y - m_kPhydata.c * vec_Fr.y;
    float angular_accel = torque_yaw / m_kPhydata.inertia;
    m_fAngularVelocity += fTickTime * angular_accel;

    m_fYaw += fTickTime * m_fAngularVelocity * Mathf.Rad2Deg;

    SetEulerAngleY(m_fYaw);
  }

  public void doSteering(float fTickTime)
  {
    // Steering only applies when the angle is noticeable and all four wheels touch the ground, so
    // the body never turns while airborne or tipping.
    if (Mathf.Abs(m_fSteeringAngle) < 0.001f || m_eContactState != CONTACTSTATE.CS_FOURWHEEL)
    {
      return;
    }

    if (m_kRigidBody.isKinematic)
    {
      return;
    }

//direct control
    GetEulerAngle();
    float radius = float.PositiveInfinity;
    if (m_fSteeringAngle != 0)
    {
      // The steering angle is in radians here. With a wheelbase of 2.5 and a steering angle of
      // 0.1, the radius is about 25.04. A speed of 10 then gives about 0.4 rad/s, or about 0.46
      // degrees over a 0.02 s tick.
      radius = m_kPhydata.fWheelBase / Mathf.Sin(m_fSteeringAngle);
    }

    // Only the horizontal speed sets the turn rate.
    float v = Mathf.Sqrt(m_vVecGlobal.x * m_vVecGlobal.x + m_vVecGlobal.z * m_vVecGlobal.z);
    m_fAngularVelocity = v/radius;
    float delta = fTickTime * m_fAngularVelocity * Mathf.Rad2Deg;

    m_fYaw += delta;

    SetEulerAngleY(m_fYaw);

    //find the normal first
    int groundPointCnt = 0;
    // Contact normals are summed onto world up. Only the direction is used afterwards, because
    // proj is normalized and LookRotation only needs an up hint.
    Vector3 normal = Vector3.up;

    for (int i = 0; i < 4; i++)
    {
      btWheelInfo wheelInfo = Wheels(i);
      if (wheelInfo.m_raycastInfo.m_isInContact)
      {
        groundPointCnt++;
        normal += wheelInfo.m_raycastInfo.m_contactNormalWS;
      }
    }
    if (groundPointCnt != 0)
    {
      normal /= groundPointCnt;
    }

    // The cross of the body's right axis with the ground normal gives a forward direction lying on
    // the ground. With the normal up and right along x, this is +z.
    Vector3 proj = -Vector3.Cross(normal, GetRightGlobal());

    proj.Normalize();

    Vector3 imaginary_right = Vector3.Cross(normal, proj);

    // Faces the body along the ground-aligned forward with the averaged normal as up, which sets
    // pitch and roll from the contact normals.
    Quaternion clShape = Quaternion.LookRotation(proj, normal);

    SetRotation(clShape);

    //velocity
    Vector3 dir = Vector3.zero;
    // The speed is kept but redirected along the new forward or backward axis. Any other motion
    // direction zeroes the velocity.
    switch (VelocityDir)
    {
      case ENMMOTIONDIR.ECMD_FORWARD:
        {
          dir = proj * m_vVecGlobal.magnitude;
        }
        break;
      case ENMMOTIONDIR.ECMD_BACK:
        {
          proj = -proj;
          dir = proj * m_vVecGlobal.magnitude;
        }
        break;
      default:
        {
          proj = Vector3.zero;
          dir = Vector3.zero;
        }
        break;
    }

    //adjust velocity
    
    SetVecGlobal(dir);
  }




  public void SimulateFlying(float fTime,ENMMOTIONDIR VelocityDir)
  {
    for (int i = 0; i < 4; i++)
    {
      // Every wheel is probed over its full ray, so contact and normals are fresh even though no
      // forces follow.
      rayCast(m_wheelInfo[i]);

      m_arrGroundNormal[i] = m_wheelInfo[i].m_raycastInfo.m_contactNormalWS;
    }

    // Front wheels are centred and no wheel gets drive rpm; front wheels still receive
    // CurrentSteering.
    m_wheelInfo[0].TurnAngular(0f);
    m_wheelInfo[1].TurnAngular(0f);

    for (int i = 0; i < 4; i++)
    {
      float CurSteering = 0f;
      if (i == 0 || i == 1)
      {
        CurSteering = CurrentSteering;
      }
      m_wheelInfo[i].RotateTurnWheel(0f, fTime, VelocityDir,CurSteering);
    }

    UpdateContaceState();
  }

	public void SynchronizeWheel(float fAngle,float fRpm,float fTime,ENMMOTIONDIR VelocityDir)
	{
    iCurIngore++;
    for (int i = 0; i < 4; i++)
    {
      // The modulo is stored back, so the index never grows past 3.
      iCurIngore = iCurIngore % 4;
      if (i == iCurIngore)
      {
        float fHitD = rayCast(m_wheelInfo[i]);

        // If the chosen wheel misses, the other three are probed. If it hits, only the diagonally
        // opposite wheel, (index + 2) % 4, is probed. Wheels that are not probed keep their
        // previous contact data.
        if (fHitD == -1)
        {
          //calculate other three points
          for (int j = 0; j < 4; j++)
          {
            if (j != iCurIngore)
            {
              rayCast(m_wheelInfo[j]);

              m_arrGroundNormal[j] = m_wheelInfo[j].m_raycastInfo.m_contactNormalWS;
            }
          }
        }
        else
        {
          int frontid = (iCurIngore + 2) % 4;
          rayCast(m_wheelInfo[frontid]);
          m_arrGroundNormal[frontid] = m_wheelInfo[frontid].m_raycastInfo.m_contactNormalWS;
        }
      }
      m_arrGroundNormal[i] = m_wheelInfo[i].m_raycastInfo.m_contactNormalWS;
    }

		m_wheelInfo[0].TurnAngular(fAngle);
		m_wheelInfo[1].TurnAngular(fAngle);

		for(int i=0;i<4;i++)
		{
      float CurSteering = 0f;
      if (i == 0 || i == 1)
      {
        CurSteering = CurrentSteering;
      }
      m_wheelInfo[i].RotateTurnWheel(fRpm,fTime,VelocityDir,CurSteering);
		}

    // A kinematic body still gets its wheels probed and spun, but it skips contact sharing, the
    // contact-state update and forces.
    if (m_kRigidBody.isKinematic)
    {
      return;
    }

    Vector3 av = m_kRigidBody.angularVelocity;
    av.x = 0.0f;
    av.y = 0.0f;
    av.z = 0.0f;

    m_kRigidBody.angularVelocity = av;//avoid the unexpected rotation
    
    //synchronize the wheels together
    if (m_wheelInfo[0].m_raycastInfo.m_isInContact != m_wheelInfo[3].m_raycastInfo.m_isInContact)
    {
      int a = 0, b = 3;
      if (m_wheelInfo[0].m_raycastInfo.m_isInContact)
      {
        a = 3;
        b = 0;
      }
      btWheelInfo li1 = m_wheelInfo[a];
      btWheelInfo li2 = m_wheelInfo[b];
      li1.m_raycastInfo = li2.m_raycastInfo;
      m_arrGroundNormal[a] = m_arrGroundNormal[b];
    }
    

    //synchronize the wheels together
    if (m_wheelInfo[1].m_raycastInfo.m_isInContact != m_wheelInfo[2].m_raycastInfo.m_isInContact)
    {
      int a = 1, b = 2;

      if(m_wheelInfo[1].m_raycastInfo.m_isInContact)
      {
        a = 2;
        b = 1;
      }
      btWheelInfo li1 = m_wheelInfo[a];
      btWheelInfo li2 = m_wheelInfo[b];

      li1.m_raycastInfo = li2.m_raycastInfo;
      m_arrGroundNormal[a] = m_arrGroundNormal[b];
    }

    UpdateContaceState();
    //update the suspension force 
		for (int i=0;i<getNumWheels();i++)
		{
			btWheelInfo wheel = m_wheelInfo[i];

			if ( wheel.m_raycastInfo.m_isInContact )
			{
				float force;
				//spring
				float	restLen = wheel.getSuspensionRestLength();
				float current_length = wheel.m_raycastInfo.m_suspensionLength;
				
				float length_diff = (restLen - current_length);

				// The spring force is proportional to compression and scaled by the clipped factor
				// from rayCast. For example, with stiffness 20, rest 0.5, current 0.4 and factor
				// 1, the value is 2.
				force = wheel.m_suspensionStiffness * length_diff * wheel.m_clippedInvContactDotSuspension;

				//damper
				float projected_rel_vel = wheel.m_suspensionRelativeVelocity;
				{		
					float	susp_damping;
					float damping;
					// Compressing (negative relative velocity) uses the compression coefficient,
					// and extending uses relaxation. With velocity -0.5 and compression 4, the
					// damping is -2, so the example's value becomes 4.
					if ( projected_rel_vel < 0.0 )
					{
						susp_damping = wheel.m_wheelsDampingCompression;
						damping = susp_damping * projected_rel_vel;
					} 
					else 
					{
						susp_damping = wheel.m_wheelsDampingRelaxation;
						damping = susp_damping * projected_rel_vel;
					}
					force -= damping;
				}
				// result
				wheel.m_wheelsSuspensionForce = force * m_kRigidBody.mass;
				if (wheel.m_wheelsSuspensionForce < 0.0f)
				{
					wheel.m_wheelsSuspensionForce = 0f;
				}
			}
			else
			{
				// A wheel off the ground gets a force of minus m_track_connect_accel times mass. A
				// missed probe sets its normal to world up.
				wheel.m_wheelsSuspensionForce = - m_track_connect_accel * m_kRigidBody.mass;
			}
		}
    
    //apply forces
    for (int wheel_id = 0; wheel_id < m_wheelInfo.Count; wheel_id++)
    {
      btWheelInfo wheel_info = m_wheelInfo[wheel_id];

      //clamp wheel force
      float wheelsSuspensionForce = wheel_info.m_wheelsSuspensionForce;
      float limitWheelsSuspensionForce = 6000;
      
      // Only the upper side is capped, at 6000 per wheel.
      if (wheelsSuspensionForce > limitWheelsSuspensionForce)
      {
        wheelsSuspensionForce = limitWheelsSuspensionForce;
      }

      //bodies force
      Vector3 bodies_force = wheel_info.m_raycastInfo.m_contactNormalWS * wheelsSuspensionForce;
      
      Vector3 vec = wheel_info.m_raycastInfo.m_contactPointWS;
      // The force is applied along the contact normal at the stored contact point, which for a
      // missed wheel is the end of its probe ray.
      m_kRigidBody.AddForceAtPosition(bodies_force, vec,ForceMode.Force);

    }
	}

  public override Vector3 GetGroundNormal()
  {
    return m_vGroundNormal;
  }

  private void UpdateContaceState()
  {
    // determine contact state
    m_state = RUNNINGSTATES.RS_INAIR;

    m_vGroundNormal = Vector3.zero;
    int front = 0, rear = 0;
    for (int i = 0; i < 4; ++i)
    {
      if (m_wheelInfo[i].m_raycastInfo.m_isInContact)
      {
	      m_vGroundNormal += m_wheelInfo[i].m_raycastInfo.m_contactNormalWS;
        m_state = RUNNINGSTATES.RS_ONEARTH;
        if (i < 2)
        {
          ++front;
        }
        else
        {
          ++rear;
        }
      }
    }

    // The cast makes the enum value equal the number of touching wheels, so CONTACTSTATE's members
    // must line up with the counts 0 to 4.
    m_eContactState = (CONTACTSTATE)(front + rear);

    if (front + rear > 0)
    {
	    m_vGroundNormal = m_vGroundNormal / (front + rear);
	    // The averaged normal is normalized. With no contact it falls back to world up.
	    m_vGroundNormal.Normalize();
    }
    else
    {
      m_vGroundNormal = Vector3.up;
    }
  }

  public override Vector3 GetUpGlobal()
  {
    Vector3 up = Vector3.up;
    // Local axes are carried through the body matrix and renormalized, so transform scale does not
    // change their length.
    up = m_CenterofMassTransform.localToWorldMatrix.MultiplyVector(up);
    up.Normalize();

    return up;
  }

  public override Vector3 GetForwardGlobal()
  {
    Vector3 forward = Vector3.forward;
    forward = m_CenterofMassTransform.localToWorldMatrix.MultiplyVector(forward);
    forward.Normalize();
    return forward;
  }
  public override Vector3 GetRightGlobal()
  {
    Vector3 right = Vector3.right;
    right = m_CenterofMassTransform.localToWorldMatrix.MultiplyVector(right);
    right.Normalize();
    return right;
  }

  public override void RotateCarLocal(float fAngleX,float fAngleY,float fAngleZ)
  {
    
  }

  public override void RotateAroundRearWheelsWorldUp(float fAngle, bool bRotateVelocity)
  {
    // The pivot is the midpoint between the rear wheels, converted from body space to world space.
    Vector3 v = vLocalMidRearWheels;
    v = m_CenterofMassTransform.localToWorldMatrix.MultiplyPoint(v);

    m_CenterofMassTransform.RotateAround(v,Vector3.up,fAngle);

    if(bRotateVelocity)
    {
      // Turns the velocity by the same angle about world up, so motion stays aligned with the
      // body.
      Quaternion q = Quaternion.AngleAxis(fAngle,Vector3.up);
      Vector3 velo = q * m_vVecGlobal;
      SetVecGlobal(velo);
    }

  }

  public override void RotateAroundPoint(Vector3 vOrigo, float fAngle,bool bRotateVelocity)
  {
    m_CenterofMassTransform.RotateAround(vOrigo, GetUpGlobal(), fAngle);

    if (bRotateVelocity)
    {
      // The rotation is about the body's own up axis, which this rotation leaves unchanged, so
      // GetUpGlobal gives the same axis here as before.
      Quaternion q = Quaternion.AngleAxis(fAngle, GetUpGlobal());
      Vector3 velo = q * m_vVecGlobal;
      SetVecGlobal(velo);
    }
  }

  public override void TranslateCarLocal(float OffsetX,float OffsetY, float OffsetZ)
  {
    Vector3  pos = new Vector3(OffsetX,OffsetY,OffsetZ);
    // The offsets are measured along the body's own axes.
    m_CenterofMassTransform.Translate(pos,Space.Self);
  }


  public override void TranslateCarWorld(Vector3 vOffset)
  {
    m_CenterofMassTransform.Translate(vOffset,Space.World);
  }

  public override void OnDrawGizmos()
  {
    Color color = Gizmos.color;

    Gizmos.color = Color.green;
    for (int i = 0; i < 4; i++)
    {
      Vector3 down1 = -GetUpGlobal();
      Vector3 radi = down1 * m_wheelInfo[i].m_wheelsRadius;
      Vector3 begin = m_wheelInfo[i].m_raycastInfo.m_hardPointWS;
      // Writes each wheel's contact point as one radius below its hard point, so drawing also
      // changes the value that SynchronizeWheel later uses for applying force until the wheel is
      // probed again.
      m_wheelInfo[i].m_raycastInfo.m_contactPointWS = begin + radi;

      Gizmos.DrawSphere(begin, 0.1f);
      Gizmos.DrawLine(begin, m_wheelInfo[i].m_raycastInfo.m_contactPointWS);
      Vector3 beginNormal = m_wheelInfo[i].m_raycastInfo.m_contactPointWS;
      Vector3 endNormal = beginNormal + m_wheelInfo[i].m_raycastInfo.m_contactNormalWS * 0.01f * m_wheelInfo[i].m_wheelsSuspensionForce;
      Gizmos.DrawLine(beginNormal, endNormal);
    }

    Gizmos.color = color;
  }
}
