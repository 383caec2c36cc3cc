/*
 * Base for track items: a prop box that hides for REFRESH_TIME seconds after a car drives through
 * it and gives the car a random prop. It also holds shared helpers for subclasses. Visibility is
 * culled by distance to the camera, checked on every 17th update and applied through SetVisible
 * only when it changes. Subclasses reuse the collision helpers against monsters, other props and
 * guardbars or trees, and all of them set the shared m_HitTarget flag.
 */
using UnityEngine;
using Misc;
using RaceTrack;

public class Prop : MonoBehaviour,  RaceTrack.IAgent, RaceTrack.IProp
{
	private const float REFRESH_TIME = 5.0f;
	
	/// <summary>
	/// Squared distance, so props farther than 100 units from the camera are hidden.
	/// </summary>
	protected const float DISTANCE_TO_HIDE_2 = 10000.0f;

    private bool m_IsPicked = false;
    private float m_SleepTime = 0.0f;
    
	public bool m_Flying = true;
    /// <summary>
    /// Fixed step used by subclass physics instead of the frame time.
    /// </summary>
    protected float DELTA_TIME = 0.02f;
    protected float m_CreatedTime = 0.0f;
	private int vehicleLockCount;
	
	protected bool m_bIsDistanceShow = true;
	protected bool m_bShow = true;
	
	protected bool m_HitTarget = false;
	protected bool m_Defended = false;
	
	/// <summary>
	/// A random start in 0..14 staggers the distance checks so that props spread them over
	/// different frames.
	/// </summary>
	protected int m_bitUpdateFlag = UnityEngine.Random.Range(0, 15);
	
	protected Renderer[] m_Render = null; // 模型树只赋值1次，因为RefreshNodeAni可以关闭模型树渲染

	protected AudioSource m_Audio;
	
	protected Vector3 m_InitRight;
	protected float m_DeltaRight = 0.0f;
	
	private Transform m_Got = null;
	private Transform m_Pub25 = null;

	protected Camera m_refMainCamera;
	
	public Prop() {}

    /// <summary>
    /// Static, so all props share the one-second limit on pickup sounds.
    /// </summary>
    private static float m_LastPlaySound = 0;

    #region Properties
	public bool IsPicked
    {
        get
        {
            return m_IsPicked;
        }
    }
    public int ID {get; set;}
	public Vector3 Position
    {
        get { return gameObject.transform.position; }
	}
	public Vector2 Pos
    {
        get { return Misc.Vector3Ex.To2D(gameObject.transform.position); }
	}
	
	public int VehicleLockCount {
		get {return vehicleLockCount;}
	}
	
	public void IncVehicleLockCount(){++vehicleLockCount;}
	public void DecVehicleLockCount(){
		if (vehicleLockCount==0)
			Debug.LogError("vehicleLockCount: the count is 0.");
		--vehicleLockCount;
	}

    #endregion

    private void Start()
    {
        // Makes the collider a trigger, so cars pass through it and OnTriggerEnter fires.
        gameObject.GetComponentInChildren<Collider>().isTrigger = true;
        gameObject.GetComponentInChildren<Renderer>().castShadows = false;
        gameObject.GetComponentInChildren<Renderer>().receiveShadows = false;
        m_IsPicked = false;
        m_SleepTime = 0.0f;
        ID = 0;
        
        m_Render = transform.GetComponentsInChildren<Renderer>();
        m_Got = transform.FindChild("got_01");
        if( null != m_Got )
        {
            m_Got.gameObject.SetActiveRecursively( false );
        }
        
        InitDistanceToCamera();
    }

    protected void UpdateVisible() 
    {
        // Renderers are switched only when the distance result changes, not every frame.
        bool bCurrShow = m_bIsDistanceShow;
	    if (bCurrShow && !m_bShow) {
	        SetVisible(true); //资源释放会导致严重的空指针，所以用关掉模型显示
	        m_bShow = true;
	    } else if (!bCurrShow && m_bShow) {
	        SetVisible(false);
	        
		    m_bShow = false;
	    }
    }
    
    protected void InitDistanceToCamera()
    {
		// 模型树只赋值1次，因为RefreshNodeAni可以关闭模型树渲染
		if (m_Render == null)
		    m_Render = transform.GetComponentsInChildren<Renderer>();
		    
    	// Finds the object named MainCamera; without it, UpdateDistanceToCamera never hides the
    	// prop.
    	GameObject mMainCamera = GameObject.Find("MainCamera");
    	if(mMainCamera)
    	{
    		m_refMainCamera = mMainCamera.GetComponent<Camera>();
    	}
    }
    protected void UpdateDistanceToCamera()
    {
        if (null != m_refMainCamera)
		{
			// After a check the counter restarts at 0, so a check happens once every 17 calls.
			if (m_bitUpdateFlag >= 16)
			{
				Vector3 Diff = transform.position;
				Diff -= m_refMainCamera.transform.position;
				if (Diff.sqrMagnitude > DISTANCE_TO_HIDE_2)
				{
					m_bIsDistanceShow = false;
				}else{
					m_bIsDistanceShow = true;
				}
				m_bitUpdateFlag = 0;
			}else
				m_bitUpdateFlag++;
		}
    }
    
