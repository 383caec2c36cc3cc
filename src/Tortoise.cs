/*
 * Runs shell-like props that are thrown or dropped on a race track, then fly, hit a car or expire.
 * A shared base class handles the throw setup, the landing test, orbiting a car, building a
 * waypoint path with Catmull-Rom interpolation, and delayed deletion; three subclasses drive the
 * per-frame behaviour. ThrowFromPos or DropAtPos sets m_Throwing and registers the prop with
 * RaceWorld. Update then runs the airborne arc until CheckTouchGround reports landing, and
 * afterwards flies the prop: green goes straight along the ground, red chases a nearby car or
 * follows the path, and blue follows the path until it locks on the leading car. Once m_HitTarget
 * is set, the explosion path releases the prop to PropManager and PrepareDeleteObject removes it;
 * CreatePath must run before FollowWaypoint because it fills pts and m_PathLength.
 */
using System.Collections;
using UnityEngine;
using RaceTrack;

public class Tortoise : Prop
{
	/// <summary>
	/// Seconds counted by PrepareDeleteObject since the hit; the object is destroyed once this
	/// passes the delay it is given.
	/// </summary>
	protected float m_EftTime = 0.0f;
	public ePropType	m_Type = ePropType.TORTOISE_GREEN;
	/// <summary>
	/// Seconds of free flight before Update destroys the prop; it also sets the path length in
	/// CreatePath (speed × life) and the fraction passed to Interp.
	/// </summary>
	public float TORTOISE_LIFE_TIME = 50.0f;
	/// <summary>
	/// 投掷中
	/// </summary>
	protected bool m_Throwing = false;
	/// <summary>
	/// 飞行速度
	/// </summary>
	protected float m_FlyingSpeed = 35.0f;
	/// <summary>
	/// 投掷速度
	/// </summary>
	protected float m_ThrowSpeed = 60.0f;
	/// <summary>
	/// 投掷方向
	/// </summary>
	protected Vector3 m_ThrowDir = Vector3.one;
	/// <summary>
	/// 存活时间
	/// </summary>
	protected float m_LifeTime = 1.0f;

	/// <summary>
	/// 环绕的车
	/// </summary>
	protected Car m_SurroundCar = null;
	//前进还是后退
	protected bool m_Forward;
	// Following fields is for surround effect
	public float TORTOISE_ROTATE_RADIUS = 1.9f;
	/// <summary>
	/// Units per second moved along the tangent in the parent's local frame, so this is a linear
	/// speed, not an angle rate.
	/// </summary>
	public float TORTOISE_ROTATE_SPEED = 10.0f;

	/// <summary>
	/// Index into m_WayPoints where CreatePath starts the route; FindNearByWaypoint may leave it
	/// pointing into branch 0 after a branch switch.
	/// </summary>
	protected int m_CurrentWaypoint;
	// show trace of red tortoise
	protected TrailRenderer m_TrailRender;
	// following field is for follow route
	protected ArrayList m_WayPoints;
	/// <summary>
	/// Set only by ThrowFromPos; TortoiseRed passes it to FindNearestCar.
	/// </summary>
	protected GameObject m_OwnerCar;
	/// <summary>
	/// -1 means not yet resolved, and GetBranchWaypoints looks it up from the position on first
	/// use; CreatePath and FindNearByWaypoint fall back to branch 0 when a branch runs out.
	/// </summary>
	protected int m_Branch = -1;
	// record the direction when init
	protected Vector3 m_InitForward = Vector3.one;
	/// <summary>
	/// Set by DropAtPos; a dropped prop skips the landing sound and spin animation and never calls
	/// Flying, so it stays where it lands.
	/// </summary>
	protected bool m_Droped = false;
	
	/// <summary>
	/// Control points for Interp: the start position is stored twice and the last waypoint is
	/// repeated, so the spline has a point before the first segment and after the last.
	/// </summary>
	protected ArrayList pts = new ArrayList();
	
	/// <summary>
	/// After CreatePath this holds the target distance speed × life, not the summed polyline
	/// length, which is at least that long.
	/// </summary>
	protected float m_PathLength;
	

