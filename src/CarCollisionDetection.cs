 /*
  * Resolves collisions for one vehicle on each physics step. CollisionCenter calls UpdatePhysx,
  * which clears the vehicle's CollisionSide. It then runs the obstacle check, the guard-bar check
  * and the car-to-car check, gated by the vehicle's flags or by its kinematic state. Each check
  * sets or ORs side bits and may change position, velocity, heading or running mode. Init must run
  * first: it attaches a ShiftHelper and registers with CollisionCenter, and Unint unregisters.
  * Car-to-car hits turn momenta into table-driven offsets, durations and speed factors, then hand
  * a sideways push to each car's VehicleCollisionSimulator.
  */
 using System;
using System.Collections.Generic;
using UnityEngine;

public class CarCollisionDetection
{
	/// <summary>
	/// Notification target for fence and car hits; the shown car-to-car and guard-bar paths
	/// null-check it before use.
	/// </summary>
	protected CollisionCallback callback;
	/// <summary>
	/// The vectors below keep the geometry of the last wall response as fields so that Trace can
	/// draw it. They are only meaningful after a hit.
	/// </summary>
	private Vector3 vReflect = Vector3.zero;

	private Vector3 vWallNormal = Vector3.zero;

	private Vector3 vDir = Vector3.zero;

	private Vector3 vCollisionPos = Vector3.zero;

	private Vector3 vHitForce = Vector3.zero;
    protected BodyComponent m_body;
    /// <summary>
    /// Guard-bar detector singleton, captured in Init.
    /// </summary>
    protected CollisionLayer kLayer;
	protected btVehicleBase m_car;
	protected ShiftHelper m_kShiftHelper;
    /// <summary>
    /// Vehicle exempt from new car-to-car responses while it still overlaps this one.
    /// CheckKeepLivePair forgets it once the two separate.
    /// </summary>
    protected btVehicleBase m_kKeepPair;
    /// <summary>
    /// Once-per-step gate. CollisionCenter sets it true on every detector before updating.
    /// ProccessCarToCar clears it on this detector and on the other car's detector, so a pair is
    /// resolved at most once per step.
    /// </summary>
    protected bool m_bEnable = true;

    public bool bColliable
    {
        get { return m_bEnable; }
        set { m_bEnable = value; }
    }

    /// <summary>
    /// The ShiftHelper is added only once, even if Init repeats, and CollisionCenter.Add ignores a
    /// duplicate registration.
    /// </summary>
    public virtual void Init(BodyComponent body, CollisionCallback callback, btVehicleBase car)
    {
        m_body = body;
        m_car = car;
		kLayer = CollisionLayer.Instance;
        this.callback = callback;
        if(null == m_kShiftHelper)
        {
            m_kShiftHelper = m_car.GetNode().gameObject.AddComponent<ShiftHelper>();
            m_kShiftHelper.SetTarget(m_car, this);
		}
		CollisionCenter.Instance.Add (this);
	}

	/// <summary>
	/// Only unregisters from CollisionCenter; the ShiftHelper added by Init stays on the node.
	/// </summary>
	public virtual void Unint()
	{
		CollisionCenter.Instance.Remove (this);
	}

    /// <summary>
    /// Wraps by a single turn: 370 becomes 10 and -30 becomes 330, but 730 becomes 370, which is
    /// still out of range.
    /// </summary>
    private float ClampEulerAngle(float fAngle)
    {
        if (fAngle >= 360f)
        {
            fAngle -= 360f;
        }
        if (fAngle < 0f)
        {
            fAngle += 360f;
        }
        return fAngle;
    }

