/*
 * Unity MonoBehaviour that reacts to triggers and collisions on a Vehicle's head and tail
 * colliders. Named triggers reverse, re-ground, push or press down the rigidbody. Contacts with
 * three layers break shift mode, and terrain or bridge contacts above a speed threshold replace
 * the velocity with a bounce. The bounce also locks rotation until Update has counted
 * ROTATION_LOCK_TIME. Init must run before any callback, since the handlers use the car, chassis,
 * colliders and rigidbody it stores.
 */
using UnityEngine;

public class CollisionHandler : MonoBehaviour {

	public const float ROTATION_LOCK_TIME = 0.5f;
	public const float MAX_BOUCING_VEL = 15.0f;
	public const float UP_VEL_COEFF = 0.3f;
	public const float BACK_VEL_COEFF = 0.3f;
	/// <summary>
	/// Bouncing needs at least this speed and then clamps to MAX_BOUCING_VEL, which is lower, so
	/// the bounce uses 15.
	/// </summary>
	public const float MIN_BOUCING_VEL = 25.0f;
	public const float FORCE_ROT_ANGEL_T = 5.0f * Mathf.Deg2Rad;
    public readonly float REVERSE_LOCK_OFFSET_TWEAK = 0.01f;
	private ChassisSimulator m_chassis;
	private Vehicle m_car;
	private Rigidbody m_rigid;
	private float m_colAccumTime;
	private bool m_lockRotation;
    private CollisionCallback callback;

    /// <summary>
    /// Index 0 is the head collider and index 1 is the tail; contacts on other colliders are
    /// ignored.
    /// </summary>
    private Collider[]    m_collider = new Collider[2];

	public CollisionHandler()
	{
	}
	
    public void Init(Vehicle car, Collider colliderHead, Collider colliderTail, GameObject obj, CollisionCallback callback)
	{
		m_car = car;
		m_chassis = car.chassis;
		m_collider [0] = colliderHead;
		m_collider [1] = colliderTail;
		m_rigid = obj.GetComponent<Rigidbody> ();
        this.callback = callback;
    }

	public void OnTriggerEnter(Collider c) {
        string name = c.transform.name;
		// Reverses horizontal velocity and keeps the vertical part, but only for a non-kinematic
		// body.
		if (name == "VStop")
        {
			if(!m_rigid.isKinematic)
			{
				Vector3 vel = m_rigid.velocity;
				vel.x = -vel.x;
				vel.z = -vel.z;
				m_rigid.velocity = vel;
			}
		}
		else if (name == "RoadBounce") {
			if(!m_rigid.isKinematic)
			{
				m_car.MoveToGround( m_car.Position );
			}
		}

	}
	
	public void OnTriggerStay(Collider c)
	{
        string name = c.transform.name;
		// Inside this trigger the car keeps at least speed 5 along its previous direction (2
		// becomes 5). Both colliders stay disabled until OnTriggerExit.
		if (name == "PushTrigger")
        {
			Vector3 vel = m_car.m_vPreVelGlobal;
			float fvel = vel.magnitude;
			if(fvel < 5f)
			{
				vel.Normalize();
				vel = vel * 5f;
				if(!m_rigid.isKinematic)
				{
					m_rigid.velocity = vel;
				}
			}
			m_collider[0].enabled = false;
			m_collider[1].enabled = false;
		}
        else if(c.transform.name == "VT")
        {
            // Not boosting with all four wheels off the ground: each stay call adds a downward
            // velocity change of 5. While boosting, vertical velocity is zeroed instead.
            if (!m_car.m_kBoostVar.m_bBoost)
            {
                bool b = true;
                for (int i = 0; i < 4; ++i)
                {
                    if (m_chassis.Nxwheels[i].bGrounded)
                    {
                        b = false;
                    }
                }
                if (b)
                {
                    m_rigid.AddForce(Vector3.down * 5, ForceMode.VelocityChange);
                }
            }
            else
            {

                if (!m_rigid.isKinematic)
                {
                    Vector3 vVelocity = m_rigid.velocity;
                    vVelocity.y = 0;
                    m_rigid.velocity = vVelocity;
                }
            }
            
        }
	}

	public void OnTriggerExit(Collider c) 
	{
		// Uses Contains, while the stay handler matches the name exactly.
		if (c.transform.name.Contains("PushTrigger"))
		{
			m_collider[0].enabled = true;
			m_collider[1].enabled = true;
            m_chassis.ResetMassCenter();
		}
	}