	/// <summary>
	/// Steps the local offset along the tangent, Cross(up, offset), then pulls it back onto the
	/// radius if it overshot. For example, with radius 1.9, speed 10 and a 0.02 s frame, the step
	/// is 0.2, which leaves the point about 1.91 out, so it is scaled back to 1.9. The height is
	/// set to 0.5 before the clamp, so the clamp scales it too.
	/// </summary>
	protected void RotateSurroundCar()
	{
		// The radius is refreshed from the car every frame, even when the early return below
		// follows.
		TORTOISE_ROTATE_RADIUS = m_SurroundCar.m_CarRadius;
		if(null == transform.parent)
		{
			// The SurroundCar setter leaves parent null when the car has no "effect" child; local
			// coordinates would then be world ones.
			return;
		}
		Vector3 pos = transform.localPosition;
		Vector3 tangential = Vector3.Cross(Vector3.up, pos);
		Vector3 newPos = transform.localPosition + tangential.normalized*TORTOISE_ROTATE_SPEED*Time.deltaTime;

		newPos.y = 0.5f;
		if(newPos.sqrMagnitude > TORTOISE_ROTATE_RADIUS*TORTOISE_ROTATE_RADIUS)
		{
			newPos = newPos.normalized*TORTOISE_ROTATE_RADIUS;
		}

		transform.localPosition = newPos;
	}
	
	/// <summary>
	/// Spreads tortoises around the same car: if this one and the next in PropManager's list are
	/// within 90° on the horizontal plane (dot ≥ 0), this one is turned 60° about up and put back
	/// on the radius.
	/// </summary>
	private void RotatePositionAdjust()
	{
		ArrayList tortoise = TSingleton<PropManager>.Instance.Tortoises(m_SurroundCar.name);
		Tortoise next = null;
		if(null != tortoise)
		{
			for(int i = 0; i < tortoise.Count; i++)
			{
				if(this == (tortoise[i] as Tortoise))
				{
					// Modulo wraps the last entry to the first. A list of one yields this itself,
					// which the check below skips.
					next = (tortoise[(i+1)%tortoise.Count] as Tortoise);
					break;
				}
			}
		}
		if(null != next && !next.m_HitTarget && this != next)
		{
			Vector3 dir1 = transform.position - m_SurroundCar.transform.position;
			Vector3 dir2 = next.transform.position - m_SurroundCar.transform.position;
			dir1.y = dir2.y = 0.0f;
			if(Vector3.Dot(dir1.normalized, dir2.normalized) >= 0.0f)
			{
				Vector3 newDir = Quaternion.AngleAxis(60.0f, Vector3.up) *dir1;
				transform.position = m_SurroundCar.transform.position + newDir.normalized*TORTOISE_ROTATE_RADIUS;	
			}
		}
	}

	/////////////////////////////////////////////////////////////////////////
	// operation
	/////////////////////////////////////////////////////////////////////////
	protected void PrepareDeleteObject(float time)
	{
		// Runs on every call, not only the first, while the delay counts up.
		RaceWorld.Instance.RemoveProp(this.gameObject.name);
		// At 60 fps with a delay of 0.6, the check fails for 37 frames and the object is destroyed
		// on the 38th, after the 0.5 s explosion effect set by the callers.
		if(m_EftTime > time)
		{
			if(null != m_Audio)
			{
				m_Audio.Stop();
				SoundManager.Instance.RemoveAudio(m_Audio);
			}
            Object.Destroy(this.gameObject);
		}
		m_EftTime += Time.deltaTime;
	}

	/// <summary>
	/// The branch is resolved only once, but the list is fetched again on every call and cached in
	/// m_WayPoints.
	/// </summary>
	protected ArrayList GetBranchWaypoints()
	{
		if(m_Branch < 0)
		{
			m_Branch = WayPoint.Instance.GetBranchNum(this.transform.position);
		}
		m_WayPoints = WayPoint.Instance.GetBranchWayPoints(m_Branch);
		return m_WayPoints;
	}

	/// <summary>
	/// Turns a fraction t into a point at distance u = pathLength × t along pts. It walks segments,
	/// summing lengths until the sum passes u; l ends one past the segment that holds u. For
	/// example, with segments of 0 (the duplicated start), 10 and 10, and u = 14: the sum reaches
	/// 20 with l = 3, so l becomes 2 and portion = (14 − 10) / 10 = 0.4 between pts[2] and pts[3].
	/// When t ≥ 1 the loop never runs and the last point is returned.
	/// </summary>
	private Vector3 Interp( ArrayList pts, float t, float pathLength )
	{
		float u = pathLength * t;

		int l = 0;
		float on = 0.0f;//on->length
		
		float mag = 0.0f;
		while( on <= u && u < pathLength )//on->length
		{		
			Vector3 v1 = (Vector3)pts[l];
			Vector3 v2 = (Vector3)pts[l+1];
			mag = (v2 - v1).magnitude;
			on += mag;//on->length
			l++;
		}
		
		// Fewer than two steps means the loop did not run, so u was at or past the end.
		if( l < 2 )
		{
			return (Vector3)pts[pts.Count-1];
		}
		else
		{
			l--;
		}
		
		float portion = ( u - (on-mag) ) / mag;
		
		Vector3 p0 = (Vector3)pts[l-1];
		Vector3 p1 = (Vector3)pts[l];
		Vector3 p2 = (Vector3)pts[l+1];
		Vector3 p3 = (Vector3)pts[l+2];
		
		// Catmull-Rom form: it equals p1 at portion 0 and p2 at portion 1, with p0 and p3 only
		// shaping the tangents.
		return 0.5f * ( ( -p0 + 3*p1 - 3*p2 + p3) * (portion * portion * portion ) + ( 2*p0 - 5*p1 + 4*p2 - p3 ) * ( portion * portion ) + ( -p0 + p2 ) * portion + 2 * p1 );
	}

