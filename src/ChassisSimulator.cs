/*
 * Models a four-wheel chassis on top of Unity wheel colliders and per-wheel NxWheel objects, and
 * keeps the vehicle's ground contact state current. The constructor binds wheel transforms to
 * colliders in the fixed order 0 front-left, 1 front-right, 2 rear-right, 3 rear-left; every
 * per-index table here follows that order. Each tick the vehicle calls SynchronizeWheel on the
 * ground or SimulateFlying in the air. Both first raycast the ground under every wheel, then roll
 * or steer the wheels, then call UpdateContaceState. UpdateContaceState turns those distances into
 * the vehicle's earth or air state, a grounded-wheel bit mask and a ground normal.
 * SimpleHarmonicVibration separately shakes the body mesh with a clamped spring.
 */
using UnityEngine;

// Simple suspension system for a car

public class ChassisSimulator
{
	private const float MIN_FLYHEIGHT = 0.5f;
	public CONTACTSTATE m_eContactState;	
	public int m_iContactFlag;
	private Transform bodyMesh;
	private Transform seatDummy;
	private Vehicle car;
	private VehicleData m_kPhydata;
	public float fFrontTireRadius;
	public float fRearTireRadius;
	public float fsuspensionDistance;
	
	/// <summary>
	/// Body shake state: x is displacement, v velocity, k stiffness, and time accumulates elapsed
	/// ticks; MaxDistance bounds x on both sides.
	/// </summary>
	struct VibrationSpring
	{
		public float MaxDistance;
		public float x;
		public float v;
		public float k;
		public float time;
	}
	
	private VibrationSpring vspring;
	
	// 车轮数据-----------------------------------------
	private Transform ChassisTransform;
	private Transform[] Wheels = new Transform[4];
	private GameObject BodyObject;
	# region Caution!!! Never change this offset !!!
	// 容易隐藏BUG的地方:!!!!!!!!!!!!!!
	// 刚体中心到车轮前后的距离
	public Vector3 m_vOffsetFL;
	public Vector3 m_vOffsetFR;
	public Vector3 m_vOffsetRR;
	public Vector3 m_vOffsetRL;

	/// <summary>
	/// Per-wheel normals kept in the same wheel order as Wheels and WheelsColliders.
	/// </summary>
	public Vector3[] m_arrPickNormalPre = new Vector3[4]; // 前一次平滑之后的法线
	public Vector3[] m_arrPickNormalCur = new Vector3[4]; // 本次的平滑之后的法线
	
	
	Vector3 m_vGroundNormal = Vector3.up;
	
	public WheelCollider[] WheelsColliders = new WheelCollider[4];
	public NxWheel[] Nxwheels = new NxWheel[4];
	
	// 底盘离地高度
	public float m_fFrontDistance = 0.181f;
	/// <summary>
	/// Clearances subtracted from the raw wheel-to-ground distances: front applies to wheels 0 and
	/// 1, back to wheels 2 and 3.
	/// </summary>
	public float m_fBackDistacne = 0.181f;
	protected Matrix4x4 m_mtChassis = Matrix4x4.identity;
	
	/// <summary>
	/// Filled by UpdateDistToGround; a wheel whose ray hits nothing gets 9999, and the constructor
	/// seeds 99999 so nothing counts as near the ground before the first raycast.
	/// </summary>
	protected float[] m_afDistanceToGround = new float[4];
	public Vector3[] m_arrGroundNormal = new Vector3[4];
	public Vector3[] m_arrGroundPoint = new Vector3[4];
	#endregion
	
	/// <summary>
	/// Round-robin cursor so only one wheel's terrain type is reported per SynchronizeWheel call.
	/// </summary>
	int m_WheelCount = 0;
	
	protected bool bFallingDown;
	