	/// <summary>
	/// CollisionSide is reset first so the bits reflect only this step. A kinematic car runs the
	/// obstacle and fence checks whatever its flags say; car-to-car still needs its flag.
	/// </summary>
	public virtual void UpdatePhysx(float fTicktime)
	{
        m_car.CollisionSide = VehicleCollisionSide.CS_NONE;
		if(m_car.Flag_ProccessCarToTreeAndBox || m_car.IsKinematic())
		{
			ProccessCarToTreeAndBox();
		}
		if(m_car.Flag_ProccessCarToFenceEx || m_car.IsKinematic())
		{
            // Kart is tested before Vehicle, so a type matching both gets the kart response. Other
            // types get no fence check.
            if (m_car is Kart)
            {
                ProccessCarToFenceEx();
            }
            else if (m_car is Vehicle)
            {
                ProccessVehicleToFenceEx();
            }
		}
        if (m_car.Flag_ProccessCarToCar)
        {
            ProccessCarToCar();
        } 
    }

    public void AddKeepLivePair(btVehicleBase kOther)
    {
        m_kKeepPair = kOther;
    }

    /// <summary>
    /// Returns true while kPair is the kept pair and CheckCollision still reports overlap, so the
    /// caller skips it. On separation it clears the pair and returns false, and normal processing
    /// resumes.
    /// </summary>
    protected bool CheckKeepLivePair(btVehicleBase kPair)
    {
        if (m_kKeepPair != null && m_kKeepPair == kPair)
        {
            VehicleCollisionSide avcs = CheckCollision(m_car, m_kKeepPair);
            if (avcs != VehicleCollisionSide.CS_NONE)
            {
                return true;
            }
            else
            {
                m_kKeepPair = null;
            }
        }
        return false;
    }

	private bool ProccessCarToTreeAndBox()
	{
		Vector3 pos = m_car.GetPosition ();
		float rad = m_car.GetBody ().BoundRadius;
        // Sphere of the body's bound radius at the car position, tested against this fixed layer
        // mask.
        int layerMask = 147456;

        if (Physics.CheckSphere(pos, rad, layerMask))
        {
            m_car.CollisionSide = VehicleCollisionSide.CS_FRONT;

            vDir = m_car.GetVecGlobal();
            float dis = vDir.magnitude;
            vDir.Normalize();
            float nCoefficient = 0.5f;

            // Above speed 20 the car is backed out along its reversed velocity in 0.1 steps until
            // the sphere no longer overlaps.
            if (dis > 20f)
            {
                bool bCollision = true;
                do
                {
                    bCollision = Physics.CheckSphere(pos, rad, layerMask);
                    if (bCollision)
                    {
                        float ftranslate = 0.1f;
                        pos -= vDir * ftranslate;
                        m_car.SetPosition(pos);
                    }
                } while (bCollision);
            }

            // Reverses the flattened travel direction with speed dis*0.5 capped at 1 (dis 1.2
            // gives 0.6, dis 30 gives 1), then switches to falling-down.
            if (m_car.RunningMode == RUNNING_MDOE.RM_GROUNDRUNING)
            {
                m_car.ChangeVehicleRunningMode(RUNNING_MDOE.RM_GROUNDRUNING);

                vReflect = -vDir;
                vReflect.y = 0f;
                float fBounce = dis * nCoefficient;
                if (fBounce > 1.0f)
                {
                    fBounce = 1.0f;
                }
                vReflect = vReflect * fBounce;
                m_car.SetVecGlobal(vReflect);
                m_car.ChangeVehicleRunningMode(RUNNING_MDOE.RM_FALLINGDOWN);
            }
            else
            {

            }

            return true;
        }

        return false;
	}
		
		
	/// <summary>
	/// Vehicle fence response. DetectToGuardBar is called with index 0 for the head and 1 for the
	/// tail. A head hit sets CS_FRONT and forces ground running. A tail hit sets CS_BACK and zeroes
	/// velocity only when moving backward. The callback fires at most once, and the result reports
	/// whether either side touched.
	/// </summary>
	protected bool ProccessVehicleToFenceEx()
	{
		bool bHitFunce = false;
		EnmCollisionSide enmCollisionSide = EnmCollisionSide.NOTTOUCH;
		BoxComponent box;

		// Head Side
		box = m_body[0];
        bool b = m_car is Vehicle;
		enmCollisionSide = kLayer.DetectToGuardBar(box, 0, b);
		if (enmCollisionSide != EnmCollisionSide.NOTTOUCH) 
		{
			bHitFunce = true;
			m_car.CollisionSide |= VehicleCollisionSide.CS_FRONT;
            m_car.ChangeVehicleRunningMode (RUNNING_MDOE.RM_GROUNDRUNING);
		}

		// Tail Side
		box = m_body[0];
		EnmCollisionSide enmCollisionSideTail = kLayer.DetectToGuardBar(box, 1, b);
		if (enmCollisionSideTail != EnmCollisionSide.NOTTOUCH) 
		{
			bHitFunce = true;
			m_car.CollisionSide |= VehicleCollisionSide.CS_BACK;
            if (m_car.VelocityDir == ENMMOTIONDIR.ECMD_BACK)
            {
                m_car.SetVecGlobal(Vector3.zero);
            }
			// Merging the tail result lets the callback test below also fire on tail-only hits.
			enmCollisionSide |= enmCollisionSideTail;
		}

		if ((enmCollisionSide != EnmCollisionSide.NOTTOUCH) && ( callback!=null )) 
		{
			callback.OnHitFence(box.GetCollider(),null);
		}

		return bHitFunce;
	}