	/// <summary>
	/// Builds pts from the nearest forward waypoint onward, wrapping indices with modulo on a
	/// looping branch, until the summed length reaches speed × life. That is 35 × 50 = 1750 units
	/// by default, 2000 for red and 4000 for blue. It always returns true.
	/// </summary>
	protected bool CreatePath()
	{
		m_CurrentWaypoint = FindNearByWaypoint();
		float pathLen = m_FlyingSpeed * TORTOISE_LIFE_TIME;
		pts.Clear();
		//add ctrl p0 p1 ctrl
		pts.Add(transform.position);
		pts.Add(transform.position);
		pts.Add((Vector3)(m_WayPoints[m_CurrentWaypoint]));
		
		m_PathLength = ((Vector3)pts[2] - (Vector3)pts[1]).magnitude;
		
		Vector3 prevPos = (Vector3)(m_WayPoints[m_CurrentWaypoint]);
		int count = 1;// the tail is added
		while(m_WayPoints != null && m_PathLength < pathLen)
		{
			// Running off the end of a side branch continues on branch 0 from the waypoint nearest
			// that branch's last point; count is reset to 0 so the increment makes the next point
			// the one after it.
			if(m_Branch > 0 && m_CurrentWaypoint + count >= m_WayPoints.Count)
			{
				m_CurrentWaypoint = WayPoint.Instance.GetNearWaypointNum(0, (Vector3)m_WayPoints[m_WayPoints.Count-1]);
				count = 0;
				m_Branch = 0;
				GetBranchWaypoints();
			}
			else
			{
				prevPos = (Vector3)m_WayPoints[(m_CurrentWaypoint + count) % m_WayPoints.Count];
				m_PathLength += (prevPos - (Vector3)pts[pts.Count-1]).magnitude;
				pts.Add(prevPos);
			}
			count++;
		}
		// Repeats the final waypoint as the trailing control point Interp reads as p3.
		pts.Add(prevPos);
		m_PathLength = pathLen;
		return true;
	}

	/// <summary>
	/// Position depends only on elapsed time: at 10 s of a 50 s life, t = 0.2, so the prop sits 350
	/// units along a 1750 unit path, which is a constant m_FlyingSpeed along the curve.
	/// </summary>
	protected void FollowWaypoint()
	{
		if(m_CreatedTime >= TORTOISE_LIFE_TIME)
		{
			return;
		}
		transform.position = Interp(pts, m_CreatedTime/TORTOISE_LIFE_TIME, m_PathLength);
	}

	/// <summary>
	/// First looks for the closest waypoint ahead (positive dot with forward) for which a ray along
	/// forward, as long as the distance to that waypoint, does not hit a guardbar. The ray follows
	/// the facing, not the line to the waypoint. If none qualifies, it takes the closest waypoint
	/// overall and moves one index on if that one lies behind.
	/// </summary>
	protected int FindNearByWaypoint()
	{
		if(null == GetBranchWaypoints())
		{
			// With no waypoint list the previous index is kept unchanged.
			return m_CurrentWaypoint;
		}
		float len = float.MaxValue;
		int iindex = -1;
		for(int i = 0; m_WayPoints != null && i < m_WayPoints.Count; i++)
		{
			Vector3 vdir = (Vector3)m_WayPoints[i];
			float vLen = (vdir - transform.position).magnitude;
			vdir -= transform.position;
			if(vLen < len && Vector3.Dot(transform.forward, vdir) > 0.0f)
			{
				Vector3 hitDir, hitPos;
				float distance = (this.transform.position - (Vector3)m_WayPoints[i]).magnitude;
				if(!CollisionLayer.Instance.RayCastHitToGuardbar(transform.position, transform.forward, distance, out hitDir, out hitPos))
				{
					len = vLen;
					iindex = i;
				}
			}
		}
		if(iindex < 0)
		{
			for(int i = 0; i < m_WayPoints.Count; i++)
			{
				Vector3 vdir = (Vector3)m_WayPoints[i];
				float vLen = (vdir - transform.position).magnitude;
				if(vLen < len)
				{
					len = vLen;
					iindex = i;
				}
			}
			
			if(Vector3.Dot(WayPoint.Instance.GetPoint(m_Branch, iindex) - transform.position, transform.forward) < 0.0f)
			{
				iindex ++;
				// Past the end of the branch, continue on branch 0 one index after the waypoint
				// nearest the current position, wrapped by branch 0's count.
				if(iindex >= m_WayPoints.Count)
				{
					iindex = WayPoint.Instance.GetNearWaypointNum(0, transform.position);
					iindex ++;
					m_Branch = 0;
					iindex = iindex % WayPoint.Instance.GetBranchWayPoints(0).Count;
					m_WayPoints = WayPoint.Instance.GetBranchWayPoints(0);
				}
			}
		}
		return iindex;
	}

