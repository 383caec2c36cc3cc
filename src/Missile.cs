/*
 * Turns a car into a missile that flies along the track waypoints for MISSILE_LIFE_TIME seconds
 * and carries the car with it. SetCar must run first: it finds the nearest waypoint, builds the
 * spline points in pts and aims the hero camera at the missile. Each FixedUpdate advances
 * m_FlyingTime, places the missile on the spline at the elapsed fraction and snaps the car to it.
 * At the end the car is set back down at the missile's pose, and the missile is released to
 * PropManager and destroyed.
 */
using UnityEngine; 
using System; 
using System.Collections; 
using RaceTrack;
using FrameWork;

public class Missile : Prop
{
	private Car m_PlayerCar = null;
	private int m_CurrentWaypoint;
	private int m_Branch = -1;
	private float m_FlyingTime = 0f;
	public float MISSILE_LIFE_TIME = 10.0f;
	
	private float m_FlySpeed = 40.0f;

	protected ArrayList m_WayPoints;
	/// <summary>
	/// Spline control points: the start position twice, then waypoints, then the last waypoint
	/// again, so every interpolated segment has a neighbour on each side.
	/// </summary>
	ArrayList pts = new ArrayList();
	
	private bool m_PlayDisappearEft = false;
	
	private float m_PathLength;
	
	/// <summary>
	/// Static, so every missile shares it; SetCar overwrites it only with a non-null camera.
	/// </summary>
	static private GameObject m_MainCamera = null;
	
	public Missile() {}
	
	// Use this for initialization
	void Start ()
	{
		Renderer renderer = gameObject.GetComponentInChildren<Renderer>();
		if ( null != renderer )
		{
			renderer.enabled = true;
            	renderer.castShadows = false;
            	renderer.receiveShadows = false;
		}
		
		PlaySound( 52101, 1 );
		
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if ( null == m_PlayerCar )
			return;
		FollowWaypoint();
		// Runs once, 0.3 s before the end, so the missile vanishes just before the car is
		// recovered.
		if( !m_PlayDisappearEft && ( m_FlyingTime >= MISSILE_LIFE_TIME - 0.3f ) )
		{
			m_PlayDisappearEft = true;
			HideMissile();
		}
		if ( m_FlyingTime >= MISSILE_LIFE_TIME )
		{
			if( null != m_PlayerCar )
			{
				ReCoverCarConfig();
				if( m_PlayerCar.isHero && null != m_MainCamera )
				{
					SmoothCameraWithBumper cam = m_MainCamera.GetComponent<SmoothCameraWithBumper>(); 
					if( null != cam )
					{
						cam.m_CurCameraData.m_Target = m_PlayerCar.gameObject.transform;
					}
				}
				m_PlayerCar.RecoverCarFromMissile();
				m_PlayerCar = null;
			}
		
			if ( null != m_Audio )
			{
				m_Audio.Stop();
				SoundManager.Instance.RemoveAudio( m_Audio );
			}
			PropManager.Instance.Release( ePropType.MISSILE, this );
			GameObject.Destroy( this.gameObject );
		}
		CheckCollidWithMonster(3.0f);
	}
	
	private void ReCoverCarConfig()
	{
		m_PlayerCar.m_RecoverPos = transform.position;
		m_PlayerCar.m_RecoverQuat = transform.rotation;
		m_PlayerCar.m_RecoverVel = transform.forward * 20;
		// reset car position
		m_PlayerCar.SetPosition(m_PlayerCar.m_RecoverPos);
		m_PlayerCar.SetRotation(m_PlayerCar.m_RecoverQuat);
		m_PlayerCar.ResetPathFollowing();

	}
	
	
	private void HideMissile()
	{
		EmitController emitController = transform.GetComponentInChildren<EmitController>();
		if (emitController != null)
		{
			emitController.doReset(); 
		}
		
		SkinnedMeshRenderer[] skinMesh = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
		if ( skinMesh !=null )
		{
			for ( int i=0;i<skinMesh.Length;i++ )
				skinMesh[i].enabled = false;
		}
		
		MeshRenderer[] mesh = transform.GetComponentsInChildren<MeshRenderer>();
		if ( mesh !=null )
		{
			for ( int i=0;i<mesh.Length;i++ )
				mesh[i].enabled = false;
		}
	}
	