	/// <summary>
	/// Kart fence response: reflection, a lift and a slide along the wall, a yaw kick and a handoff
	/// to BounceSimulator. The tail handling matches the vehicle variant.
	/// </summary>
	protected bool ProccessCarToFenceEx()
    {
		bool bHitFunce = false;
		EnmCollisionSide enmCollisionSide = EnmCollisionSide.NOTTOUCH;
		BoxComponent box;

		// Head Side
		box = m_body[0];
        bool b = m_car is Vehicle;
        enmCollisionSide = kLayer.DetectToGuardBar(box, 0, b);
		if (enmCollisionSide != EnmCollisionSide.NOTTOUCH)
		{
			bHitFunce = true;
			m_car.CollisionSide |= VehicleCollisionSide.CS_FRONT;
			
			vDir = m_car.GetVecGlobal();
			float dis = vDir.magnitude;
			vDir.Normalize ();
			// The wall normal is flattened to the horizontal plane so the bounce ignores wall
			// tilt.
			Vector3 right = box.CollisionNormal;
			vCollisionPos = box.CollisionPos;
			right.y = 0f;
			right.Normalize ();
			vWallNormal = right;

			// A positive dot means the car already moves away from the wall. The method then
			// returns early, skipping the tail check and the callback for this step.
			if(Vector3.Dot(vDir, right) > 0f)
			{
				return false;
			}

			// R = V - 2 * (N dot V) * N
			vReflect = vDir - 2f * Vector3.Dot(vDir, vWallNormal) * vWallNormal;
			// vReflect is overwritten by the slide direction when a bounce starts below.
			vReflect.Normalize ();

			float nCoefficient = 0.5f;

			// Only hits above speed 5 bounce. At dis 15: fVert is 0.5, the car is lifted 1.0 along
			// its local up and pushed 0.5 along the wall normal.
			if (dis > 5f) 
			{
				float fVert = dis / 30f;
				float fHorz = dis * nCoefficient;
				if (fHorz > 10f) 
				{
					fHorz = 10f;
				}

				// Skipped while already bouncing, so continued contact does not restart the
				// bounce.
				if (m_car.RunningMode != RUNNING_MDOE.RM_BOUNCE) 
				{
					m_car.TranslateCarLocal(0f, 2f * fVert, 0f);
					m_car.TranslateCarWorld(vWallNormal * 1f * fVert);

					Vector3 v = vDir;
					v.y = 0;
					v.Normalize();
					
					// right×(v×right) equals v minus (v·n)n for a unit normal. This is the
					// horizontal part of travel along the wall.
					Vector3 a = Vector3.Cross(v, right);
					Vector3 vSlide = Vector3.Cross(right, a);
					vSlide.y = 0;
					vSlide.Normalize();
					vReflect = vSlide;

					// A fixed 20-degree yaw about the rear wheels; the sign depends on whether the
					// contact was TOUCHFRONTLEFT.
					if (enmCollisionSide == EnmCollisionSide.TOUCHFRONTLEFT)
					{
                        m_car.RotateAroundRearWheelsWorldUp(20, true);
					} 
					else 
					{
                        m_car.RotateAroundRearWheelsWorldUp (-20, true);
					}

					// Classifies the contact point relative to the car, and the result is passed
					// to the bounce simulator.
					VehicleCollisionSide avcs = CheckCollisionPoint (m_car, vCollisionPos);
					Vector3 right2 = m_car.GetRightGlobal ();
					if ((avcs & VehicleCollisionSide.CS_RIGHT) == VehicleCollisionSide.CS_RIGHT) 
					{
						right2 = -right2;
					}

					// Velocity is realigned to the current heading at half speed, signed by motion
					// direction; speed 20 becomes 10.
					if(m_car.VelocityDir == ENMMOTIONDIR.ECMD_FORWARD)
					{
						Vector3 vVel = m_car.GetForwardGlobal () * m_car.GetVelocity () * 0.5f;
						m_car.SetVecGlobal (vVel);
					}
					else
					{
						Vector3 vVel = -m_car.GetForwardGlobal () * m_car.GetVelocity () * 0.5f;
						m_car.SetVecGlobal (vVel);
					}


	                m_car.ChangeVehicleRunningMode (RUNNING_MDOE.RM_BOUNCE);
					// Impact strength is the absolute component of the halved velocity along the
					// wall normal.
					float degree = Mathf.Abs(Vector3.Dot(right, m_car.m_vVecGlobal));
					BounceSimulator bs = m_car.GetBounceSimulator();
					bs.Begin(degree, right, avcs);
				}
			} 
			else 
			{
				// Slow hits keep their direction with speed capped at 4; speed 3 stays 3.
				float v = Math.Min(dis, 4f);
				m_car.SetVecGlobal (vDir * v);
			}
		}


		// Tail Side
		box = m_body[0];
		EnmCollisionSide enmCollisionSideTail = kLayer.DetectToGuardBar(box, 1, b);
		if (enmCollisionSideTail != EnmCollisionSide.NOTTOUCH)
		{
			bHitFunce = true;
			m_car.CollisionSide |= VehicleCollisionSide.CS_BACK;
            if(m_car.VelocityDir == ENMMOTIONDIR.ECMD_BACK)
            {
                m_car.SetVecGlobal(Vector3.zero);
            }
			enmCollisionSide |= enmCollisionSideTail;
		}

		if ((enmCollisionSide != EnmCollisionSide.NOTTOUCH)&&(callback != null))
		{
            callback.OnHitFence(box.GetCollider(), null);
		}

		return bHitFunce;
	}