	/// <summary>
	/// More than 0.2 above the terrain counts as airborne. While airborne, each call shifts the
	/// prop 0.05 along −m_InitRight until m_DeltaRight reaches 0.7. On landing it snaps to 0.5
	/// above the terrain.
	/// </summary>
	protected bool CheckTouchGround()
	{
		float height = HeightMapManager.Instance.Height(transform.position.x, transform.position.z);
		if(this.transform.position.y - height > 0.2f)
		{
			if(m_DeltaRight < 0.7f)
			{
				m_DeltaRight += 0.05f;
				this.transform.position -=0.05f*m_InitRight;
			}
			return false;
		}
        transform.position = new Vector3(transform.position.x, height + 0.5f, transform.position.z);
		// play sound
        if (!m_Droped)
        {
            // Reached once per throw, since callers clear m_Throwing right after landing; dropped
            // props land silently.
            PlaySound(51202, 1);
        }
        return true;
	}
	/////////////////////////////////////////////////////////////////////////
	// throw
	/////////////////////////////////////////////////////////////////////////
	public void ThrowFromPos(GameObject ownerCar, Vector3 vPos, Vector3 vDir, Vector3 right, float fRelationspeed, bool forward)
	{
		m_OwnerCar = ownerCar;
		this.transform.localPosition = vPos;
		m_ThrowDir = vDir;
		m_InitForward = vDir;
		// Forcing y to 0.8 before normalizing tilts the throw upward: (0,0,1) becomes about
		// (0,0.62,0.78).
		m_ThrowDir.y = 0.8f;
		m_ThrowDir.Normalize();
		if(forward)
		{
			// Forward throws add four times the relative speed: with 10, the speed is 100, giving
			// about (0,62.5,78.1).
			m_ThrowDir = m_ThrowDir * (m_ThrowSpeed + fRelationspeed * 4.0f);
		}
		else
		{
			// Backward throws use a fixed speed of 20, whatever the relative speed.
			m_ThrowDir = m_ThrowDir * 20.0f;
		}
		m_InitRight = right;
		m_Throwing = true;
		m_Forward = forward;
		this.transform.forward = vDir;
		RaceWorld.Instance.AddProp(this.gameObject.name, this);
	}

	/// <summary>
	/// Unlike ThrowFromPos, this sets no owner, forward flag or m_InitRight, so a later path or
	/// chase reads the field defaults.
	/// </summary>
	public void DropAtPos(Vector3 pos, Vector3 dir, float speed)
	{
		transform.localPosition = pos;
		m_ThrowDir = dir;
		m_ThrowDir.y = 0.5f;
		m_ThrowDir = m_ThrowDir.normalized * speed;
		m_Throwing = true;
		m_Droped = true;
		RaceWorld.Instance.AddProp(this.gameObject.name, this);
	}

	/////////////////////////////////////////////////////////////////////////
	// property
	/////////////////////////////////////////////////////////////////////////
	public Car SurroundCar
	{
		get{return m_SurroundCar;}
		// Parenting under the car's "effect" child gives RotateSurroundCar a local frame centred
		// on the car; null detaches the prop back to world space.
		set{m_SurroundCar = value;
			if(null == m_SurroundCar)
			{
				transform.parent = null;
			}
			else
			{
				transform.parent = m_SurroundCar.transform.Find("effect");
			}
		}
	}

	public override bool IsPickable
	{
		// Fixed values; the setters ignore what they are given.
		get{return false;}
		set{}
	}

	public override bool IsDangerous
	{
		get{return true;}
		set{}
	}

	public override bool IsMoving
	{
		get{return true;}
		set{}
	}