	/// <summary>
	/// A Catmull-Rom spline sampled by distance. t is scaled to a distance along the chord lengths
	/// of pts, and the loop sums segment lengths until they pass that distance. For example, with
	/// segment lengths 0, 10, 10 and diff 15, dist goes 0, 10, 20 and curNode stops at 3, then
	/// steps back to 2. That gives local_u = (15 − 10) / 10 = 0.5 between pts[2] and pts[3], with
	/// pts[1] and pts[4] as the outer controls.
	/// </summary>
	private Vector3 Interp(ArrayList pts, float t, float pathLength )
	{
        float diff = pathLength * t;
        int curNode = 0;
        float dist = 0;
        float dim = 0;
        while(( dist <= diff ) && ( diff < pathLength )){
                Vector3 p0 = (Vector3)pts[curNode];
                Vector3 p1 = (Vector3)pts[curNode+1];
                dim = (p1 - p0).magnitude;
                dist += dim;
                ++curNode;
        }
        // When diff is at or past pathLength the loop never runs, so the last control point is
        // returned.
        if( curNode < 2 )
                return (Vector3)pts[pts.Count-1];
        --curNode;
        float local_u = (diff - (dist -dim)) / dim;
        Vector3 p_1 = (Vector3)pts[curNode-1];
        Vector3 p0_1 = (Vector3)pts[curNode];
        Vector3 p1_1 = (Vector3)pts[curNode+1];
        Vector3 p2_1 = (Vector3)pts[curNode+2];
 
        return .5f * ((-p_1 + 3f*p0_1 - 3f*p1_1 + p2_1) * (local_u * local_u * local_u) + 
                (2f*p_1 - 5f*p0_1 + 4f*p1_1 - p2_1) * (local_u * local_u) + 
                (-p_1 + p1_1) * local_u + 2f * p0_1 );
	}
	
	private void FollowWaypoint()
	{	
		// Time.deltaTime read inside FixedUpdate is the fixed timestep, so flight time advances
		// per physics step.
		m_FlyingTime += UnityEngine.Time.deltaTime;
		if ( m_FlyingTime >= MISSILE_LIFE_TIME )
			return ;
		
		transform.position = Interp( pts,m_FlyingTime/MISSILE_LIFE_TIME, m_PathLength );
		// Aims at a point 0.05 of the flight further on, so the missile faces its direction of
		// travel.
		transform.LookAt( Interp( pts, m_FlyingTime/MISSILE_LIFE_TIME+ .05f, m_PathLength ) );
		
		m_PlayerCar.SetPosition( transform.position );
		m_PlayerCar.SetRotation( transform.rotation );
	}
	
	protected override void OnTriggerEnter(Collider other) 
 	{
 		Car mCar = null;
 		if( null != other.transform.parent && null != other.transform.parent.parent )
 		{
 			mCar = other.transform.parent.parent.gameObject.GetComponent<Car>();
 			if( null != mCar && null!= m_PlayerCar && m_PlayerCar.gameObject != other.transform.parent.parent.gameObject)
 			{
 					bool right = false;
					// A positive dot with the missile's right axis means the hit car lies to the
					// missile's right.
					if( Vector3.Dot( ( other.transform.parent.parent.transform.position - transform.position ) , transform.right ) > 0 )
					{
						right = true;
					}
					mCar.PlaySound( 40002, 1 );
 					mCar.HitByMissile(right);
 			}
 		}
 	}
 	