	public ChassisSimulator(Transform[] wheels, float fFrontTireRadius, float fRearTireRadius, float fSpring, float fsuspensionDistance, GameObject body, Vehicle car, VehicleData kData)
	{
		BodyObject = body;
		this.car = car;
		this.fFrontTireRadius = fFrontTireRadius;
		this.fRearTireRadius = fRearTireRadius;
		m_kPhydata = kData;
		this.fsuspensionDistance = fsuspensionDistance;

		// FindChild returns null when a path is missing, so a body without these children fails
		// later in SimpleHarmonicVibration rather than here.
		bodyMesh = body.transform.FindChild("car/root/body");
		seatDummy = body.transform.FindChild("car/root/seat");
	
		Transform colliderContainer = body.transform.FindChild("WheelColliders");
		float fTireRadio;
		float fForwardF = -0.2f;
		for (int i=0; i<4; i++)
		{
			// Wheels
			Wheels[i] = wheels[i];
			fTireRadio = fFrontTireRadius;
			switch(i)
			{
			case 0:
				// Collider names fix the index mapping; swapping a name here changes which tire
				// radius and which steering and clearance rules apply to that slot.
				WheelsColliders[i] = colliderContainer.FindChild("LFWheel").GetComponent<WheelCollider>();
				fTireRadio = fFrontTireRadius;
				break;
			case 1:
				WheelsColliders[i] = colliderContainer.FindChild("RFWheel").GetComponent<WheelCollider>();
				fTireRadio = fFrontTireRadius;
				break;
			case 2:
				WheelsColliders[i] = colliderContainer.FindChild("RBWheel").GetComponent<WheelCollider>();
				fTireRadio = fRearTireRadius;
				break;
			case 3:
				WheelsColliders[i] = colliderContainer.FindChild("LBWheel").GetComponent<WheelCollider>();
				fTireRadio = fRearTireRadius;
				break;
			default:
				break;
			}
			WheelsColliders[i].radius = fTireRadio;
			Nxwheels[i] = new NxWheel(this, wheels[i], fTireRadio, fForwardF, WheelsColliders[i]);	

			Nxwheels[i].kWheel = WheelsColliders[i];
			Nxwheels[i].fCurrentRollingAngle = 0.0f;
			Nxwheels[i].fSteeringAngle = 0.0f;
			Nxwheels[i].kWheel.gameObject.layer = 18;
		}
		ChassisTransform = colliderContainer;
		
		// Must run after the loop, because it reads the positions of all four colliders.
		CaculateMassCenter(body);
		
		vspring = new VibrationSpring();
		vspring.k = 2000.0f;
		vspring.v = 0.0f;
		vspring.MaxDistance = 0.006f;
		// The spring starts at full extension with zero velocity, so the first ticks swing it
		// toward the opposite limit.
		vspring.x = vspring.MaxDistance;

		m_eContactState = CONTACTSTATE.CS_OUTOFCONTROL;

		for (int i=0; i<4; i++)
		{
			m_arrGroundNormal[i] = Vector3.up;
			m_afDistanceToGround[i] = 99999.0f;
		}

		m_vOffsetFL = new Vector3(-0.5f, -0.3f, +0.68f);
		m_vOffsetFR = new Vector3(+0.5f, -0.3f, +0.68f);
		m_vOffsetRR = new Vector3(+0.68f, -0.3f, -0.5f);
		m_vOffsetRL = new Vector3(-0.68f, -0.3f, -0.5f);
	}

	public void Uninit()
	{
		
	}
	
