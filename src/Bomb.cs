/*
 * Drives a thrown bomb. ThrowFromPos sets a launch velocity and registers the bomb with the race
 * world. Each Update then moves it in sub-steps until it reaches the height map, where it plays
 * its animation and waits. The bomb explodes once, guarded by m_Explode, in any of these cases: it
 * comes near a monster, m_HitTarget is set, its fuse runs out, or a car's trigger touches it after
 * landing. Explode spawns a BOMB_EFFECT prop at the bomb's position, hands the bomb back to
 * PropManager and destroys the object.
 */
using UnityEngine;

public class Bomb : Prop
{
	/// <summary>
	/// 是否被发射
	/// </summary>
	private bool m_Throwing = false;
	/// <summary>
	/// 发射方向
	/// </summary>
	private Vector3 m_ThrowDir;
	/// <summary>
	/// Several checks in Update and the trigger can each ask for an explosion, so this flag keeps
	/// Explode to a single call.
	/// </summary>
	private bool m_Explode = false;
	/// <summary>
	/// Fuse in seconds. It counts down only in frames after landing, because the in-flight branch
	/// returns before the countdown.
	/// </summary>
	private float m_ExplodedTime = 3.0f;
	
	/// <summary>
	/// Base speed of a forward throw, before the bonus from the thrower's relative speed.
	/// </summary>
	private float m_ThrowSpeed = 250.0f;
	
	void Start()
	{
		//记录初始化姿态
		Renderer BombRenderer = gameObject.GetComponentInChildren<Renderer>();
		if (null != BombRenderer)
		{
			BombRenderer.enabled = true;
			BombRenderer.castShadows = false;
			BombRenderer.receiveShadows = false; 
		}

		InitDistanceToCamera();
	}

	/// <summary>
	/// 轮训计算位置
	/// </summary>
	void Update()
	{
		UpdateDistanceToCamera();
		UpdateVisible();

		if (m_Throwing)
		{
			//判断是否着陆
			if (!CheckTouchGround())
			{
				//碰撞检测
				Vector3 NewDir;
				// A hit within 2 units along the current velocity replaces the velocity with the
				// direction CheckCollide gives back, so the bomb glances off obstacles.
				if (CheckCollide(transform.position, m_ThrowDir, 2.0f, out NewDir))
				{
					m_ThrowDir = NewDir;
				}
				
				float deltaSumTime = 0.0f;
				// The frame time is split into slices no longer than FrameControl.DELTA_TIME, so
				// drag and gravity stay stable when frames are long. For example, with a 0.05
				// frame and a step of 0.02, the slices are 0.02, 0.02 and 0.01.
				while (deltaSumTime < Time.deltaTime)
				{
					float deltaTime = (FrameControl.DELTA_TIME < (Time.deltaTime - deltaSumTime)) ? FrameControl.DELTA_TIME : (Time.deltaTime - deltaSumTime);
					deltaSumTime += deltaTime;
					//对发射方向进行衰减
					m_ThrowDir.x -= m_ThrowDir.x * (deltaTime * 2.5f);
					m_ThrowDir.z -= m_ThrowDir.z * (deltaTime * 2.5f);
					//重力作用
					m_ThrowDir.y -= Mathf.Abs(m_ThrowDir.y) * deltaTime * 25;
					m_ThrowDir.y += -9.8f * deltaTime;	
					//运动
					gameObject.transform.position = gameObject.transform.position + m_ThrowDir * deltaTime;
				}
				// Returning here skips the monster check and the fuse while the bomb is airborne.
				return;
			}
			else
			{
				//导弹着陆，开动动画
				m_Throwing = false;
				Animation anim = transform.gameObject.GetComponentInChildren<Animation>();
				if (null != anim)
				{
					anim.Play();
				}
				
				// Landing below the height map's invalid height counts as a hit, so the bomb
				// explodes later in this same Update.
				if (transform.position.y < HeightMap.m_InvalideHeight)
				{
					m_HitTarget = true;
				}
			}
		}
		
		//碰撞到怪物
		if (CheckCollidWithMonster(3.0f))
		{
			if (!m_Explode)
			{
				m_Explode = true;
				//导弹爆炸
				Explode();
			}
			
		}
		
		m_ExplodedTime -= Time.deltaTime;
			
		if (m_HitTarget || m_ExplodedTime <= 0.0f)
		{
			if (!m_Explode)
			{
				m_Explode = true;
				//导弹爆炸
				Explode();
			}
		}
	}
	