	protected void PlayExplodeEft(float time, eEffectType type)
	{
		GameObject go = EffectManager.Instance.CreateEffect(type, true, false);
		if(null != go)
		{
			Effect ef = go.GetComponent<Effect>();
			if(null != ef)
			{
				// Attached with zero offset and rotation, so the effect follows this transform
				// until its life time ends.
				ef.AttachTo(transform, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f));
				ef.SetLifeTime(time);
				ef.doReset();
			}
		}
	}

	protected void StopSurroundSound()
	{
		// The car's orbit sound is stopped only when its tortoise list holds at most one entry, so
		// other orbiting shells keep it playing.
		if(null != m_SurroundCar && null != TSingleton<PropManager>.Instance.Tortoises(m_SurroundCar.name) && TSingleton<PropManager>.Instance.Tortoises(m_SurroundCar.name).Count <= 1)
		{
			m_SurroundCar.StopSound(51301);
		}
	}
};

/// <summary>
/// Follows the path at 80 until the leading car comes within 25 units, then rides above that car,
/// climbs and drops onto it. Its trigger does nothing; the damage comes from the BombEffect spawned
/// in Explode.
/// </summary>
public class TortoiseBlue : Tortoise
{
	private Car m_LockTarget;
	private bool m_CreatePath;
	private float m_FollowFlyingTime;
	private bool m_FollowOver;
	private float m_InreamentHeight = 2.0f;

	void Start()
	{
		m_FlyingSpeed = 80.0f;
		Renderer rr = ((GameObject)gameObject).GetComponentInChildren<Renderer>();
		if(null != rr)
		{
			rr.enabled = true;
			rr.castShadows = false;
			rr.receiveShadows = false;
		}
		m_Render = transform.gameObject.GetComponentsInChildren<Renderer>();
		m_TrailRender = transform.GetComponentInChildren<TrailRenderer>();
		if(null != m_TrailRender)
		{
			m_TrailRender.enabled = true;
		}
		PlaySound(51601, 1);
		InitDistanceToCamera();
	}

	void Update()
	{
		UpdateDistanceToCamera();
		UpdateVisible();

		// The path is built on the first frame after the throw, and only once; CreatePath runs
		// FindNearByWaypoint again itself.
		if(m_Throwing && !m_CreatePath)
		{
			m_CurrentWaypoint = FindNearByWaypoint();
			CreatePath();
			m_CreatePath = true;
		}
		if(m_CreatePath)
		{
			Flying();
		}
		m_CreatedTime += Time.deltaTime;
		if (m_CreatedTime > TORTOISE_LIFE_TIME)
		{
			RaceWorld.Instance.RemoveProp(this.gameObject.name);
			TSingleton<PropManager>.Instance.Release(ePropType.TORTOISE, this);
			SoundManager.Instance.RemoveAudio(m_Audio);
			GameObject.Destroy(this.gameObject);
		}
	}

	private void Flying()
	{
		if(null == m_LockTarget)
		{
			Car firstCar = TSingleton<CarManager>.Instance.FindFirstCar();
			if(null != firstCar)
			{
				if((transform.position - firstCar.transform.position).magnitude <= 25.0f)
				{
					m_LockTarget = firstCar;
				}
			}
		}

		// While locked, the position is copied from the target every frame, so the height offset
		// below is applied above the car rather than accumulating.
		if(null != m_LockTarget)
		{
			transform.position = m_LockTarget.transform.position;
			transform.forward = m_LockTarget.transform.forward;
			m_FollowFlyingTime += Time.deltaTime;
			if(null != m_TrailRender && m_TrailRender.enabled)
			{
				m_TrailRender.enabled = false;
			}
		}
		else
		{
			FollowWaypoint();
		}

		// Height steps are per frame, not per second: starting at 2.0 it passes 4.5 after 13
		// frames (4.6).
		if(m_InreamentHeight < 4.5f)
		{
			m_InreamentHeight += 0.2f;
		}
		// The follow time grows only while locked, so this climb to 7 and m_FollowOver both need a
		// locked target.
		if(m_FollowFlyingTime >= 2.0f && !m_FollowOver)
		{
			m_InreamentHeight += 0.2f;
			if(m_InreamentHeight >= 7.0f)
			{
				m_FollowOver = true;
			}
		}
		// The drop of 1.5 per frame applies only while the target is not bouncing and not flying,
		// so the shell waits above a car that is airborne.
		if(m_FollowOver && !m_LockTarget.CarBounceOver && !m_LockTarget.CarMushroomBounce && m_LockTarget.vehicle.RunningMode != RUNNING_MDOE.RM_FLYING)
		{
			m_InreamentHeight -= 1.5f;
		}
		transform.position = new Vector3(transform.position.x, transform.position.y + m_InreamentHeight, transform.position.z);

		if(m_FollowOver)
		{
			// Explodes once the descent brings it within 3 units of the target's position.
			if((transform.position - m_LockTarget.transform.position).magnitude < 3.0f)
			{
				Explode();
			}
		}
	}

