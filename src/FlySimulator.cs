/*
 * Moves a car along a closed-form ballistic arc with drag instead of leaving it to the physics
 * engine. A BeginSimulator call records the start position, the flat launch heading and the speed
 * Vm. Each Update then advances time, evaluates the displacement s in DoSimulation, and places the
 * car at the start plus s along the heading, world up and the car's right axis. The velocity v is
 * the per-step change in s, and GetVelocity, IsVelocityUp and the gizmo read it. While active,
 * Update also eases the pitch back to level once. A new launch is ignored until StopSimulator
 * runs.
 */
using UnityEngine;

public class FlySimulator : ISimulator
{
	#region Variables
	private struct TVector
	{
		public float i;
		public float j;
		public float k;		
	};
	
	TVector v;
	
	protected bool m_bStart;
	protected Vector3 m_vStartPosition;
	protected Vector3 m_vVelocityDir;
	
	float fPitch;
	btVehicleBase m_car;
	
	public float Vm		;
	public float Alpha	;
	float Gamma			;
	float L				;
	float Yb			;
	TVector s			;
	float time			;
	float tInc			;
	float g				;
	float m				;
	float Vw			;
	float GammaW		;
	float Cw			;
	float Cd			;
	
	bool bAdjustOnce = true;
	float fAngularVel = -30.0f;
	#endregion
	
	public FlySimulator( btVehicleBase car )
	{
		m_car = car;
		m_fRotX = m_fRotY = m_fRotZ = 0.0f;
		
		InitializeVariables();
	}
	
	void InitializeVariables()
	{
		// Alpha is measured from vertical, because its cosine feeds the y share. With 75 degrees,
		// about 0.26 of Vm goes up and 0.97 goes forward. Cd over m gives a drag decay of 0.45 per
		// second.
		Vm = 39.0f;
		Alpha = 75.0f;
		Gamma = 0;
		L = 0.01f;
		Yb = 0;
		
		s.i = 0;
		s.j = 0;
		s.k = 0;
		time = 0;
		tInc = 0.05f;
		g = 9.8f;
		m = 100.0f;
		Vw = 0;
		GammaW = 90;
		Cw = 10;
		Cd = 45;		
	}
	
	public Vector3 GetVelocity()
	{		
		if (m_bStart)
		{
			Vector3 vel = m_vVelocityDir*v.i + new Vector3(0.0f,v.j,0.0f) + v.k*m_car.GetRightGlobal();
			return vel;
		}
		else
			return Vector3.zero;
	}
	
	public bool IsStarted()
	{
		return m_bStart;
	}
	
	public void BeginSimulator()
	{
		if (!m_bStart)
		{
			m_bStart = true;
			Vm = m_car.GetVecGlobal().magnitude;
			m_vStartPosition = m_car.GetPosition();
			m_vVelocityDir = m_car.GetVecGlobal();
			// Only the horizontal heading is kept. Vertical motion comes from Alpha and gravity
			// alone.
			m_vVelocityDir.y = 0;
			m_vVelocityDir.Normalize();
			s.i = 0;
			s.j = 0;
			s.k = 0;
			v.i = 0;
			v.j = 0;
			v.k = 0;

			time = 0;
			
			bAdjustOnce = true;
			fAngularVel = -20;
		} 
	}
	
	public void BeginSimulator(Vector3 speed)
	{
		if (!m_bStart)
		{
			m_bStart = true;
			Vm = speed.magnitude;
			m_vStartPosition = m_car.GetPosition();
			m_vVelocityDir = speed;
			m_vVelocityDir.y = 0;
			m_vVelocityDir.Normalize();
			s.i = 0;
			s.j = 0;
			s.k = 0;
			v.i = 0;
			v.j = 0;
			v.k = 0;

			time = 0;
			
			bAdjustOnce = true;
			fAngularVel = -30;	
			
			fPitch = m_car.GetEulerAngleX();
			// Converts the Euler angle to signed degrees, so 350 becomes -10, and replaces any
			// positive result with -20. The other overload leaves fPitch as it was.
			if (fPitch > 180.0f)
				fPitch -= 360.0f;
			
			if (fPitch > 0)
				fPitch = -20;
		} 
	}
	
	public void StopSimulator()
	{
		m_bStart = false;
	}
	
	public override void Update (float fTickTime)
	{

		if (m_bStart)
		{
			// The arc runs at 1.5 times real time, so a 0.02 s tick advances the formula by 0.03
			// s.
			tInc = fTickTime * 1.5f;
			DoSimulation();
			
			// The sideways term uses the car's right axis as it is this frame, not as it was at
			// launch.
			Vector3 pos = m_vStartPosition + s.i*m_vVelocityDir + new Vector3(0.0f,s.j,0.0f) + s.k*m_car.GetRightGlobal();
			
			m_car.SetPosition(pos);
			
			if (bAdjustOnce)
			{
				// The pitch rate starts negative and rises by 30 per simulated second, so the nose
				// first dips further and then lifts. Once pitch passes 0 it is clamped to level,
				// and this adjustment stops for the rest of the flight.
				fAngularVel += 30.0f * tInc;
				fPitch += fAngularVel*tInc;
				if (fPitch > 0.0f)
				{
					fPitch = 0.0f;
					bAdjustOnce = false;
				}
				
				m_car.SetEulerAngleX(fPitch);
			}
		}
	}
	