	/// <summary>
	/// Finds the center of the four collider positions by averaging the front pair and the rear
	/// pair, then lowers that point. kBody is cached here, so this must run before
	/// OffsetMassCenter.
	/// </summary>
	private void CaculateMassCenter(GameObject body)
	{
		#region 底盘的质心:没有加速减速的角色看起来还好
		// base pos
		kBody = body.GetComponent<Rigidbody>();
		Vector3 p_wplt = ((WheelCollider)WheelsColliders[0]).transform.position;
		Vector3 p_wprt = ((WheelCollider)WheelsColliders[1]).transform.position;
		Vector3 p_wprb = ((WheelCollider)WheelsColliders[2]).transform.position;
		Vector3 p_wplb = ((WheelCollider)WheelsColliders[3]).transform.position;

		// position of wheel
		Vector3 p_mLF = (p_wplt + p_wprt) / 2.0f;
		Vector3 p_mRF = (p_wplb + p_wprb) / 2.0f;
		Vector3 p_mMid = (p_mLF + p_mRF) / 2.0f;
			
		// Example: radii 0.3 and 0.35 give an average of 0.325, times -1.1 gives a drop of
		// -0.3575.
		float fFrontWHeight = ((fFrontTireRadius + fRearTireRadius) / 2.0f) * (-1.1f);
		p_mMid+=new Vector3(0.0f, fFrontWHeight, 0.0f);
		kBody.centerOfMass = body.transform.InverseTransformPoint(p_mMid);//   write map of system : vp = mat^(-1) * vobj
		kBody.centerOfMass = Vector3.zero;
		#endregion
	}
	
	public void ResetMassCenter()
	{
		CaculateMassCenter(BodyObject);
	}
	
	/// <summary>
	/// Moves the world center of mass against the chassis up axis. A positive fOffset lowers it:
	/// 0.2 puts it 0.2 units further down along the chassis's own down direction.
	/// </summary>
	public void OffsetMassCenter(float fOffset)
	{
		Vector3 vCG = kBody.worldCenterOfMass;
		vCG = vCG - GetUpGlobal() * fOffset;
		kBody.centerOfMass = BodyObject.transform.InverseTransformPoint(vCG);
		NiLog.Log("vCG = " + vCG);
	}

	// ----------------------------------------------
	// def position
	// ----------------------------------------------

	public Vector3 GetWorldPosition()
	{
		
		return ChassisTransform.position;
	}

	public void SetWorldPosition(Vector3 vPos)
	{
		ChassisTransform.position = vPos;
	}
	
	public Matrix4x4 GetMat()
	{
		return ChassisTransform.localToWorldMatrix;
	}

	// 这四个是车子的四个支点:所以 用 底盘的矩阵
	public Vector3 vFrontRight
	{
		get
		{
			Vector3 globalPos = ChassisTransform.localToWorldMatrix.MultiplyPoint(m_vOffsetFR);
			return globalPos;
		}
	}
	
	public Vector3 vFrontLeft
	{
		get
		{
			Vector3 globalPos = ChassisTransform.localToWorldMatrix.MultiplyPoint(m_vOffsetFL);
			return globalPos;	
		}
	}
	
	/// <summary>
	/// With the default offsets the local midpoint is (0, -0.3, 0.68) before it is transformed to
	/// world space.
	/// </summary>
	public Vector3 vFrontMid
	{
		get
		{
			Vector3 vFrontMid = (m_vOffsetFL + m_vOffsetFR) / 2.0f;
			vFrontMid = ChassisTransform.localToWorldMatrix.MultiplyPoint(vFrontMid);					
			return vFrontMid;
		}
	}
	public Vector3 vBackLeft
	{
		get
		{
			Vector3 globalPos = ChassisTransform.localToWorldMatrix.MultiplyPoint(m_vOffsetRL);
			return globalPos;	
		}
	}
	public Vector3 vBackRight
	{
		get
		{
			Vector3 globalPos = ChassisTransform.localToWorldMatrix.MultiplyPoint(m_vOffsetRR);
			return globalPos;	
		}
	}
	
	public Vector3 vLocalMidFrontWheels
	{
		get
		{
			return (m_vOffsetFL + m_vOffsetFR) / 2.0f;
		}
	}
	
	public Vector3 vLocalMidRearWheels
	{
		get
		{
			// With the default offsets this is (0, -0.3, -0.5).
			return (m_vOffsetRL + m_vOffsetRR) / 2.0f;
		}
	}