	public void Explode()
	{
		// The bomb is removed from the race world, then a BOMB_EFFECT is borrowed from PropManager
		// to show the blast here. If no effect comes back, the bomb still goes away.
		RaceTrack.RaceWorld.Instance.RemoveProp(gameObject.name);
		Prop bombEffect;
		TSingleton<PropManager>.Instance.UseProp(null, ePropType.BOMB_EFFECT, out bombEffect);
		if (null != bombEffect)
		{
			(bombEffect as BombEffect).DropAtPosition(transform.position);
		}

		TSingleton<PropManager>.Instance.Release(ePropType.BOMB, this);
		SoundManager.Instance.RemoveAudio(m_Audio);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// 发射
	/// </summary>
	public void ThrowFromPos(Vector3 vPos, Vector3 vDir, Vector3 right, float fRelationspeed, bool forward)
	{
		transform.localPosition = vPos;
		m_ThrowDir = vDir;
		// A fixed upward part is set before normalizing, so the climb angle depends on the length
		// of vDir's flat part.
		m_ThrowDir.y = 0.8f;
		m_ThrowDir.Normalize();
		if (forward)
		{
			// Forward throws add five times the relative speed; for example, at 20 the speed is
			// 250 + 100 = 350. Backward throws use a fixed speed of 20.
			m_ThrowDir = m_ThrowDir * (m_ThrowSpeed + fRelationspeed * 5.0f);
		}
		else
		{
			//发射方向向后
			m_ThrowDir = m_ThrowDir * 20.0f;
		}

		m_InitRight = right;
		m_Throwing = true;
		transform.forward = vDir;
		
		RaceTrack.RaceWorld.Instance.AddProp(gameObject.name, this);
	}

	/// <summary>
	/// 是否落地
	/// </summary>
	protected bool CheckTouchGround()
	{
		float fY = HeightMapManager.Instance.Height(transform.position.x, transform.position.z);
		// Being within 0.2 above the terrain counts as landed, and the bomb is then placed 0.5
		// above the ground.
		if (transform.position.y - fY <= 0.2f)
		{
			transform.position = new Vector3(transform.position.x, fY + 0.5f, transform.position.z);
			return true;
		}

		// While airborne the bomb drifts 0.05 against m_InitRight per call until m_DeltaRight
		// reaches 0.7, which takes 14 steps from zero.
		if (m_DeltaRight < 0.7f)
		{
			m_DeltaRight += 0.05f;
			transform.position -= 0.05f * m_InitRight;
		}

		return false;
	}
	
	protected override void OnTriggerEnter(Collider other)
	{
		Car car = null;
		// The Car component sits on the grandparent of the collider that entered, so both parents
		// must exist before the lookup.
		if (null != other.transform.parent && null != other.transform.parent.parent)
		{
			car = other.transform.parent.parent.gameObject.GetComponent<Car>();
			if (null != car)
			{
				// Contact with a car during flight is ignored. Only a landed bomb hits the car.
				if (!m_Throwing)
				{
					car.HitByBomb();
				
					if (!m_Explode)
					{
						//导弹爆炸
						m_Explode = true;
						Explode();
					}
				}
			}
		}
	}

    /// <summary>
    /// A bomb can never be picked up, always counts as dangerous, and counts as moving only during
    /// flight. The setters ignore any writes.
    /// </summary>
    public override bool IsPickable
    {
        get
        {
            return false;
        }
        set
        {
        }
    }

    public override bool IsDangerous
    {
        get
        {
            return true;
        }
        set
        {
        }
    }

	public override bool IsMoving
	{
		get
		{
			return m_Throwing;
		}
		set
		{
		}
	}
}
