/*
 * While the car is in the air, limits its downward velocity to -15; once it leaves the air state,
 * switches it back to ground running.
 */
using UnityEngine;

public class FallingSimulator : ISimulator
{
	btVehicleBase m_car;
	bool m_bActive;
	
	Vector3 m_vPrePosition;
	Vector3 m_vVelocity;

	
	public FallingSimulator( btVehicleBase car )
	{
		m_car = car;
	}
	
	public bool IsActive
	{
		get { return m_bActive; }
	}

	public void Begin()
	{
	}
	
	public override void Update (float fTickTime)
	{
		if (m_car.m_state == RUNNINGSTATES.RS_INAIR)
		{
			NiLog.Log("Current Velocity " + m_car.GetVecGlobal());
			Vector3 vel = m_car.GetVecGlobal();
			// Only y is clamped, so (4, -22, 1) becomes (4, -15, 1).
			if (vel.y < -15)
			{
				vel.y = -15;
			}
			m_car.SetVecGlobal(vel);
		}
		else
		{
			m_car.ChangeVehicleRunningMode( RUNNING_MDOE.RM_GROUNDRUNING, null );
		}
	}
}