	public void Trace()
	{
		Debug.DrawRay (vCollisionPos, vWallNormal, Color.green);
		Debug.DrawRay (vCollisionPos, vReflect, Color.black);
		Debug.DrawRay (vCollisionPos, vDir, Color.red);
		Debug.DrawRay (vCollisionPos, vHitForce, Color.blue);
	}

	/// <summary>
	/// Returns the car's right vector, or its negation when eside has CS_RIGHT. It returns zero if
	/// a sphere cast of the bound radius over the same distance hits anything in the mask, so no
	/// push goes into an obstacle.
	/// </summary>
	protected Vector3 GetEscapeDirection(btVehicleBase car, Vector3 vPos, VehicleCollisionSide eside)
	{
		Vector3 res = car.GetRightGlobal ();
		if ((eside & VehicleCollisionSide.CS_RIGHT) == VehicleCollisionSide.CS_RIGHT) 
		{
			res = -res;
		}

		if (Physics.SphereCast (new Ray{ origin = vPos, direction = res }, car.GetBody ().BoundRadius, car.GetBody().BoundRadius, 16896)) 
		{
			res = Vector3.zero;
		}

		return res;
	}

	/// <summary>
	/// Handles at most one car per call. The first overlapping car that is neither skipped nor
	/// consumed by the callback gets the response, and the method returns true.
	/// </summary>
	private bool ProccessCarToCar()
    {
        if (!bColliable || !m_car.bVisible)
        {
            return false;
        }
        // Cleared before the loop so that a later call in the same step returns immediately.
        bColliable = false;

		Vector3 cp = m_car.GetPosition ();

		foreach( btVehicleBase car in btVehicleBase.ms_ListVehicel)
		{
			if( car != m_car )
			{
                // The kept pair, invisible cars and remote-collider cars are left out.
                if (CheckKeepLivePair(car) || !car.bVisible || car.bRemoteCollider)
                {
                    continue;
                }
				VehicleCollisionSide avcs = CheckCollision( m_car, car );
				Vector3 op = car.GetPosition();
				if( ( avcs & VehicleCollisionSide.CS_RIGHT ) == VehicleCollisionSide.CS_RIGHT )
				{
                    // Marks the other detector as handled so it does not resolve this pair again
                    // in the same step.
                    car.m_kCarCollisionCenter.bColliable = false;
                    // A callback returning true consumes the hit and skips the built-in response.
                    // The other car's gate stays cleared.
                    if (callback != null && callback.OnHitAnotherCar(car, avcs))
                    {
                        continue;
                    }
					Vector3 velocity = m_car.GetVecGlobal();
					Vector3 velocityOther = car.GetVecGlobal();

					float nOffset0, nOffset1;
					float nTime0, nTime1;
					float nSpeed0, nSpeed1;
					GetCollisionParameters( m_car, car, out nOffset0, out nOffset1, out nTime0, out nTime1, out nSpeed0, out nSpeed1);

					// Both velocities are scaled by the table-driven speed factors, for example
					// 0.8 and 1.
					m_car.SetVecGlobal (velocity * nSpeed0);
					car.SetVecGlobal (velocityOther * nSpeed1);

					Vector3 velocity02 = velocity;
					Vector3 velocityOther02 = velocityOther;
					velocity02.Normalize();
					velocityOther02.Normalize();


					// When the unit velocities are within 60 degrees of each other, a slowed kart
					// gets a yaw nudge. For nSpeed0 0.8 it is -10*(1-0.4), which is -6 degrees.
					if( Vector3.Dot(velocity02, velocityOther02) > 0.5f )
					{
						if( nSpeed0< 1f && m_car is Kart)
						{
							m_car.RotateAroundRearWheelsWorldUp( -10f * (1f - nSpeed0 * 0.5f ), true);
						}
						if( nSpeed1 < 1f && car is Kart)
						{
							car.RotateAroundRearWheelsWorldUp( 10f * (1f - nSpeed1 * 0.5f ), true);
						}
					}
					// The other car's own view of the contact side decides its escape direction.
					VehicleCollisionSide avcs1 = CheckCollision( car, m_car );


					// Escape directions use the positions read before any response was applied.
					Vector3 direction0 = GetEscapeDirection( m_car, cp, avcs );
					Vector3 direction1 = GetEscapeDirection( car , op, avcs1 );
					// Table offsets become distances; an offset of 20 with bound radius 2 gives
					// 0.3*20*2, which is 12.
					nOffset0 = 0.3f * nOffset0 * m_car.GetBody().BoundRadius;
					nOffset1 = 0.3f * nOffset1 * car.GetBody().BoundRadius;

					// GetTime returns 0 only for a zero offset, so such a car gets no push and
					// keeps its running mode.
					if( nTime0 != 0 )
					{
						VehicleCollisionSimulator bcs = m_car.GetCollisionSimulator();
						bcs.Begin(nOffset0, direction0, avcs, nTime0);
						m_car.ChangeVehicleRunningMode(RUNNING_MDOE.RM_SIDESLIP);
					}
					if( nTime1 != 0 )
					{
						VehicleCollisionSimulator bcs = car.GetCollisionSimulator();
						bcs.Begin(nOffset1, direction1, avcs1, nTime1);
						car.ChangeVehicleRunningMode(RUNNING_MDOE.RM_SIDESLIP);
					}

					// Only this car's side bits are recorded.
					m_car.CollisionSide |= avcs;
					return true;
				}
				else if( ( avcs & VehicleCollisionSide.CS_LEFT ) == VehicleCollisionSide.CS_LEFT )
				{
                    // Same steps as the right-side branch; only the signs of the yaw nudges are
                    // mirrored.
                    car.m_kCarCollisionCenter.bColliable = false;
                    if (callback != null && callback.OnHitAnotherCar(car, avcs))
                    {
                        continue;
                    }
					Vector3 velocity = m_car.GetVecGlobal();
					Vector3 velocityOther = car.GetVecGlobal();

					float nOffset0, nOffset1;
					float nTime0, nTime1;
					float nSpeed0, nSpeed1;
					GetCollisionParameters( m_car, car, out nOffset0, out nOffset1, out nTime0, out nTime1, out nSpeed0, out nSpeed1);

					m_car.SetVecGlobal (velocity * nSpeed0);
					car.SetVecGlobal (velocityOther * nSpeed1);

					Vector3 velocity02 = velocity;
					Vector3 velocityOther02 = velocityOther;
					velocity02.Normalize();
					velocityOther02.Normalize();

					if( Vector3.Dot(velocity02, velocityOther02) > 0.5f )
					{
						if( nSpeed0< 1f && m_car is Kart)
						{
							m_car.RotateAroundRearWheelsWorldUp( 10f * (1f - nSpeed0 * 0.5f ), true);
						}
						if( nSpeed1 < 1f && car is Kart)
						{
							car.RotateAroundRearWheelsWorldUp( -10f * (1f - nSpeed1 * 0.5f ), true);
						}
					}
					VehicleCollisionSide avcs1 = CheckCollision( car, m_car );


					Vector3 direction0 = GetEscapeDirection( m_car, cp, avcs );
					Vector3 direction1 = GetEscapeDirection( car , op, avcs1 );
					nOffset0 = 0.3f * nOffset0 * m_car.GetBody().BoundRadius;
					nOffset1 = 0.3f * nOffset1 * car.GetBody().BoundRadius;

					if( nTime0 != 0 )
					{
						VehicleCollisionSimulator bcs = m_car.GetCollisionSimulator();
						bcs.Begin(nOffset0, direction0, avcs, nTime0);
						m_car.ChangeVehicleRunningMode(RUNNING_MDOE.RM_SIDESLIP);
					}
					if( nTime1 != 0 )
					{
						VehicleCollisionSimulator bcs = car.GetCollisionSimulator();
						bcs.Begin(nOffset1, direction1, avcs1, nTime1);
						car.ChangeVehicleRunningMode(RUNNING_MDOE.RM_SIDESLIP);
					}

					m_car.CollisionSide |= avcs;
					return true;
				}
			}
		}
		return false;
    }