 	public void SetCar( Car car, GameObject mainCamera )
 	{
 		if( null != car )
 		{	
 			m_PlayerCar = car;
 			transform.position = car.transform.position + car.transform.forward*1 + car.transform.up*0.5f;
 			transform.right = car.transform.right;
 			transform.up = car.transform.up;
 			transform.forward = car.transform.forward;
 			// This call also loads m_WayPoints for the branch, and CreatePath below needs both
 			// values, so it must come first.
 			m_CurrentWaypoint = FindNearByWaypoint( true );
 			
 			car.BecomeMissile();
 			if( null != mainCamera)
 			{
	 			m_MainCamera = mainCamera;
 			}
 			if( car.isHero && null != m_MainCamera )
			{
				SmoothCameraWithBumper cam = m_MainCamera.GetComponent<SmoothCameraWithBumper>(); 
				if( null != cam )
				{
					cam.m_CurCameraData.m_Target = this.transform;
				}
			}
 			CreatePath();
 		}
 	}
 	
 	/// <summary>
 	/// Appends waypoints from m_CurrentWaypoint, wrapping with modulo, until the summed chord
 	/// length reaches m_FlySpeed × MISSILE_LIFE_TIME (40 × 10 = 400). On a side branch (m_Branch
 	/// &gt; 0), running past its end rejoins branch 0 at the waypoint nearest that end. Because
 	/// m_Branch then becomes 0, this switch happens at most once.
 	/// </summary>
 	private bool CreatePath()
 	{
 		float totalDist = m_FlySpeed * MISSILE_LIFE_TIME;
		pts.Clear();
		pts.Add(this.transform.position);
		pts.Add(this.transform.position);
		pts.Add( (Vector3)m_WayPoints[m_CurrentWaypoint] );
        m_PathLength = ((Vector3)pts[2] - (Vector3)pts[1]).magnitude;
        
        Vector3 wayPoint = transform.position;
        int i = 1;
        while ( ( null != m_WayPoints ) &&
                 ( m_PathLength < totalDist ) )
        {
        	if( m_Branch > 0 && m_CurrentWaypoint+ i >= m_WayPoints.Count ) 
			{
				// reaches the end
				m_CurrentWaypoint = WayPoint.Instance.GetNearWaypointNum( 0, (Vector3)m_WayPoints[ m_WayPoints.Count -1 ] );
				// Reset to 0 so that the ++i below makes the next appended point the one after the
				// rejoin waypoint.
				i = 0;
				m_Branch = 0;
				GetBranchWaypoints();
				
			}
			else
			{
				wayPoint = (Vector3)m_WayPoints[ ( m_CurrentWaypoint + i )%m_WayPoints.Count ];
		        m_PathLength += ( wayPoint - (Vector3)pts[pts.Count-1] ).magnitude;
		        pts.Add( wayPoint );
			}
		      
	        ++i;
        }
        pts.Add( wayPoint );
        // The gathered length can exceed the target; fixing it at the target keeps the speed at
        // m_FlySpeed, and the tail beyond it is never reached.
        m_PathLength = totalDist;
 		return true;
 	}
 	
 	protected ArrayList GetBranchWaypoints()
    {
        if ( m_Branch < 0 )
        {
			m_Branch = WayPoint.Instance.GetBranchNum(transform.position);
        }
        m_WayPoints = WayPoint.Instance.GetBranchWayPoints(m_Branch);
        return m_WayPoints;
    }
    /// <summary>
    /// A linear scan for the waypoint closest to the missile, where the first one wins on ties. If
    /// the branch list is null, the current index is kept.
    /// </summary>
    private int FindNearByWaypoint( bool step )
    {
    	if( null == GetBranchWaypoints() )
                return m_CurrentWaypoint;
            
        float nearestDistance = float.MaxValue;
        int nearestWaypoint = 0;
        for ( int i = 0; null != m_WayPoints && i < m_WayPoints.Count; i++)
        {                
            Vector3 wayPoint = (Vector3)m_WayPoints[i];
            float distance = (wayPoint - transform.position).magnitude;
            wayPoint -= transform.position;
            if (distance < nearestDistance )
            {
                nearestDistance = distance;
                nearestWaypoint = i;
            }
        }
        return nearestWaypoint;
    }
}