	/// <summary>
	/// Unlike green and red, which wait for PrepareDeleteObject, this spawns the bomb effect at the
	/// target and destroys the object at once.
	/// </summary>
	private void Explode()
	{
		RaceWorld.Instance.RemoveProp(this.gameObject.name);
		m_HitTarget = true;
		Prop bombProp;
		TSingleton<PropManager>.Instance.UseProp(null, ePropType.BLUE_TORTOISE_BOMB_EFFECT, out bombProp);
		if(null != bombProp)
		{
			(bombProp as BombEffect).DropAtPosition(m_LockTarget.transform.position);
		}
		TSingleton<PropManager>.Instance.Release(ePropType.TORTOISE, this);
		SoundManager.Instance.RemoveAudio(m_Audio);
		GameObject.Destroy(this.gameObject);
	}

	protected override void OnTriggerEnter(Collider other)
	{
	}
};

public class TortoiseGreen : Tortoise
{
	private bool m_EffectPlayed = false;
	void Start()
	{	
		// The trail stays off until ThrowingToGround turns it on at landing.
		m_Type = ePropType.TORTOISE_GREEN;
		Renderer rr = ((GameObject)gameObject).GetComponentInChildren<Renderer>();
		if(null != rr)
		{
			rr.enabled = true;
			rr.castShadows = false;
			rr.receiveShadows = false;
		}
		m_Render = transform.gameObject.GetComponentsInChildren<Renderer>();
        m_TrailRender = transform.GetComponentInChildren<TrailRenderer>();
		if(null != m_TrailRender)
		{
			m_TrailRender.enabled = false;
		}

		InitDistanceToCamera();
	}
	void Update()
	{
		UpdateDistanceToCamera();
		UpdateVisible();
        // The explosion work runs once, guarded by m_EffectPlayed; later frames only wait in
        // PrepareDeleteObject.
        if ( m_HitTarget)
		{
			if(!m_EffectPlayed)
			{
				if ( m_Audio != null )
				{
					//sound bomb
					m_Audio.Stop();
					SoundManager.Instance.StopAudio(m_Audio);
				}
				PlaySound(51204, 1);
				SetVisible(false);
				TSingleton<PropManager>.Instance.Release(ePropType.TORTOISE, this);
				PlayExplodeEft(0.5f, eEffectType.GREEN_TORTOISE_EXPLODE);
				StopSurroundSound();
				m_EffectPlayed = true;
			}
			PrepareDeleteObject(0.6f);
			return;
		}
		
		if(m_Throwing)
		{
			if(ThrowingToGround())
			{
				return;
			}
		}
		// Life time counts only in the else branch, so a shell orbiting a car never expires by
		// age.
		if(m_SurroundCar != null)
		{
			RotateSurroundCar();
			if(m_TrailRender != null)
			{
				m_TrailRender.enabled = false;
			}
		}
		else
		{
			if(!m_Droped)
			{
				Flying();
			}
			CheckCollideWithOtherProps(1.0f);
			m_CreatedTime += Time.deltaTime;
            if (m_CreatedTime > TORTOISE_LIFE_TIME)
            {
				RaceWorld.Instance.RemoveProp(this.gameObject.name);
				TSingleton<PropManager>.Instance.Release(ePropType.TORTOISE, this);
				SoundManager.Instance.RemoveAudio(m_Audio);
                GameObject.Destroy(this.gameObject);
            }
		}
		//deal obstacle
		CheckCollidWithMonster(2.0f);
	}

	/// <summary>
	/// Returns true while still airborne so Update skips the rest of the frame. The frame is split
	/// into steps no longer than DELTA_TIME, so with a cap of 0.02 a 0.05 s frame runs 0.02, 0.02
	/// and 0.01. Each step applies horizontal drag of 2.5/s, vertical damping of 25 × |vy|, and
	/// gravity.
	/// </summary>
	private bool ThrowingToGround()
	{
		if(!CheckTouchGround())
		{
			Vector3 hitDir;
			if(CheckCollide(transform.position, m_ThrowDir, 2.0f, out hitDir))
			{
				// A wall hit mid-air replaces the velocity with the direction CheckCollide
				// returns.
				m_ThrowDir = hitDir;
			}
			float passTime = 0.0f;
			while(passTime < Time.deltaTime)
			{
				float interval = DELTA_TIME<(Time.deltaTime - passTime)?DELTA_TIME:(Time.deltaTime - passTime); 
				passTime += interval;
				m_ThrowDir.x -= m_ThrowDir.x*interval * 2.5f;
				m_ThrowDir.z -= m_ThrowDir.z*interval * 2.5f;
				m_ThrowDir.y -= Mathf.Abs(m_ThrowDir.y)*interval * 25.0f;
				m_ThrowDir.y += -9.8f*interval;
				gameObject.transform.position += m_ThrowDir * interval;
			}
            return true;
		}
		m_Throwing = false;
		transform.forward = m_InitForward;
		if(m_TrailRender != null)
		{
			m_TrailRender.enabled = true;
		}
		// Doubled once, on the landing frame, since m_Throwing is cleared above.
		gameObject.transform.localScale *=2f;
        if (!m_Droped)
        {
            Animation anim = transform.GetComponentInChildren<Animation>();
            if (null != anim)
            {
                anim.Play();
            }
        }
        if (transform.position.y < HeightMap.m_InvalideHeight)
        {
            m_HitTarget = true;
        }
        return false;
	}