	public Vector3 TransformToWorld(Vector3 vLocal)
	{
		Vector3 globalPos = ChassisTransform.localToWorldMatrix.MultiplyPoint(vLocal);
		return globalPos;
	}

	// ----------------------------------------------
	// 物理底盘处理函数
	// ----------------------------------------------
	public WheelCollider[] GetWheels(out int iWheels)
	{
		// Always reports all four colliders, whether or not they are active.
		iWheels = 4;
		return WheelsColliders;
	}
	
	public void EnableWheels()
	{
		for(int a=0; a< 4; a++){
			WheelsColliders[a].gameObject.active = true;	
		}
		// Recomputed after reactivation so the rigidbody picks up the colliders' current
		// positions.
		CaculateMassCenter(BodyObject);
	}

	public void DisableWheels()
	{
		for(int a=0; a<4; a++){
			WheelsColliders[a].gameObject.active = false;	
		}
	}

	// 拿到车轮位置
	public Vector3 GetWheelsPosition(int index, out Vector3 vNormal)
	{
		Vector3 pos = Vector3.zero;
		vNormal = Vector3.up;

        // Out-of-range indices are clamped: -2 reads wheel 0 and 7 reads wheel 3.
        if (index < 0)
            index = 0;
        if (index > 3)
            index = 3;
		vNormal = Nxwheels[index].vGroundNormal;
		pos = Nxwheels[index].position;
		return pos;
	}

	public void MoveWheels(int idx, Vector3 vPos)
	{
		if (idx < 4)
		{
			Transform mesh = Wheels[idx].GetChild(0);
			// Converts the world point into the wheel transform's local space and puts the first
			// child mesh there.
			mesh.localPosition = Wheels[idx].InverseTransformPoint(vPos);
		}
	}

	public void SimpleHarmonicVibration(float fTickTime)
	{
		vspring.time += fTickTime;
		// Semi-implicit Euler: v is updated first and the new v moves x. With k = 2000 and unit
		// mass, the swing has a period of about 2π/√2000 ≈ 0.14 s.
		vspring.v = vspring.v - vspring.k*vspring.x* fTickTime;
        vspring.x = vspring.x + vspring.v * fTickTime;

        // Hitting either limit pins x there and zeroes v, so the motion restarts from rest at the
        // edge.
        if (vspring.x > vspring.MaxDistance)
        {
            vspring.x = vspring.MaxDistance;
            vspring.v = 0.0f;
        }

        if (vspring.x < -vspring.MaxDistance)
        {
            vspring.x = -vspring.MaxDistance;
            vspring.v = 0.0f;
        }

		// The body child is placed at an absolute offset, while Translate below moves the seat
		// relative to wherever it already is.
		bodyMesh.GetChild(0).transform.localPosition = new Vector3(0, 0, vspring.x);
		seatDummy.Translate(0, 0, vspring.x*0.5f, Space.Self);
    }

	public void SynchronizeWheel(float fAngle, float fRpm, float fTime, ENMMOTIONDIR VelocityDir)
	{
		// update ground distance and normals
		UpdateDistToGround();

		// 轮胎角度调整
		Nxwheels[0].TurnAngular(fAngle);
		Nxwheels[1].TurnAngular(fAngle);
		
		// rolling and local position adjustment
		for (int i=0; i<4; i++)
		{
            // While the vehicle reports a movement lock, the front wheels keep their current roll
            // and steering.
            if (car.GetLockMovement() && (i == 0 || i == 1))
                continue;

			float fSteering = 0.0f;
			if (i == 0 || i == 1)
				fSteering = car.CurrentSteering;

			Nxwheels[i].RotateTurnWheel(fRpm, fTime, VelocityDir, fSteering);

		}
		
		UpdateContaceState();

		// 检查地形类型
		m_WheelCount++;
		m_WheelCount %= 4;
		car.SetWheelTerrainType(Nxwheels[m_WheelCount]);
	}