	/// <summary>
	/// Returns CS_NONE unless the bounding spheres overlap; radii 1.5 and 1.5 overlap at distance
	/// 2.8 but not at 3.1. On overlap, the angle from forward to the other car is signed by world
	/// up. Within 15 degrees it sets CS_FRONT, and at 165 degrees or more it sets CS_BACK. Exactly
	/// one of CS_LEFT or CS_RIGHT is always added. An angle of exactly 0 gives CS_RIGHT.
	/// </summary>
	protected VehicleCollisionSide CheckCollision(btVehicleBase from, btVehicleBase to)
	{
		VehicleCollisionSide avcs = VehicleCollisionSide.CS_NONE;
		
		Vector3 op = from.GetPosition();
		Vector3 tp = to.GetPosition();

		op = tp - op;

		float dis = op.magnitude;
		if( dis <= from.GetBody().BoundRadius + to.GetBody().BoundRadius)
		{
            op.Normalize();
			float angle = Vector3.Angle(op, from.GetForwardGlobal());
			if(angle != 0)
			{
			    if(Vector3.Dot(Vector3.up , Vector3.Cross(op, from.GetForwardGlobal())) < 0f)
			    {
				    angle = -angle;
                }
			}
			bool b = false;
			if( Mathf.Abs(angle) <= 15f)
			{
				avcs |= VehicleCollisionSide.CS_FRONT;

				float dot = Vector3.Dot( to.GetForwardGlobal(), from.GetForwardGlobal());
				// Head-on with headings nearly perpendicular (|dot| < 0.05): the side comes from
				// the other car's heading against this car's right instead of from the angle sign.
				if( Mathf.Abs(dot) < 0.05f)
				{
					b = true;
				}
			}
			else if( Mathf.Abs(angle) >= 165f)
			{
				avcs |= VehicleCollisionSide.CS_BACK;
			}

			if( b )
			{
				float dot2 = Vector3.Dot( to.GetForwardGlobal(), from.GetRightGlobal());
				if( dot2 > 0 )
				{
					avcs |= VehicleCollisionSide.CS_RIGHT;
				}
				else
				{
					avcs |= VehicleCollisionSide.CS_LEFT;
				}
			}
			else
			{
				if( angle > 0 )
				{
					avcs |= VehicleCollisionSide.CS_LEFT;
				}
				else
				{
					avcs |= VehicleCollisionSide.CS_RIGHT;
				}
			}
		}

		return avcs;
	}