	protected void Flying()
	{
		// Terrain below the invalid height counts as leaving the map, so the shell destroys itself
		// as a hit.
		if(HeightMapManager.Instance.Height(transform.position.x, transform.position.z) < HeightMap.m_InvalideHeight )
		{
			m_HitTarget = true;
			return;
		}
		//try move up
		if(BelowGround())
		{
			transform.position += new Vector3(0.0f, 0.5f, 0.0f);
		}
		
		// check if the prop hit the wall
		Vector3 hitDir;
		// On a wall, forward is replaced with CheckCollide's direction before moving, so the shell
		// turns rather than passes through.
		if(CheckCollide(transform.position, transform.forward, 2.0f, out hitDir))
		{
			transform.forward = hitDir;
		}
		//fly forward
		transform.position += transform.forward * Time.deltaTime * m_FlyingSpeed;
		transform.position = new Vector3(transform.position.x, HeightMapManager.Instance.Height(transform.position.x, transform.position.z) + 0.5f, transform.position.z);
	}

	/// <summary>
	/// Below ground means the vertical intersect test found no hit under the position.
	/// </summary>
	private bool BelowGround()
	{
		Vector3 v1, v2;
		bool res = CollisionLayer.Instance.VerticalIntersectHitPosition(transform.position, out v1, out v2);
		return !res;
	}

	protected override void OnTriggerEnter(Collider other)
	{
		// A car is found on the grandparent of the hit collider. The shell ignores the car it
		// orbits, and ignores any hit after it is already marked hit or while it is still
		// airborne.
		Transform groupRoots = other.transform.parent;// group
		if(null != groupRoots && null != groupRoots.parent)
		{
			Car carHit = groupRoots.parent.gameObject.GetComponent<Car>();
			Car surrCar = carHit;
			if(null != carHit && surrCar != m_SurroundCar && !m_HitTarget && !m_Throwing)
			{
				if(!m_Defended)
				{
                    surrCar.HitByTortoise();
				}
				// Marked hit and broadcast even when the car is defended; only the damage call is
				// skipped.
				m_HitTarget = true;
				/////////////////network send message
				SendMessageHandler.Instance.BroadPropDestroy(ePropType.TORTOISE_GREEN, this.name);
			}
		}
	}
};

public class TortoiseRed : Tortoise
{
	private bool m_EffectPlayed = false;
	protected GameObject m_TraceTarget = null;
	protected float m_UpdateTargetTime = 0.0f;
	private float m_SearchCarRadius = 15.0f;

	void Start()
	{
		m_FlyingSpeed = 40.0f;
		m_Type = ePropType.TORTOISE_RED;
		Renderer rr = ((GameObject)gameObject).GetComponentInChildren<Renderer>();
		if(null != rr)
		{
			rr.enabled = true;
			rr.castShadows = false;
			rr.receiveShadows = false;
		}	
		m_Render = transform.gameObject.GetComponentsInChildren<Renderer>();
		m_TrailRender = transform.GetComponentInChildren<TrailRenderer>();
		if(null != m_TrailRender)
		{
			m_TrailRender.enabled = false;
		}

		InitDistanceToCamera();
	}