	// ----------------------------------------------
	// simulate flying
	// ----------------------------------------------	
	public void SimulateFlying(float fTime, ENMMOTIONDIR VelocityDir)
	{
		// update ground distance and normals
		UpdateDistToGround();

		// In the air the front wheels are turned to zero angle, and all four wheels below roll
		// with zero rpm.
		Nxwheels[0].TurnAngular( 0f );
		Nxwheels[1].TurnAngular( 0f );

		for (int i=0; i<4; i++)
		{
			float fSteering = 0.0f;
			if (i == 0 || i == 1)
			{
				fSteering = car.CurrentSteering;
			}
			Nxwheels[i].RotateTurnWheel(0, fTime, VelocityDir, fSteering);
		}

		if(car.m_state == RUNNINGSTATES.RS_INAIR)
		{
			// The ray starts one vehicle height above the car and is cast downward to look for
			// deep water.
			Vector3 kPos = car.GetPosition() + m_kPhydata.fVehicleHeight * Vector3.up;
			Vector3 kDir = Vector3.down;
			Vector3 kHitPoint;
			
			if(CollisionLayer.Instance.CheckHitDeepWater(kPos, kDir, out kHitPoint))
			{
				float fDis = car.GetPosition().y - kHitPoint.y;
				// Fires when the car is at most 0.1 above the water hit point, including when it
				// is already below it.
				if(fDis <= 0.1f)
				{	
					ABMessageData Data = new COM_DATA();
					((COM_DATA)Data).iValue = (int)ENMTERRAIN_TYPE.ETT_DEEPWATER;
					((COM_DATA)Data).vValue = kHitPoint;
					CTMessagePipeline.sendMessage(car.m_kUserData, EventID_Car.ID_CarChangeMode, ref Data);			
				}
			}
		}

		UpdateContaceState();
	}
		
	// ----------------------------------------------
	// chassis adjustment
	// ----------------------------------------------
	
	//获取车身描点的最小悬挂长度
	float GetMinDistToGround()
	{
		// Returns the smallest clearance-adjusted distance. Example: raw distances 0.5, 0.6, 0.4
		// and 0.7 with both clearances at 0.181 give 0.219, from wheel 2.
		float fMin = 99999.0f;
		for (int i=0; i<4; i++)
		{
			float fDistance = i < 2 ? m_fFrontDistance : m_fBackDistacne;

            float fDist = m_afDistanceToGround[i] - fDistance;
			if (fDist < fMin)
				fMin = fDist;
		}
		return fMin;
	}
	
	//获取描点起始的任意点到地面的距离
	public	float	GetDistToGround(int iWheelIndex)
	{
		return	m_afDistanceToGround[iWheelIndex];
	}

	int[] aIndicesOrg = new int[8];
	/// <summary>
	/// Bubble-sorts index positions so that aV is read in descending order, without moving aV
	/// itself. Swaps happen only on a strict less-than, so ties keep their original order. Example:
	/// [0.2, 0.5, 0.1, 0.4] yields [1, 3, 0, 2]. The shared scratch array limits num to 8.
	/// </summary>
	void SortDec<T>(T[] aV, int[] aIndices,int num ) where T : System.IComparable<T>
	{
		for (int i=0; i<num; i++)
			aIndicesOrg[i] = i;		
		
		for (int i=num; i>0; i--)
		{		
			for (int j=0; j<i-1; j++)
			{
				if (aV[aIndicesOrg[j]].CompareTo(aV[aIndicesOrg[j+1]]) < 0)
				{
					int t = aIndicesOrg[j];
					aIndicesOrg[j] = aIndicesOrg[j+1];
					aIndicesOrg[j+1] = t;
				}				
			}			
		}		
		
		for(int i=0; i<num; i++)
			aIndices[i] = aIndicesOrg[i];
	}