	/// <summary>
	/// Same front, back, left and right split against a point, but with no distance test, no
	/// perpendicular case, and the angle signed by the car's own up.
	/// </summary>
	private VehicleCollisionSide CheckCollisionPoint(btVehicleBase from, Vector3 vPos)
	{
		VehicleCollisionSide avcs = VehicleCollisionSide.CS_NONE;
		
		Vector3 op = from.GetPosition();
		Vector3 tp = vPos;
		
		op = tp - op;
        op.Normalize();
        float angle = Vector3.Angle(op, from.GetForwardGlobal());
        if (angle != 0)
        {
            if (Vector3.Dot(from.GetUpGlobal(), Vector3.Cross(op, from.GetForwardGlobal())) < 0f)
            {
                angle = -angle;
            }
        }
		if (Mathf.Abs(angle) <= 15f)
		{
			avcs |= VehicleCollisionSide.CS_FRONT;
		}
		else if (Mathf.Abs(angle) >= 165f)
		{
			avcs |= VehicleCollisionSide.CS_BACK;
		}
		
		if (angle> 0f)
		{
			avcs |= VehicleCollisionSide.CS_LEFT;
		}
		else
		{
			avcs |= VehicleCollisionSide.CS_RIGHT;
		}
	
		return avcs;
	}

