/*
 * Runs a box trap that is thrown or dropped. ThrowFromPos or DropAtPos gives it a launch velocity
 * and registers it with the race world. Update moves it in sub-steps until it settles 1.5 above
 * the height map, then checks nearby monsters and props. The first landed car whose trigger
 * reaches it sets m_HitTarget, gets HitByCheatBox, and the box's destruction is broadcast. From
 * then on each Update goes to PrepareDeleteObject. Its first call unregisters and releases the box
 * and starts the explosion and sound, and the object is destroyed 1.5 seconds later. A box left
 * for over 60 seconds is removed without the effect.
 */
using UnityEngine;
using System;

public class CheatBox : Prop
{
	//计时用的
	private float m_EftTime = 0.0f;
	/// <summary>
	/// 是否被发射
	/// </summary>
	private bool m_Throwing = false;
	/// <summary>
	/// 发射方向
	/// </summary>
	private Vector3 m_ThrowDir = Vector3.one;
	//爆炸节点
	private Transform m_Exp1;
	//箱子节点
	private Transform m_Pub26;

	/// <summary>
	/// Keeps the one-time part of PrepareDeleteObject to its first call across the frames of the
	/// delay.
	/// </summary>
	private bool m_EftPlayed = false;
	//基础速度
	private float m_ThrowSpeed = 180.0f;
	private float m_FrameTime = 0.0f;
	
	void Start()
	{
		//记录初始化姿态
		gameObject.GetComponentInChildren<Renderer>().enabled = true;
		gameObject.GetComponentInChildren<Renderer>().castShadows = false;
		gameObject.GetComponentInChildren<Renderer>().receiveShadows = false;

		// Child nodes are found by name. The explosion node is hidden at start so it only shows
		// once PrepareDeleteObject turns it on.
		m_Pub26 = transform.FindChild("puc_26");
		
		m_Exp1 = transform.FindChild("expl_01");
		if (null != m_Exp1)
		{
			m_Exp1.gameObject.SetActiveRecursively(false);
		}

		InitDistanceToCamera();
	}

	/// <summary>
	/// 轮训计算位置
	/// </summary>
	void Update()
	{
		UpdateDistanceToCamera();
		UpdateVisible ();

		//如果碰撞到车，则在此切换，删除对象
		if (m_HitTarget)
		{
			// Returning here stops flight and the 60-second countdown, so the delay alone decides
			// when the box goes away.
			PrepareDeleteObject(1.5f);
			return;
		}
		
		if (m_Throwing)
		{
			//判断是否着陆
			if (!CheckTouchGround())
			{
				//碰撞检测
				Vector3 NewDir;
				// The velocity direction is probed first at 3 units, then short 0.35-unit probes
				// go right and left. A side hit doubles the returned direction, pushing the box
				// off a wall beside it.
				if (CheckCollide(transform.position, m_ThrowDir, 3.0f,out NewDir))
				{
					m_ThrowDir = NewDir;
				}
				else if (CheckCollide(transform.position, transform.right, 0.35f, out NewDir))
				{
					m_ThrowDir = NewDir * 2.0f;
				}
				else if (CheckCollide(transform.position, -transform.right, 0.35f, out NewDir))
				{
					m_ThrowDir = NewDir * 2.0f;
				}

				float deltaSumTime = 0.0f;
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
				return;
			}
			else
			{
				//着陆
				m_Throwing = false;
				if (transform.position.y < HeightMap.m_InvalideHeight)
				{
					m_HitTarget = true;
				}
			}
		}

		CheckCollidWithMonster(5.0f);
		CheckCollideWithOtherProps(3.0f);

		//每帧累计
		m_FrameTime += Time.deltaTime;
		//道具存在的总时间
		m_CreatedTime += Time.deltaTime;
		// After 60 seconds of m_CreatedTime, the box unregisters and is destroyed without playing
		// any effect.
		if (m_CreatedTime > 60.0f)
		{
			RaceTrack.RaceWorld.Instance.RemoveProp(gameObject.name);
			//物体静按时销毁
			SoundManager.Instance.RemoveAudio(m_Audio);
			Destroy(gameObject);
		}
	}
	