	int DoSimulation2()
	{
		time += tInc;
		
		float a, b, c;
		float d,e,f,h,i,j,k,n,o,p,q,r;
		
		// Performs the same step as DoSimulation, but writes each trig term inline and converts
		// degrees with 3.14 instead of Mathf.Deg2Rad.
		f = L*Mathf.Cos((90.0f - Alpha)*3.14f/180);
		h = f*Mathf.Cos(Gamma*3.14f/180);
		
		i = L*Mathf.Cos(Alpha*3.14f/180);
		j = f*Mathf.Sin(Gamma*3.14f/180);
		
		//cosTheta: between x and road
		a = h/L;//cosTheta.x;
		//cosTheta: between y and vertical dir
		b = i/L;//cosTheta.y;
		//cosTheta: between z and shan dir
		c = j/L;//cosTheta.z;
		
		d = L*Mathf.Cos((90.0f - Alpha)*3.14f/180)*Mathf.Cos(Gamma*3.14f/180);
		e = L*Mathf.Cos((90.0f - Alpha)*3.14f/180)*Mathf.Sin(Gamma*3.14f/180);
		k = d;//FK.x
		n = Vm*a;//Fv.x
		o = Yb+L*Mathf.Cos(Alpha*3.14f/180);//FK.y
		p = Vm*b;//Fv.y
		q = e;//Fk.z
		r = Vm*c;//Fv.z
		
		TVector temp = s;
		s.i = (m/Cd)*Mathf.Exp(-(Cd*time)/m)*(-Cw*Vw*Mathf.Cos(GammaW*3.14f/180)/Cd - n) - (Cw*Vw*Mathf.Cos(GammaW*3.14f/180)*time)/Cd - (m/Cd)*(-(Cw*Vw*Mathf.Cos(GammaW*3.14f/180)/Cd) - n) + k;
		s.j =  o + (-((p + (m*g)/Cd)*(m/Cd)*Mathf.Exp((-Cd*time)/m)) - (m*g*time)/Cd) + (m/Cd)*(p+(m*g)/Cd);
		s.k = (m/Cd)*Mathf.Exp((-Cd*time)/m)*(-((Cw*Vw*Mathf.Sin(GammaW*3.14f/180))/Cd) - r) - (Cw*Vw*Mathf.Sin(GammaW*3.14f/180)*time)/Cd - (m/Cd)*(-((Cw*Vw*Mathf.Sin(GammaW*3.14f/180))/Cd) - r) + q;	
		
		v.i = (s.i-temp.i)/tInc;
		v.j = (s.j-temp.j)/tInc;
		v.k = (s.k-temp.k)/tInc;
		
		if (s.j <= 0)
			return 2;
		
		if (time > 30)
			return 3;
		
		return 0;
	}
	
	int DoSimulation()
	{
		time += tInc;
		
		float a, b, c;
		float d,e,f,h,i,j,k,n,o,p,q,r;
		
		float Al = (Alpha * Mathf.Deg2Rad);
		float gg = (90.0f - Alpha)* Mathf.Deg2Rad;
		
		float gg1 = (Gamma*Mathf.Deg2Rad);
		float gg2 = (GammaW*Mathf.Deg2Rad);
		
		float cosA = Mathf.Cos(Al);
		float sinG1 = Mathf.Sin(gg1);
		float cosG1 = Mathf.Cos(gg1);
		float goa = Mathf.Cos(gg);
		float sinG2 = Mathf.Sin(gg2);
		float cosG2 = Mathf.Cos(gg2);
		
		
		f = L*goa;
		h = f*cosG1;
		
		i = L*cosA;
		j = f*sinG1;
		
		//cosTheta: between x and road
		a = h/L;//cosTheta.x;
		//cosTheta: between y and vertical dir
		b = i/L;//cosTheta.y;
		//cosTheta: between z and shan dir
		c = j/L;//cosTheta.z;
		
		d = L*goa*cosG1;
		e = L*goa*sinG1;
		k = d;//FK.x
		n = Vm*a;//Fv.x
		o = Yb+L*cosA;//FK.y
		p = Vm*b;//Fv.y
		q = e;//Fk.z
		r = Vm*c;//Fv.z
		
		TVector temp = s;
		float tmp = Mathf.Exp((-Cd*time)/m);
		
		float Fac = (m/Cd);
		float Fac2 = ((Cw*Vw)/Cd);
		
		// Fac = m/Cd is about 2.22 and tmp decays as e^(-0.45t). Forward distance is Fac*n*(1 -
		// tmp) plus the small offset k, less a wind drift that is zero while Vw is 0, so it levels
		// off near Fac*n.
		s.i = Fac*tmp*(-Fac2*cosG2 - n) - (Fac2*cosG2*time) - Fac*(-Fac2*cosG2 - n) + k;
		// This equals o + Fac*(p + Fac*g)*(1 - tmp) - Fac*g*t, so height rises, peaks, then falls
		// at a rate approaching Fac*g, about 21.8 per simulated second. With Vm 39 and Alpha 75, p
		// is about 10.1.
		s.j =  o + (-((p + Fac*g)*Fac*tmp) - (Fac*g*time)) + Fac*(p+Fac*g);
		s.k = Fac*tmp*(-Fac2*sinG2 - r) - (Fac2*sinG2*time) - Fac*(-Fac2*sinG2 - r) + q;	
		
		// Each component is a finite difference, so it is the average velocity over the last step.
		v.i = (s.i-temp.i)/tInc;
		v.j = (s.j-temp.j)/tInc;
		v.k = (s.k-temp.k)/tInc;
		
		if (s.j <= 0)
			return 2;
		
		if (time > 30)
			return 3;
		
		return 0;
	}
	
	public override void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawRay( m_car.GetPosition(), GetVelocity() );
	}
	
	public bool IsVelocityUp()
	{
		// Returns true while the simulator is active and v.j is at least -0.05, that is, while
		// rising or just past the peak.
		if (v.j >= -0.05f && m_bStart)
			return true;
		else
			return false;
	}
	
	public float GetS()
	{
		return s.j; 	
	}

}