	/// <summary>
	/// Offset to push duration: 0 gives 0, up to 10 (negatives included) gives 0.3, up to 20 gives
	/// 0.5, up to 30 gives 0.8, up to 40 gives 1, and anything above gives 1.2; 25 gives 0.8.
	/// </summary>
	private float GetTime( float fOffset )
	{
		float res = 0.3f;
		if( fOffset == 0f )
		{
			res = 0f;
		}
		else if(fOffset <= 10f)
		{
			res = 0.3f;
		}
		else if(fOffset > 10f && fOffset <= 20f )
		{
			res = 0.5f;
		}
		else if(fOffset > 20f && fOffset <= 30f )
		{
			res = 0.8f;
		}
		else if(fOffset > 30f && fOffset <= 40f )
		{
			res = 1f;
		}
		else if(fOffset > 40f && fOffset <= 50f )
		{
			res = 1.2f;
		}
		else
		{
			res = 1.2f;
		}

		return res;
	}

	/// <summary>
	/// Offset to speed factor: 0 or less gives 1, then 0.9, 0.8, 0.6 and 0.5 for each band of 10 up
	/// to 40, and 0.4 above that.
	/// </summary>
	private float GetSpeed( float fOffset )
	{
		float res = 1f;
		if( fOffset <= 0f )
		{
			res = 1f;
		}
		else if(fOffset <= 10f)
		{
			res = 0.9f;
		}
		else if(fOffset > 10f && fOffset <= 20f )
		{
			res = 0.8f;
		}
		else if(fOffset > 20f && fOffset <= 30f )
		{
			res = 0.6f;
		}
		else if(fOffset > 30f && fOffset <= 40f )
		{
			res = 0.5f;
		}
		else if(fOffset > 40f && fOffset <= 50f )
		{
			res = 0.4f;
		}
		else
		{
			res = 0.4f;
		}
		
		return res;
	}