	private void PlayExplodeEft()
	{
		// When m_bIsDistanceShow is false, nothing visual changes. The release, sound and timed
		// destroy in PrepareDeleteObject still happen.
		if (!m_bIsDistanceShow)
		{
			return;
		}

		// Nodes are looked up again if the fields are still null, for instance when Start has not
		// run.
		if (null == m_Pub26)
		{
			m_Pub26 = gameObject.transform.FindChild("puc_26");
		}

		if (null != m_Pub26)
		{
			// The box model is hidden and the TurnOn effect on the explosion node is fired.
			m_Pub26.gameObject.SetActiveRecursively(false);
		}

		if (null == m_Exp1)
		{
			m_Exp1 = transform.FindChild("expl_01");
		}

		if (null != m_Exp1)
		{
			TurnOn tn = m_Exp1.GetComponent<TurnOn>();
			if (null != tn)
			{
				tn.TurnOnEffect();
			}
		}
	}
	
	/// <summary>
	/// 是否落地
	/// </summary>
	private bool CheckTouchGround()
	{
		float fY = HeightMapManager.Instance.Height(transform.position.x, transform.position.z);
		if (transform.position.y - fY <= 0.2f)
		{
			// The box lands 1.5 above the ground, higher than the bomb's 0.5.
			transform.position = new Vector3(transform.position.x, fY + 1.5f, transform.position.z);
			return true;
		}

		if (m_DeltaRight < 0.7f)
		{
			m_DeltaRight += 0.05f;
			transform.position -= 0.05f * m_InitRight;
		}

		return false;
	}
	
	/// <summary>
	/// 延迟删除
	/// </summary>
	protected void PrepareDeleteObject(float time)
	{	//在第一次进入此函数，设置参数关闭光效
		if (!m_EftPlayed)
		{
			RaceTrack.RaceWorld.Instance.RemoveProp(gameObject.name);
			TSingleton<PropManager>.Instance.Release(ePropType.CHEAT_BOX, this);
			
			if (null == m_Exp1)
			{
				m_Exp1 = transform.FindChild("expl_01");
			}

			if (null != m_Exp1)
			{
				m_Exp1.gameObject.SetActiveRecursively(true);
			}
			
			m_EftPlayed = true;

			PlayExplodeEft();
			
			PlaySound(52601, 1);
		}
		
		// Timing starts in the frame the effect begins. With time 1.5, the object goes on the
		// first frame where the total reaches 1.5.
		m_EftTime += Time.deltaTime;
		if (m_EftTime >= time)
		{
			if (null != m_Audio)
			{
				m_Audio.Stop();
				SoundManager.Instance.RemoveAudio(m_Audio);
			}
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// 发射
	/// </summary>
	public void ThrowFromPos(Vector3 vPos, Vector3 vDir, Vector3 right, float fRelationspeed, bool forward)
	{	
		m_ThrowDir = vDir;
		transform.position = vPos;
		// A fixed 1.5 upward part makes a steeper throw than the bomb's 0.8. Forward speed is 180
		// plus ten times the relative speed; for example, 180 + 10*10 = 280.
		m_ThrowDir.y = 1.5f;
		m_ThrowDir.Normalize();
		if (forward)
		{
			m_ThrowDir = m_ThrowDir * (m_ThrowSpeed + fRelationspeed * 10.0f);
		}
		else
		{
			//发射方向向后
			m_ThrowDir = m_ThrowDir * 20f;
		}

		m_InitRight = right;
		m_Throwing = true;
		
		if (null != animation && null != animation.GetClip("toss_ani"))
		{
			animation.Play("toss_ani");
		}

		RaceTrack.RaceWorld.Instance.AddProp(gameObject.name, this);
	}
	
	public void DropAtPos(Vector3 pos, Vector3 dir, float speed)
	{
		m_ThrowDir = dir;
		transform.position = pos;
		m_ThrowDir.y = 1.5f;
		// Speed is applied directly, with no base speed, and m_InitRight is left as it was.
		m_ThrowDir = m_ThrowDir.normalized * speed;
		m_Throwing = true;
		
		RaceTrack.RaceWorld.Instance.AddProp(gameObject.name, this);
	}
	
	protected override void OnTriggerEnter(Collider other)
	{
		Car car = null;
		if (null != other.transform.parent && null != other.transform.parent.parent)
		{
			car = other.transform.parent.parent.gameObject.GetComponent<Car>();
			if (null != car)
			{
			    //双重检测，防止使用这了 
				if (!m_HitTarget && !m_Throwing)
				{
					m_HitTarget = true;
					car.HitByCheatBox();
					//在对方客户端删除此道具(服务器会删，但不够快)
					SendMessageHandler.Instance.BroadPropDestroy(ePropType.CHEAT_BOX, gameObject.name);
				}
			}
		}
	}

    /// <summary>
    /// A box can never be picked up, always counts as dangerous, and counts as moving only in
    /// flight.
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
