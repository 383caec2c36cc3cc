/*
 * Guides the vehicle through a jump. BeginJump runs only while the simulator is inactive: it
 * records the start position, the current Euler angles and a unit copy of the launch velocity, so
 * repeated calls during a jump do nothing. Each Update holds the rotation lock while the car stays
 * within 2 units of that point with no side collision, and otherwise releases the lock and ends
 * the jump. GetStepLengthAndCenter samples terrain normals along the launch direction to find a
 * dip.
 */
using UnityEngine;

public class JumpSimulator : ISimulator {
	private Vehicle m_car;
	private	bool			m_bActive;

	private Vector3		m_vPrePosition;			// 开始时候的位置
	
	private Vector3		m_vVelocity;			// 刚开始时速度
	private Vector3		m_vStepPos;				// step中心
	private float 			m_fStepLen;
	
	public JumpSimulator(Vehicle car){
		m_car = car;
	}
	public bool IsActive{
		get{
			return m_bActive;	
		}
	}
	
	public bool CanAdjustPicth()
	{
		return true;
	}
	
	public void BeginJump(Vector3 vVelocity, int iWheelInBump)
	{
		if (m_bActive == false)
		{
			m_bActive = true;
			
			m_vStepPos = m_car.GetPosition();
			m_vPrePosition = m_vStepPos;
			
			m_fRotX = m_car.GetEulerAngleX();
			m_fRotY = m_car.GetEulerAngleY();
			m_fRotZ = m_car.GetEulerAngleZ();
			
			m_vVelocity = vVelocity;
			m_vVelocity.Normalize();
		}
	}
	
	public void EndJump()
	{
		m_bActive = false;
	}
	
	// 分别对两个三角形key算面法线,看面法线方向是否一致（角度范围1-180）
	bool CheckSideStep(Vector3 v0, Vector3 v1, Vector3 v2)
	{
		// A negative dot means the bend between the first two normals turns the opposite way from
		// the bend between the last two, which marks a change in terrain curvature.
		float d1 = Vector3.Dot(Vector3.Cross(v0, v1), Vector3.Cross(v1, v2));
		bool bRet = (d1 < 0) ? true : false;
		return bRet;
	}

	// 计算step距离和中心
	void GetStepLengthAndCenter(out float fStepLen, out Vector3 vStepPos)
	{
		fStepLen = 0.0f;
		vStepPos = m_vPrePosition;

		// 计算许多法线
		Vector3[] aStepPoses = new Vector3[5];
		// The samples sit at -0.5, 0, 0.5, 1 and 1.5 units along the normalized velocity.
		aStepPoses[0] = m_vPrePosition - m_vVelocity*0.5f;
		aStepPoses[1] = m_vPrePosition;
		aStepPoses[2] = m_vPrePosition + m_vVelocity*0.5f;
		aStepPoses[3] = m_vPrePosition + m_vVelocity;
		aStepPoses[4] = m_vPrePosition + m_vVelocity*1.5f;
		
		Vector3[] aNormals = new Vector3[5];
		aNormals[0] = HeightMapManager.Instance.Normal(aStepPoses[0].x, aStepPoses[0].y, aStepPoses[0].z);
		aNormals[1] = HeightMapManager.Instance.Normal(aStepPoses[1].x, aStepPoses[1].y, aStepPoses[1].z);
		aNormals[2] = HeightMapManager.Instance.Normal(aStepPoses[2].x, aStepPoses[2].y, aStepPoses[2].z);
		aNormals[3] = HeightMapManager.Instance.Normal(aStepPoses[3].x, aStepPoses[3].y, aStepPoses[3].z);
		aNormals[4] = HeightMapManager.Instance.Normal(aStepPoses[4].x, aStepPoses[4].y, aStepPoses[4].z);
		
		// 查洼地
		// suppose k0 => k1 => k2 => k 3 => k4 refers to -0.5,0,0.5,1 and 1.5
		int iStartIdx = -1, iEndIdx = -1;
		// Example: if only the triples starting at 1 and 2 flip, the start is 2 and the end is 3.
		// That puts the center between +0.5 and +1, with a half-length of 0.25.
		for(int i = 0; i < 3; i++)
			if(CheckSideStep(aNormals[i], aNormals[i+1], aNormals[i+2]))
		{
			if(iStartIdx == -1)
				iStartIdx = i+1;
			
			iEndIdx = i+1;
		}
		
		if(iStartIdx != -1)
		{
			vStepPos = (aStepPoses[iEndIdx]+aStepPoses[iStartIdx])/2;
			fStepLen = (aStepPoses[iEndIdx]-aStepPoses[iStartIdx]).magnitude/2;
		}
	}

	public override void Update (float fTickTime)
	{
		if(!m_bActive)
			return;
		
		Vector3 vPos = m_car.GetPosition();
		vPos -= m_vStepPos;
		
		// Lock flags true, false, true are requested each tick until the car moves 2 units away or
		// touches a side; then all flags are cleared and the jump ends.
		if(vPos.magnitude < 2 && m_car.CollisionSide == 0)//到达步伐中心附近,目标切换回来..
		{		
			m_car.LockRotation(true, false, true);	
		}
		else// 存在步伐
		{
			m_car.LockRotation(false, false, false);
			EndJump();
		}
	}

	public override void OnDrawGizmos ()
	{
		
	}
	
}
