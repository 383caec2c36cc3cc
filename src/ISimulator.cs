/*
 * Abstract base for tick-driven vehicle simulators, which expose target rotation angles through
 * getters.
 */
using UnityEngine;

public abstract class ISimulator : ABCmdTarget{
	// 目标姿态
	protected float m_fRotX, m_fRotY, m_fRotZ;
	public abstract void Update(float fTickTime);
	
	protected ISimulator(){
	}
	public float GetRotAngleX(){return m_fRotX;}
	public float GetRotAngleY(){return m_fRotY;}
	public float GetRotAngleZ(){return m_fRotZ;}

	public virtual void OnDrawGizmos(){}
}