	/// <summary>
	/// Speeds are clamped to 40 and multiplied by mass. The momentum is truncated into a bucket of
	/// 10000, so mass 1000 at speed 50 gives 40000, bucket 4. GetMaxColliderMass forces bucket 12.
	/// CollisionTable is read in both orders to get the two offsets.
	/// </summary>
	protected void GetCollisionParameters( btVehicleBase carfrom, btVehicleBase carto, out float fOffset0, out float fOffset1, out float fTime0, out float fTime1, out float fSpeed0, out float fSpeed1)
	{
		fOffset0 = 0f;
		fOffset1 = 1f;
		float fVel0 = carfrom.GetVelocity();
		float fVel1 = carto.GetVelocity();
		if (fVel0 > 40f) 
		{
			fVel0 = 40f;
		}
		
		if (fVel1 > 40f)
		{
			fVel1 = 40f;
		}
		float fMvForce0 = carfrom.GetMass() * fVel0;
		float fMvForce1 = carto.GetMass() * fVel1;

		int nForce0 = (int)(fMvForce0 / 10000f);
		int nForce1 = (int)(fMvForce1 / 10000f);
        if(carfrom.GetMaxColliderMass())
        {
            nForce0 = 12;
        }
        if(carto.GetMaxColliderMass())
        {
            nForce1 = 12;
        }
		fOffset0 = CollisionTable.GetCollisionOffset (nForce0, nForce1);
		fOffset1 = CollisionTable.GetCollisionOffset (nForce1, nForce0);

		fTime0 = GetTime(fOffset0);
		fTime1 = GetTime (fOffset1);

		fSpeed0 = GetSpeed (fOffset0);
		fSpeed1 = GetSpeed (fOffset1);

		// The car with more momentum keeps full speed, and the other's loss is halved (0.6 becomes
		// 0.8). On a tie, carto keeps full speed.
		if( fMvForce0 > fMvForce1 )
		{
			fSpeed0 = 1f;
			if( fSpeed1 < 1f )
			{
				fSpeed1 = 1f - (1f - fSpeed1) * 0.5f;
			}
		}
		else
		{
			fSpeed1 = 1f;
			if( fSpeed0 < 1f )
			{
				fSpeed0 = 1f - (1f - fSpeed0) * 0.5f;
			}
		}
	}

	public bool IsSimulating()
	{
        return m_body.IsSimulateMode;
	}
}