    /// <summary>
    /// Counts down from 0.25 while the car is in the air, resets on the ground, and never goes
    /// below 0.
    /// </summary>
    private float m_fChassisAdjustTime = 0.25f;
    private void UpdateDistToGround()
	{
		int  iNumNoHit = 0;

        Vector3 vFirstNoHitPoint = Vector3.zero;
		
		// init
		Vector3 vUpDir = -GetUpGlobal();
		for (int i=0; i<4; i++)
		{
            Vector3 vRayOringin = ChassisTransform.localToWorldMatrix.MultiplyPoint(Nxwheels[i].LocalOrignPosition);
			
			// set ray data
			Vector3 vDir = Vector3.down;
			// The ray starts one unit above the wheel origin, so ground slightly above the wheel
			// is still found. The cast covers 30 units.
			Vector3 vRayPos = vRayOringin + Vector3.up;
			
			// start ray check
            Vector3 pos;
            Vector3 normal;
            bool bHit = CollisionLayer.Instance.RaycastDistancetoGround(vRayPos, vDir, 30, out normal, out pos);
			
			if (bHit)
			{
				// new distance?
				m_arrGroundPoint[i] = pos;

				// 距离
                vRayOringin = vRayOringin - pos;
                m_afDistanceToGround[i] = vRayOringin.y;
			}
			else
			{
				iNumNoHit++;
				vFirstNoHitPoint = vRayOringin;

				m_afDistanceToGround[i] = 9999.0f;
				normal = Vector3.up;
				// A miss records a ground point far below the wheel and an up normal, so the later
				// ground-normal cross product stays defined.
				m_arrGroundPoint[i] = new Vector3(vRayOringin.x, -9999.0f, vRayOringin.z);
			}
			m_arrGroundNormal[i] = normal;
		}
	}
	