	void Update()
	{
		UpdateDistanceToCamera();
		UpdateVisible();

		if ( m_HitTarget )
		{
			if(!m_EffectPlayed)
			{
				if ( m_Audio != null )
				{
					//sound bomb
					m_Audio.Stop();
					SoundManager.Instance.StopAudio(m_Audio);
				}
				PlaySound(51204, 1);
				
				SetVisible(false);
				TSingleton<PropManager>.Instance.Release(ePropType.TORTOISE, this);
				PlayExplodeEft(0.5f, eEffectType.RED_TORTOISE_EXPLODE);
				StopSurroundSound();
				m_EffectPlayed = true;
			}
			PrepareDeleteObject(0.6f);
			return;
		}
		
		if(m_Throwing)
		{
			if(ThrowingToGround())
			{
				return;
			}
		}
		if(m_SurroundCar != null)
		{
			RotateSurroundCar();
			if(m_TrailRender != null)
			{
				m_TrailRender.enabled = false;
			}
		}
		else
		{
			if(!m_Droped)
			{
				Flying();
			}		
			CheckCollideWithOtherProps(1.0f);
			m_CreatedTime += Time.deltaTime;

            if (m_CreatedTime > TORTOISE_LIFE_TIME)
            {
				RaceWorld.Instance.RemoveProp(this.gameObject.name);
				TSingleton<PropManager>.Instance.Release(ePropType.TORTOISE, this);
				SoundManager.Instance.RemoveAudio(m_Audio);
                GameObject.Destroy(this.gameObject);
            }
		}
		//deal obstacle
		CheckCollidWithMonster(2.0f);
	}

	private bool ThrowingToGround()
	{
		Vector3 hitDir;
		// Unlike green, a wall within 1.5 ahead during the arc makes this shell explode instead of
		// turning.
		m_HitTarget = CheckCollide(transform.position, transform.forward, 1.5f, out hitDir);
		if(!CheckTouchGround())
		{
			float passTime = 0.0f;
			while(passTime < Time.deltaTime)
			{
				float interval = DELTA_TIME<(Time.deltaTime - passTime)?DELTA_TIME:(Time.deltaTime - passTime); 
				passTime += interval;
				m_ThrowDir.x -= m_ThrowDir.x*interval * 2.5f;
				m_ThrowDir.z -= m_ThrowDir.z*interval * 2.5f;
				m_ThrowDir.y -= Mathf.Abs(m_ThrowDir.y)*interval * 25.0f;
				m_ThrowDir.y += -9.8f*interval;
				gameObject.transform.position += m_ThrowDir * interval;
			}
            return true;
		}
		m_Throwing = false;
		transform.forward = m_InitForward;
		// Only forward throws build a path; backward ones move straight along the ground in
		// Flying.
		if(m_Forward)
		{
			CreatePath();
		}
		if(m_TrailRender != null)
		{
			m_TrailRender.enabled = true;
		}
		gameObject.transform.localScale *=2f;
        if (!m_Droped)
        {
            Animation anim = transform.GetComponentInChildren<Animation>();
            if (null != anim)
            {
                anim.Play();
            }
        }
        if (transform.position.y < HeightMap.m_InvalideHeight)
        {
            m_HitTarget = true;
        }
        return false;
	}

	private void Flying()
	{
		if(HeightMapManager.Instance.Height(transform.position.x, transform.position.z) < HeightMap.m_InvalideHeight )
		{
			m_HitTarget = true;
			return;
		}
		if(m_Forward)
		{
			FlyingForward();
		}else{
			//fly forward
			transform.position += transform.forward * Time.deltaTime * m_FlyingSpeed;
			transform.position = new Vector3(transform.position.x, HeightMapManager.Instance.Height(transform.position.x, transform.position.z) + 0.5f, transform.position.z);
		}
	}

	/// <summary>
	/// Every 0.05 s it searches again for the nearest car within 15 units. With a target it steers
	/// straight at it at three times the flying speed (120 units per second). Without one, it
	/// returns to the path point for the current elapsed time, not to where the chase stopped.
	/// </summary>
	protected void FlyingForward()
	{
		m_UpdateTargetTime += Time.deltaTime;
		//////////////////////////监测到对象
		if(m_UpdateTargetTime >= 0.05f)
		{
			m_TraceTarget = TSingleton<CarManager>.Instance.FindNearestCar(m_OwnerCar, gameObject, m_SearchCarRadius);
			m_UpdateTargetTime = 0.0f;
		}

		if ( m_TraceTarget != null)
		{
			transform.forward = m_TraceTarget.transform.position - transform.position;
			transform.position += transform.forward*Time.deltaTime * m_FlyingSpeed * 3.0f;
		}
		else
		{
			FollowWaypoint();
		}
	}
	protected override void OnTriggerEnter(Collider other)
	{
		Transform groupRoots = other.transform.parent;// group
		if(null != groupRoots && null != groupRoots.parent)
		{
			Car carHit = groupRoots.parent.gameObject.GetComponent<Car>();
			Car surrCar = carHit;
			if(null != carHit && surrCar != m_SurroundCar && !m_HitTarget && !m_Throwing )
			{
				if(!m_Defended)
				{
                    surrCar.HitByTortoise();
				}
				m_HitTarget = true;
				/////////////////network send message
				SendMessageHandler.Instance.BroadPropDestroy(ePropType.TORTOISE_RED, this.name);
			}
		}
	}
};
