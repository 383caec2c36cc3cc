/*
 * Flies a sphere in a straight line from a start point toward a target at a given speed. There is
 * no gravity, drag or obstacle probing, and it flies until within 0.2 of the height map. On
 * landing it plays a rock animation and spawns a ground-hit effect. It explodes once, in any of
 * these cases: near a monster, m_HitTarget set, a car touching it after landing, or the fuse given
 * to ThrowFromPos running out. Explode spawns a BOMB_EFFECT here, releases the sphere to
 * PropManager as SPHERE and destroys it.
 */
using UnityEngine;


public class FSphere : Prop
{
	/// <summary>
	/// 是否被发射
	/// </summary>
	private bool m_Throwing = false;
	/// <summary>
	/// 发射方向
	/// </summary>
	private Vector3 m_ThrowDir;
	private bool m_Explode = false;
	/// <summary>
	/// Fuse in seconds, replaced by the time passed to ThrowFromPos. Unlike the bomb's fuse, it
	/// keeps counting during flight.
	/// </summary>
	private float m_ExplodedTime = 3.0f;
	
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
	}

	/// <summary>
	/// 轮训计算位置
	/// </summary>
	void Update ()
	{
		if (m_Throwing)
		{
			//判断是否着陆
			if (!CheckTouchGround())
			{
				float deltaSumTime = 0.0f;
				while (deltaSumTime < Time.deltaTime)
				{
					// Velocity never changes here, so the slices cover the same distance as one
					// full step would.
					float deltaTime = (FrameControl.DELTA_TIME < (Time.deltaTime - deltaSumTime)) ? FrameControl.DELTA_TIME : (Time.deltaTime - deltaSumTime);
					deltaSumTime += deltaTime;
					//运动
					gameObject.transform.position = gameObject.transform.position + m_ThrowDir * deltaTime;
				}
			}
			else
			{
				m_Throwing = false;
				// The animation sits on a nested child that is found by path.
				GameObject go = transform.FindChild("Prop_Sphere/sphere_02").gameObject;
				if (null != go)
				{
					Animation anim = go.animation;
					if (null != anim && null != anim.GetClip("A_pterosaur_rock_01"))
					{
						anim.Play("A_pterosaur_rock_01");
					}
				}
				CreateHitEft();
				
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
	
	private void CreateHitEft()
    {
        // The ground-hit effect is attached 1.2 below the sphere, set to live 2 seconds and reset
        // so it starts.
        GameObject eft = EffectManager.Instance.CreateEffect(eEffectType.SPHEREHITGROUND, true, false);
        Effect eftcs = eft.GetComponent<Effect>();
        eftcs.AttachTo(transform, new Vector3(0, -1.2f, 0), new Vector3(0, 0, 0));
        eftcs.SetLifeTime(2);
        eftcs.doReset();
    }
	
	public void Explode()
	{
		RaceTrack.RaceWorld.Instance.RemoveProp(gameObject.name);
		Prop bombEffect;
		TSingleton<PropManager>.Instance.UseProp(null, ePropType.BOMB_EFFECT, out bombEffect);
		if (null != bombEffect)
		{
			(bombEffect as BombEffect).DropAtPosition(transform.position);
		}

		TSingleton<PropManager>.Instance.Release(ePropType.SPHERE, this);
		SoundManager.Instance.RemoveAudio(m_Audio);
		Destroy(gameObject);
	}

	/// <summary>
	/// 发射
	/// </summary>
	public void ThrowFromPos(Vector3 fromPos, Vector3 destPos, float speed, float time)
	{
		m_ExplodedTime = time;
		transform.position = fromPos;
		// Direction comes from the two points, so speed alone sets the pace. For example, from
		// (0,10,0) to (0,0,0) at speed 30, the sphere falls 30 units per second.
		m_ThrowDir = (destPos - fromPos).normalized;
		transform.forward = m_ThrowDir;
		m_ThrowDir = m_ThrowDir * speed;
		
		m_Throwing = true;
		
		PlaySound(20401, 1);
		RaceTrack.RaceWorld.Instance.AddProp(gameObject.name, this);
	}
	
	/// <summary>
	/// 是否落地
	/// </summary>
	protected bool CheckTouchGround()
	{
		float fY = HeightMapManager.Instance.Height(transform.position.x, transform.position.z);
		if (transform.position.y - fY <= 0.2f)
		{
			// Landing snaps the sphere 0.5 above the terrain. Unlike the bomb, it has no sideways
			// drift.
			transform.position = new Vector3(transform.position.x, fY + 0.5f, transform.position.z);
			return true;
		}

		return false;
	}
	
	protected override void OnTriggerEnter(Collider other)
	{
		Car car = null;
		if (null != other.transform.parent && null != other.transform.parent.parent)
		{
			car = other.transform.parent.parent.gameObject.GetComponent<Car>();
			if (null != car)
			{
				// Only a landed sphere hurts a car, through the same HitByBomb the bomb uses.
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