	// 调整底盘:
	private void ChassisAdjust()
	{
		if (car.m_state == RUNNINGSTATES.RS_INAIR)
		{
			// angler velocity = 0
			Vector3 AngulerVelocity = car.m_kRigidBody.angularVelocity;
			AngulerVelocity.x = 0.0f;
			AngulerVelocity.z = 0.0f;
			if (! car.m_kRigidBody.isKinematic)
				car.m_kRigidBody.angularVelocity = AngulerVelocity;

			// angular
            Quaternion quat = car.m_kRigidBody.rotation;
			Vector3 vAngle = quat.eulerAngles;
			// Angles below 179 count down to 0 and angles above 181 count up to 360, where they
			// snap to 0; the band 179 to 181 is left alone. Example: 10 degrees at a 0.02 s frame
			// becomes 8.2.
			if (vAngle.x < 179.0f)
			{
				if (vAngle.x > 0.0f)
					vAngle.x -= Time.deltaTime * 90.0f;
				if (vAngle.x < 0.0f)
					vAngle.x = 0.0f;
			}
			if (vAngle.x > 181.0f)
			{
				if (vAngle.x < 360.0f)
					vAngle.x += Time.deltaTime * 90.0f;
				if (vAngle.x >= 360.0f)
					vAngle.x = 0.0f;
			}
			if (vAngle.z < 179.0f)
			{
				if (vAngle.z > 0.0f)
					vAngle.z -= Time.deltaTime * 90.0f;
				if (vAngle.z < 0.0f)
					vAngle.z = 0.0f;
			}
			if( vAngle.z > 181.0f )
			{
				if (vAngle.z < 360.0f)
					vAngle.z += Time.deltaTime * 90.0f;
				if (vAngle.z >= 360.0f)
					vAngle.z = 0.0f;
			}
			quat.eulerAngles = vAngle;
			car.m_CenterofMassTransform.eulerAngles = vAngle;
		}
	}
	
	
	// ----------------------------------------------
	// chassis update
	// ----------------------------------------------
	Rigidbody kBody;
	void UpdateContaceState()
	{
		RUNNINGSTATES ePrevState = car.m_state;
		// The car is on the ground when any wheel's adjusted distance is under 0.5 plus the
		// chassis height. Example: a chassis height of 0.2 gives a threshold of 0.7.
		if (GetMinDistToGround() < MIN_FLYHEIGHT + m_kPhydata.fChassisHeight)
		{
			car.m_state = RUNNINGSTATES.RS_ONEARTH;
            m_fChassisAdjustTime = 0.25f;
		}
		else
		{
			car.m_state = RUNNINGSTATES.RS_INAIR;
            m_fChassisAdjustTime -= Time.deltaTime;
		}

        if (m_fChassisAdjustTime <= 0)
            m_fChassisAdjustTime = 0;
	
		
		// from air to earth
		if (!car.m_kRigidBody.isKinematic && ePrevState == RUNNINGSTATES.RS_INAIR && car.m_state == RUNNINGSTATES.RS_ONEARTH)
		{
			Vector3 vel = car.m_kRigidBody.velocity;
			if (vel.y < -10.0f)
			{
				vel.y = -10.0f;
				car.m_kRigidBody.velocity = vel;					
			}
		}
		
		m_iContactFlag = 0;

		// update state
		int iFrontNum = 0, iBackNum = 0;
		for (int i=0; i<4; i++)
		{
			if (Nxwheels[i].bGrounded)
			{
				if (i < 2)
					iFrontNum++;
				else
					iBackNum++;
				// Bit i marks wheel i as grounded. Example: wheels 0 and 2 give 0b101 = 5.
				m_iContactFlag |= 1 << (i & 31);
			}
		}

		// The enum is cast from the grounded-wheel count, 0 through 4.
		m_eContactState = (CONTACTSTATE)(iFrontNum + iBackNum);
		
		
		// Sort distance to ground
		int[] arrIndex = new int[4];
		this.SortDec(m_afDistanceToGround, arrIndex, 4);

        // Built from the ground points under wheels 0, 1 and 2 only; wheel 3 does not affect it.
        m_vGroundNormal = -Vector3.Cross(m_arrGroundPoint[2] - m_arrGroundPoint[1], m_arrGroundPoint[2] - m_arrGroundPoint[0]);
        m_vGroundNormal.Normalize();
    }
	
	// ------------------------------
	// def
	// ------------------------------
	public Vector3 GetUpGlobal()
	{
		Vector3 vUp = Vector3.up;
		// MultiplyVector drops the translation, and Normalize removes any scale in the chassis
		// matrix.
		vUp = ChassisTransform.localToWorldMatrix.MultiplyVector(vUp);
		vUp.Normalize();
		return vUp;
	}
	
	public Vector3 GetForwardGlobal()
	{
		Vector3 vForward = Vector3.forward;
		vForward = ChassisTransform.localToWorldMatrix.MultiplyVector(vForward);
		vForward.Normalize();
		return vForward;	
	}
	
	public Vector3 GetRightGlobal()
	{
		Vector3 vRight = Vector3.right;
		vRight = ChassisTransform.localToWorldMatrix.MultiplyVector(vRight);
		vRight.Normalize();
		return vRight;		
	}
	
	// 获得底盘旋转的四元数信息
	public Quaternion GetRootRotate()
	{
		return ChassisTransform.rotation;
	}
	
	// local==>world
	public Vector3 LocalToWroldPoint(Vector3 vPos)
	{
		Vector3 ptGL = ChassisTransform.localToWorldMatrix.MultiplyPoint(vPos);
		return ptGL;	
	}
	
	
	// 转到世界坐标 : 前方
	public Vector3 vForwardDir {
		get{
			return ChassisTransform.localToWorldMatrix.MultiplyVector(Vector3.forward).normalized;	
		}	
	}

	public Vector3 GetVelGlobal()
	{
		return car.GetVecGlobal();
	}

    public Vector3 GetGroundNormal()
    {
        return m_vGroundNormal;
    }
}