    private void Update() {
        UpdateDistanceToCamera();
        
        if ( !m_IsPicked )
        {
        }        
        else
        {
            // After REFRESH_TIME (5 s) the box reappears and can be picked again.
            m_SleepTime += Time.deltaTime;
            if ( m_SleepTime >= REFRESH_TIME )
            {
                Show();
                m_IsPicked = false;
                m_SleepTime = 0.0f;
            }
        }	

		UpdateVisible();
    }
    protected bool PlaySound( int id, int priority)
    {
    	// Far from the camera no sound is started, yet true is still returned.
    	if(!m_bIsDistanceShow)
    	{
    		return true;
    	}
        if(null == m_Audio)
        {
            m_Audio = SoundManager.Instance.AddAudio( gameObject, id );
        }
		
		if ( null != m_Audio )
		{
            SoundManager.Instance.PlayAudio( gameObject, m_Audio, priority );
		}
		return true;
    }
    protected virtual void OnTriggerEnter(Collider other) 
 	{
 		if( other.gameObject.layer == 8 ) {// 刺猬过滤掉道具触发
			return;
		}
		if( other.gameObject.transform.GetComponent<Tortoise>()) {// 乌龟过滤掉道具触发
			return;
		}
 		// A picked box ignores all triggers until Update restores it.
 		if( !m_IsPicked  )
 		{
 			if( m_bIsDistanceShow )
 			{
		        if( null != m_Got )
		        {
		            m_Got.gameObject.SetActiveRecursively( true );
		        }
		        
				
	            EmitController[] controller = gameObject.transform.GetComponentsInChildren<EmitController>();
	            if ( null != controller ) 
	            {
	                for ( int i = 0; i< controller.Length; i++ )controller[ i ].doReset();
	            }
	        }
	        // Uses the root, so any child collider of a car still finds the Car component.
	        GameObject gA1 = other.gameObject.transform.root.gameObject;//具有大小车则判断根节点
 			Car mCar = gA1.GetComponent<Car>();
 			if( null != mCar )
 			{
 				// Enforces one second between pickup sounds, skipped for the hero and when
 				// iPhoneSettings.generation is at or above iPad2Gen.
 				if(Time.time - m_LastPlaySound >= 1.0f || mCar.isHero || iPhoneSettings.generation >= iPhoneGeneration.iPad2Gen)	
 				{
 					PlaySound( 50001, 1 );
 					m_LastPlaySound = Time.time;
				}
 				Hide();
 				m_IsPicked = true;
 				PickPropManager.Instance.PickProp( mCar );
 			}
 			else if( null != other.gameObject.transform.GetComponent<Missile>() )
 			{ 
 				// A missile empties the box too, but no prop is handed out.
 				PlaySound( 50001, 1 );
 				Hide();
 				m_IsPicked = true;
 			}
 		}
 	}
	
    #region Vehicle Collision
	
	/// <summary>
	/// Knocks out only the first monster found within radius, then sets m_HitTarget and returns
	/// true.
	/// </summary>
	protected bool CheckCollidWithMonster( float radius )
    {
	    float squareRadius = radius * radius;
	    foreach (RaceTrack.IMonster monster in RaceTrack.RaceWorld.Instance.Monsters)
	    {
		    Vector3 d = transform.position - monster.Position;
		    if (d.sqrMagnitude < squareRadius)
		    {
			    monster.ForceKnockedOut = true;
			    Debug.Log(name + " knocks out " + monster.Name);
			    m_HitTarget = true;
			    return true;
		    }
	    }
	    return false;
    }
	
	// car may still forward, if has prop in front of it, the car will spin out
	protected bool CheckCollideWithOtherProps( float radius )
    {
        // Both this prop and the first other unhit prop within radius are marked as hit.
        for ( int i = 0; i < PropManager.Instance.Porps.Count; ++i )
        {
            Prop prop = PropManager.Instance.Porps[ i ] as Prop;
            if ( null == prop || this == prop ) continue;

            if ( !prop.m_HitTarget ) 
            {
                if ( ( prop.transform.position - transform.position ).magnitude <= radius )
                {
                    m_HitTarget = true;
                    prop.SetHitTarget( true );
                    return true;
                }
            }
        }
        return false;
    }
    
    protected bool CheckCollide( Vector3 pos, Vector3 dir, float radius,  out Vector3 rebounceDir )
    {
    	bool bCollide = false;
    	rebounceDir = Vector3.one;
    	
    	Vector3 hitr = Vector3.zero;
    	Vector3 rdir = Vector3.zero;
    	// Guardbars are tested first and trees only when no guardbar is hit. Without a hit,
    	// rebounceDir stays Vector3.one.
    	if( CollisionLayer.Instance.RayCastHitToGuardbar( pos, dir, radius, out hitr, out rdir ) )
    	{
    		rebounceDir = rdir;
    		bCollide = true;
    	}
    	else if( CollisionLayer.Instance.RayCastHitToTree( pos, dir, radius, out hitr, out rdir ) )
    	{
    		rebounceDir = rdir;
    		bCollide = true;
    	}
    	return bCollide;
    }

    #endregion
	
	public void IncrementUuid() {}
	
    public void SetVisible(bool isActive) {
        if (m_Render != null) {
           for (int i=0; i<m_Render.Length; i++)
            {
                  m_Render[i].enabled = isActive;
            }


        }
    }

	private void Show()
	{
        // The child is looked up on first use and then cached.
        if ( null == m_Pub25 ) m_Pub25 = this.transform.FindChild( "puc_25" );

        if( null != m_Pub25 )
        {
            m_Pub25.gameObject.SetActiveRecursively( true );
        }
	}
	private void Hide()
	{
        if ( null == m_Pub25 ) m_Pub25 = this.transform.FindChild( "puc_25" );
        if( null != m_Pub25 )
        {
            m_Pub25.gameObject.SetActiveRecursively( false );
        }
	}
	
	public void SetHitTarget( bool bHit )
	{
		m_HitTarget = bHit;
	}
	public void SetProtected( bool protect )
	{
		m_Defended = protect;
	}
	
	
    public virtual bool IsPickable
    {
        get { return false; }
        set {}
    }
    public virtual bool IsDangerous
    {
        get { return false; }
        set {}
    }
    public virtual bool IsMoving
    {
        get { return false; }
        set {}
    }
}
