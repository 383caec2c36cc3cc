/*
 * Slides its vehicle toward a target direction over a fixed 0.1 s, decelerating uniformly so it
 * covers 0.4 units and ends at rest. AvoidCollision starts the slide, Update moves the car each
 * frame while keeping its velocity, and ClearCollision ends it. SetTarget must be called first.
 */
using System;
using UnityEngine;

public class ShiftHelper : MonoBehaviour
{

	float m_fLifeTime=0;
	Vector3 m_vDir = Vector3.zero;
	float m_fOffsetDistance = 0.4f;
	float m_fAccelate;
	float m_fStartVelocity = 0;
	bool m_bStop = true;
	btVehicleBase m_other;
	btVehicleBase m_mine;
	int m_Count0=0;
	float GetCollisionLifeTime()
	{
		return 0.1f;
	}

	public void AvoidCollision(btVehicleBase other,Vector3 vTargetPosition)
	{
		// While a slide runs, a new call only restarts the timer and speed; the direction and
		// partner stay as first set.
		if (!m_bStop)
		{
			m_fLifeTime = GetCollisionLifeTime();
			m_fStartVelocity = m_fAccelate*m_fLifeTime;
			if(other!=m_other)
			{
				m_Count0++;
			}
			else 
			{
			}
			return;
		}
		m_Count0++;
		ClearCollision();
		m_other = other;
		m_vDir = vTargetPosition- m_mine.GetPosition();
		m_vDir.Normalize();
		m_bStop = false;
	}
	public void ClearCollision()
	{
		m_bStop = true;
		m_fStartVelocity = 0;
		m_other = null;
		m_fLifeTime = GetCollisionLifeTime();
		// a = 2d/t² makes the start speed a·t bring the car to rest after t. With 0.4 and 0.1 this
		// gives a = 80 and a start speed of 8, and 8·0.1 − 80·0.01/2 = 0.4 units covered.
		m_fAccelate = 2 * m_fOffsetDistance / (m_fLifeTime * m_fLifeTime);
		m_fStartVelocity = m_fAccelate * m_fLifeTime;
	}

	public void SetTarget(btVehicleBase car, CarCollisionDetection kCCDet)
	{
		m_mine = car;
	}


	void Update()
	{
		if (m_bStop)
		{
			return;
		}
		Vector3 vOld =m_mine.GetVecGlobal();
		m_fLifeTime -= Time.deltaTime;
		float fDeltaTime = m_fLifeTime > 0 ? Time.deltaTime : m_fLifeTime;
		// Distance and new speed follow uniform deceleration over this step.
		float fDistance = m_fStartVelocity * fDeltaTime - m_fAccelate * fDeltaTime * fDeltaTime / 2;
		float fTmpVelocity = m_fStartVelocity - m_fAccelate * fDeltaTime;

		m_fStartVelocity = fTmpVelocity;
		
		Vector3 vTargetPos = m_mine.GetPosition() + m_vDir * fDistance;
		m_mine.SetPosition(vTargetPos);
		// Restoring the earlier velocity keeps the repositioning from changing the car's motion.
		m_mine.SetVecGlobal(vOld);
        if (m_fStartVelocity < 0 || m_fLifeTime <= 0)
		{
			ClearCollision();
		}
	}

}
