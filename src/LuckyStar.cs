/*
 * Drops a star pickup. DropAtPos launches it, and each Update moves it with fixed-step drag and
 * gravity until it reaches the height map. The first car that touches it plays a sound and becomes
 * invincible. Once m_HitTarget is set, by a car or by landing below the invalid height, the next
 * Update destroys the object.
 */
using UnityEngine;

public class LuckyStar : Prop
{
	/// <summary>
	/// 是否被发射
	/// </summary>
	private bool m_Throwing = false;
	/// <summary>
	/// 发射方向
	/// </summary>
	private Vector3 m_ThrowDir = Vector3.one;
	
	void Start()
	{
		// Cleared on Start so the star begins untouched.
		m_HitTarget = false;
		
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
	void Update()
	{
		if (m_HitTarget)
		{
			PrepareDeleteObject();
			return;
		}
		
		if (m_Throwing)
		{
			//判断是否着陆
			if (!CheckTouchGround())
			{
				//碰撞检测
				Vector3 NewDir;
				if (CheckCollide(transform.position, m_ThrowDir, 2.0f,out NewDir))
				{
					m_ThrowDir = NewDir;
				}
				
				// Each Update takes one fixed FrameControl.DELTA_TIME step instead of the frame
				// time, so the star's pace follows the frame rate. Horizontal drag is 0.5 per
				// second, a fifth of the bomb's.
				m_ThrowDir.x -= m_ThrowDir.x * (FrameControl.DELTA_TIME * 0.5f);
				m_ThrowDir.z -= m_ThrowDir.z * (FrameControl.DELTA_TIME * 0.5f);
				m_ThrowDir.y -= Mathf.Abs(m_ThrowDir.y) * FrameControl.DELTA_TIME * 25;
				m_ThrowDir.y += -9.8f * FrameControl.DELTA_TIME;	
				gameObject.transform.position = gameObject.transform.position + m_ThrowDir * FrameControl.DELTA_TIME;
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
	}
	
	/// <summary>
	/// 是否落地
	/// </summary>
	private bool CheckTouchGround()
	{
		float fY = HeightMapManager.Instance.Height(transform.position.x, transform.position.z);
		if (transform.position.y - fY <= 0.2f)
		{
			// Landing snaps the star onto the ground with no offset.
			transform.position = new Vector3(transform.position.x, fY, transform.position.z);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// 延迟删除
	/// </summary>
	protected void PrepareDeleteObject()
	{
		Destroy(gameObject);
	}
	
	public void DropAtPos(Vector3 pos, Vector3 dir, float speed)
	{
		transform.position = pos;
		m_ThrowDir = dir;
		// A fixed 1.5 upward part is set, then the direction is normalized and scaled. For
		// example, dir (1,0,0) at speed 10 gives about (5.55, 8.32, 0).
		m_ThrowDir.y = 1.5f;
		m_ThrowDir = m_ThrowDir.normalized * speed;
		m_Throwing = true;
	}
	
	protected override void OnTriggerEnter(Collider other)
	{
		Car car = null;
		if (null != other.transform.parent 
		&& null != other.transform.parent.parent)
		{
			car = other.transform.parent.parent.gameObject.GetComponent<Car>();
			if (null != car)
			{
				// There is no m_Throwing check, so a car can take the star in flight. m_HitTarget
				// stops a second car before the destroy on the next Update.
				if (!m_HitTarget)
				{
					car.PlaySound(40002,1);
					car.InvincibleCar();
					m_HitTarget = true;
				}
			}
		}
	}
}
