/*
 * Keeps a short history of ground contact points and normals and classifies the road as flat or
 * sidestep from how the normals turn.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class RoadPonit
{
	public enum ROADTYPE
	{	
		RT_UP,
		RT_DOWN,
		RT_FLAT,
		RT_SIDESTEP,
		RT_GAP,
	}
	/// <summary>
	/// Push drops the oldest entry once the count passes this, so index 0 is always the oldest of
	/// at most 10.
	/// </summary>
	private const int MAX_POINTS = 10;
	public struct RPoint
	{
		public Vector3 vPosition;
		public Vector3 vNormal;
	};
	List<RPoint> m_lsRoadpoints = new List<RPoint>();
	public RoadPonit()
	{

	}

	// 当前地面法线和点							
	public void Push(Vector3 vPos, Vector3 vGroundNormal)
	{
		RPoint rpoint = new RPoint();
		rpoint.vPosition = vPos;
		rpoint.vNormal = vGroundNormal;
		m_lsRoadpoints.Add(rpoint);
		if (m_lsRoadpoints.Count > MAX_POINTS)
		{
			m_lsRoadpoints.RemoveAt(0);
		}
	}

	/// <summary>
	/// idx must be below the current count, which is at most 10.
	/// </summary>
	public RPoint Get(int idx)
	{
		return m_lsRoadpoints[idx];
	}  
	// 当前所处地面的类型
	public ROADTYPE GetCurrentType()
	{
		ROADTYPE eType = ROADTYPE.RT_FLAT;
		// Uses the three oldest entries. The dot of successive cross products is negative when the
		// normal turns one way and then back, and a sidestep also needs one of those turns to
		// exceed 10 degrees. Every other case reports flat, including fewer than three points.
		if (m_lsRoadpoints.Count > 2)
		{
			Vector3 v1 = m_lsRoadpoints[0].vNormal;
			Vector3 v2 = m_lsRoadpoints[1].vNormal;
			Vector3 v3 = m_lsRoadpoints[2].vNormal;
			float fDot = Vector3.Dot(Vector3.Cross(v1, v2), Vector3.Cross(v2, v3));
			if (fDot < 0)
			{
				float fAngle = Vector3.Angle(v1, v2);
				float fAngle1 = Vector3.Angle(v2, v3);
				if (fAngle > 10.0f || fAngle1 > 10.0f)
				{
					eType = ROADTYPE.RT_SIDESTEP;
				}
			}
		}
		return eType;
	}
	//瞄准线定位
	public ROADTYPE CaculateNextType(Vector3 vLineVelocity)
	{
		// Needs at least two points. It probes straight down 2 units ahead of the oldest point
		// along the normalized velocity and applies the same sign test with a 5 degree threshold;
		// no hit reports flat.
		ROADTYPE eType = ROADTYPE.RT_FLAT;
		if (m_lsRoadpoints.Count >= 2)
		{
			vLineVelocity.Normalize();
			Vector3 vPos = m_lsRoadpoints[0].vPosition + vLineVelocity * 2;
            Vector3 vNormal, vPoint;
            if( CollisionLayer.Instance.VerticalIntersectHitPosition( vPos, out vNormal, out vPoint ) )
            {
				Vector3 v1 = m_lsRoadpoints[0].vNormal;
				Vector3 v2 = m_lsRoadpoints[1].vNormal;
                // The ground normal at the point ahead is compared with the stored normals.
                float fDot = Vector3.Dot( Vector3.Cross( vNormal, v1 ), Vector3.Cross( v1, v2 ) );
				if (fDot < 0)
				{
					float fAngle = Vector3.Angle(vNormal, v1);
					float fAngle1 = Vector3.Angle(v1, v2);
					if (fAngle > 5.0f || fAngle1 > 5.0f)
					{
						eType = ROADTYPE.RT_SIDESTEP;
					}
				}
			}
	
		}
		return eType;
	}
	
}
