/*
 * A thrown item that flies under simple hand-written physics until it lands, then gives the first
 * car that touches it a speed boost. DropAtPos starts the throw and registers it with RaceWorld.
 * Update steps the flight with the fixed DELTA_TIME, and once m_HitTarget is set the next Update
 * removes and destroys it.
 */
using UnityEngine;
using RaceTrack;

public class Mushroom : Prop
{
	private bool m_Throwing = false;
	private Vector3 m_ThrowDir = UnityEngine.Vector3.one;
	
	public Mushroom() {}
	
	// Use this for initialization
	void Start() {
	    m_HitTarget = false;
	    Renderer renderer = gameObject.GetComponentInChildren<Renderer>();
        if (null != renderer)
        {
            renderer.enabled = true;
            renderer.castShadows = false;
            renderer.receiveShadows = false;
        }
        
        base.InitDistanceToCamera();
	}
	
	void Update()
	{
        base.UpdateDistanceToCamera();
        base.UpdateVisible();

		if ( m_HitTarget )
		{
        	PrepareDeleteObject();
        	return;
        }
        
		if ( m_Throwing )
		{
		    if (CheckTouchGround())
		    {
		        m_Throwing = false;
                //  double its size
                transform.localScale *= 2.0f;
                // Landing below HeightMap.m_InvalideHeight marks it as hit, so it is deleted on
                // the next Update.
                if ( transform.position.y < HeightMap.m_InvalideHeight )
                {
                    m_HitTarget = true;
                }
		    }
		    else
		    {
				Vector3 rebounceDir;
				if( CheckCollide( transform.position, m_ThrowDir, 2.0f, out rebounceDir ) )
				{
					m_ThrowDir = rebounceDir;
				}
    			// Horizontal speed loses 1% per step at DELTA_TIME 0.02. Then y drops by 25 × |y|
    			// per second whatever its sign, and gravity of 9.8 is added.
    			m_ThrowDir.x -= m_ThrowDir.x*DELTA_TIME*0.5f;
    			m_ThrowDir.z -= m_ThrowDir.z*DELTA_TIME*0.5f;
    			m_ThrowDir.y -= Mathf.Abs(m_ThrowDir.y)*DELTA_TIME*25.0f;
    			m_ThrowDir.y += -9.8f * DELTA_TIME;
    			gameObject.transform.position += m_ThrowDir*DELTA_TIME;
			}
		}
	}
	
	private bool CheckTouchGround()
	{
		float groundHeight = HeightMapManager.Instance.Height( transform.position.x, transform.position.z );
        // Anything within 0.2 above the ground counts as landed, and the mushroom is then snapped
        // onto the surface.
        if ( transform.position.y - groundHeight > 0.2f )
        {
            return false;
        }
        //  change the height
        transform.position = new UnityEngine.Vector3(transform.position.x, groundHeight, transform.position.z);
        return true;
	}

    protected void PrepareDeleteObject()
    {
        RaceTrack.RaceWorld.Instance.RemoveProp(name);
        SoundManager.Instance.RemoveAudio( m_Audio );
        Destroy(this.gameObject);
    }
	
	public void DropAtPos(UnityEngine.Vector3 pos, UnityEngine.Vector3 dir, float speed)
	{
		transform.position = pos;
		m_ThrowDir = dir;
		// Fixes the upward part before normalising. For example, dir (1,0,0) with speed 10 gives
		// (1,1.5,0) / 1.80 × 10 ≈ (5.5, 8.3, 0).
		m_ThrowDir.y = 1.5f;
		m_ThrowDir = m_ThrowDir.normalized*speed;
		m_Throwing = true;
		
		RaceTrack.RaceWorld.Instance.AddProp( gameObject.name, this );
	}
	
    public override bool IsPickable
    {
        get { return true; }
        set {}
    }
    public override bool IsDangerous
    {
        get { return false; }
        set {}
    }
    public override bool IsMoving
    {
        get { return false; }
        set {}
    }
    
 	protected override void OnTriggerEnter(Collider other) 
 	{
 		Car mCar = null;
 		if( null != other.transform.parent && null != other.transform.parent.parent )
 		{
 			mCar = other.transform.parent.parent.gameObject.GetComponent<Car>();
 			// Replaces the base pickup handling; m_HitTarget limits the boost to a single car.
 			if( null != mCar && !m_HitTarget )
 			{
 					mCar.AccelerateCar( 2.0f );
 					m_HitTarget = true;
 			}
 		}
 	}
}