	public void OnCollisionEnter(Collision collision) 
	{
		// Only the first contact is examined, and only when it belongs to the head or tail
		// collider.
		if (collision.contacts.GetLength (0) > 0) 
        {
			ContactPoint _contact = collision.contacts[0];
			if(_contact.thisCollider == m_collider[0] || _contact.thisCollider == m_collider[1])
			{
				int nLayer = _contact.otherCollider.gameObject.layer;
				int nLayerType = 0;
				// VTerrain: 9 VBride: 14 GuardBar: 12
				if(nLayer == 9)
				{
					nLayerType = 1;
				}
				else if(nLayer == 14)
				{
					nLayerType = 2;
				}
				else if(nLayer == 12)
				{
					nLayerType = 3;
				}

				if(nLayerType != 0)
				{
					if(m_car.m_kShift.IsShiftMode())
					{
						m_car.m_kShift.BreakShift();
					}
				}

				if(nLayerType == 1 || nLayerType == 2)
				{
					m_rigid.angularVelocity = Vector3.zero;
					Vector3 vel = m_car.m_vPreVelGlobal;
					float fvel = vel.magnitude;

					float fDotVelAndNormal = Vector3.Dot(vel, _contact.normal);
					fDotVelAndNormal = Mathf.Abs(fDotVelAndNormal);
					// Example: previous speed 30 is clamped to 15, so the upward part is 4.5,
					// capped at 5. The lateral push runs along the wall toward the velocity's side
					// when that component exceeds 0.25 of the clamped speed, and is zero
					// otherwise. Bridges get no normal or lateral part. Boosting pauses boost,
					// drops the upward push, and a tail hit returns before any velocity change.
					if(fvel >= MIN_BOUCING_VEL)
					{
						fvel = Mathf.Min(fvel, MAX_BOUCING_VEL);
						Vector3 upForce = _contact.normal * fDotVelAndNormal * UP_VEL_COEFF;
						if(nLayerType == 2)
						{
							upForce = Vector3.zero;
						}
						upForce.y = fvel * UP_VEL_COEFF;
						upForce.y = Mathf.Min(5, upForce.y);

						if(m_car.GetBoostMode())
						{
							m_car.m_kBoostVar.m_bPauseBoost = true;
							upForce = Vector3.zero;
                            if (_contact.thisCollider.transform.name == "bodytail")
                            {
                                return;
                            }
						}

                        Vector3 rl = Vector3.Cross(Vector3.up, _contact.normal);
						float fDotRlAndVel = Vector3.Dot(rl, vel);
						fDotRlAndVel = fDotRlAndVel / fvel;
						if(fDotRlAndVel > 0.25f)
						{
							//perfect
						}
						else if(fDotRlAndVel < -0.25f)
						{
							rl = -rl;
						}
						else
						{
							rl = Vector3.zero;
						}

						if(nLayerType == 2)
						{

						}
						else
						{
							upForce = upForce + rl * fvel;
						}
						m_rigid.velocity = upForce;

                        // Rotation stays locked until Update sees more than ROTATION_LOCK_TIME
                        // pass.
                        m_colAccumTime = 0.0f;
                        m_lockRotation = true;
                        m_car.LockRotation(true, true, true);
                        callback.OnHitFence(_contact.thisCollider, _contact.otherCollider);
                    }
                }
            }
        }
	}
	
	public void OnCollisionStay(Collision collision) 
	{
		if (collision.contacts.GetLength (0) > 0) 
        {
			ContactPoint _contact = collision.contacts[0];
			if(_contact.thisCollider == m_collider[0] || _contact.thisCollider == m_collider[1])
			{
				int nLayer = _contact.otherCollider.gameObject.layer;
				int nLayerType = 0;
				// VTerrain: 9 VBride: 14 GuardBar: 12
				if(nLayer == 9)
				{
					nLayerType = 1;
				}
				else if(nLayer == 14)
				{
					nLayerType = 2;
				}
				else if(nLayer == 12)
				{
					nLayerType = 3;
				}

				if(nLayerType != 0)
				{
					if(m_car.m_kShift.IsShiftMode())
					{
						m_car.m_kShift.BreakShift();
					}
				}

				if(nLayerType == 1 || nLayerType == 2)
				{
                    // A head contact with terrain nudges the car 0.01 along the normal on every
                    // stay call.
                    if (nLayerType == 1 && _contact.thisCollider == m_collider[0])
                    {
                        Vector3 dv = _contact.normal;
                        dv.Normalize();

                        m_car.TranslateCarWorld(dv * REVERSE_LOCK_OFFSET_TWEAK);
                    }

					if(m_car.m_kShift.IsShiftMode())
					{
						m_car.m_kShift.BreakShift();
					}

					if(m_car.GetBoostMode())
					{
						m_car.m_kBoostVar.m_bPauseBoost = true;
						return;
					}

					Vector3 vel = m_car.m_vPreVelGlobal;
					float fvel = vel.magnitude;
					if(fvel < MIN_BOUCING_VEL)
					{
						Vector3 vRight = m_chassis.GetRightGlobal();
						float fDot = Vector3.Dot(vRight, _contact.normal);
						// When the contact normal is nearly perpendicular to the car's right, a
						// signed count of floor(1/(|dot|+0.01)) is stored. Dot 0.2 gives 4,
						// positive. Near zero the sign follows steering; zero steering leaves the
						// value unchanged.
						if(Mathf.Abs(fDot) < 0.25f)
						{
							int nCount = (int)(1f/(Mathf.Abs(fDot)+0.01f));
							nCount = Mathf.Max(nCount, 1);
							if(fDot > FORCE_ROT_ANGEL_T)
							{
								m_car.m_bEnableForceRot = nCount;
							}
							else if(fDot < -FORCE_ROT_ANGEL_T)
							{
								m_car.m_bEnableForceRot = -nCount;
							}
							else
							{
								if(InputManager.Instance.CurrentSteering < 0)
								{
									m_car.m_bEnableForceRot = -nCount;
								}
								else if(InputManager.Instance.CurrentSteering > 0)
								{
									m_car.m_bEnableForceRot = nCount;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds frame time while locked and unlocks after more than 0.5 seconds. The flag clears even
	/// when no rigidbody is present.
	/// </summary>
	public void Update()
	{
		if (m_lockRotation) 
        {
            m_colAccumTime += Time.deltaTime;
            if (m_colAccumTime > ROTATION_LOCK_TIME)
            {
                m_lockRotation = false;
                if (m_rigid != null)
                {
                    m_car.LockRotation(false, false, false);
                }
            }
		}
	}
	
	public void OnCollisionExit(Collision collision) 
	{
	}
}
