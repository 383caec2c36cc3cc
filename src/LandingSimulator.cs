/*
 * Animates a landing squash on all four wheels from a clock that Start resets and Update advances.
 * Start snapshots each wheel's offset. Up to 0.05 s the offsets are pushed down; from 0.1 s to 0.4
 * s they recover inside the range 0 to 0.1; between those windows nothing moves. Once past 0.25 s,
 * each Update asks the suspension to end the landing.
 */
using UnityEngine;

public class LandingSimulator  : ISimulator{
	// 临时
	private	float				m_fCurTime;
	private	Vehicle 		m_car;
	private ChassisSimulator m_chassis;
	private Suspension 	m_suspension;
	private	bool				m_bActive;
	 
	private	float				m_fMaxDistance = 0.1f;
	
	private float[] m_afWheelOffset = new float[4];
	private Transform[] m_aWheels = new Transform[4];

	public LandingSimulator(Vehicle car){
		m_car = car;
		m_chassis = m_car.chassis;
		m_suspension = car.m_suspension;
		for (int i=0; i<4; i++)
		{
			m_afWheelOffset[i] = m_chassis.Nxwheels[i].WheelOffset;
			m_aWheels[i] = m_chassis.Nxwheels[i].ColliderTransform;
		}
	}
	
	public bool IsActive{
		get{ 
			return m_bActive; 
		}
	}

	public void Start()
	{
		if(!m_bActive)
		{
			m_bActive = true;
			m_fCurTime = 0.0f;
			for (int i=0; i<4; i++)
			{
				m_afWheelOffset[i] = m_chassis.Nxwheels[i].WheelOffset;
			}
		}
	}
	
	public void Stop()
	{
		m_bActive = false;
	}
	
	public override void Update ( float fTickTime )
	{
		if (! m_bActive)
			return;
		
		m_fCurTime += fTickTime;
	
		// Despite its name this points down, so positive offsets lower the collider.
		Vector3 up = new Vector3(0.0f, -1.0f, 0.0f);
		if (m_fCurTime <= 0.05f)
		{
			for (int i=0; i<4; i++)
			{
				// The step grows with elapsed time, so the drop accumulates. With 0.02 s ticks it
				// subtracts 0.06 and then 0.12.
				m_afWheelOffset[i] -= 3.0f*m_fCurTime;
				
				// Example: an offset of 0.02 gives 0.01. Wheel 0 then becomes -0.005 after
				// negating and halving, and wheel 2 keeps 0.01.
				float fForwardL = (0.1f - m_afWheelOffset[i])/8.0f;
				if (i == 0 || i == 3)
					fForwardL = -fForwardL;
				if (i == 0 || i == 1)
					fForwardL *= 0.5f;
				
				m_chassis.Nxwheels[i].OffsetRoot(m_afWheelOffset[i], fForwardL);

				float fOffset = Mathf.Clamp(m_afWheelOffset[i], 0.0f, m_fMaxDistance);			
				Vector3 offset = fOffset * up;
				m_aWheels[i].localPosition = m_chassis.Nxwheels[i].LocalOrignPosition + offset;
			}
		}

		if (m_fCurTime > 0.1f && m_fCurTime <= 0.4f)
		{
		
			for (int i=0; i<4; i++)
			{
				m_afWheelOffset[i] += 0.2f * (m_fCurTime-0.1f);
				// Clamping here keeps offsets between 0 and m_fMaxDistance, so negative values
				// left by the first phase recover from 0.
				m_afWheelOffset[i] = Mathf.Clamp(m_afWheelOffset[i], 0.0f, m_fMaxDistance);
				
				Vector3 offset = m_afWheelOffset[i] * up;
				m_aWheels[i].localPosition = m_chassis.Nxwheels[i].LocalOrignPosition + offset;

				float fForwardL = (0.1f - m_afWheelOffset[i])/8.0f;
				if (i == 0 || i == 3)
					fForwardL = -fForwardL;
				if (i == 0 || i == 1)
					fForwardL *= 0.5f;
								
				m_chassis.Nxwheels[i].OffsetRoot(m_afWheelOffset[i], fForwardL);
			}			
		}
		
		if (m_fCurTime > 0.25f)
		{
			m_suspension.EndLanding();
		}
	}
	
}
