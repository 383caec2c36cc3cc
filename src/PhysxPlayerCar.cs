/*
 * Drives a remote player car from position updates. Init makes it kinematic. SetPosition records
 * the target, matches its height and stores the horizontal gap in vDelta. Each UpdatePhysics moves
 * the car by its velocity and, during the first 0.05 seconds after an update, blends in 80% of
 * that gap. Both steps are skipped while any of seven prop-throw, flying or cinematic state bits
 * is set. SetCarState only changes the state while one of those bits is set.
 */
using UnityEngine;

[MessageClass(typeof(PhysxPlayerCar))]
class PhysxPlayerCar : Car
{
	private Vector3 m_DestPosition;

	#region 
	public PhysxPlayerCar():base()
	{
		this.MessageFun<Car>(typeof(PhysxPlayerCar) , processMsg);
	}

	//////////////////////////////////////////////////////
	protected override void CreateVehicle( Transform lfp, Transform rfp, Transform lbp, Transform rbp)
	{
       VehicleData kart_data = CarManager.Instance.GetVehicleData(m_eCarModeType);
        vehicle = new PhysxSimulateKart( kart_data , this.gameObject.transform
            , lfp , rfp , lbp , rbp , EnmCollisionLayer.CL_PLAYER , this);
        vehicle.m_kUserData     =   this;
	}

	public override bool Init( int id  , GameObject carEffectRoot)
	{			
		base.Init(id , carEffectRoot);
		carRenderHelper.Init( transform.gameObject );

		// The hero flag and car type are set after base.Init runs.
		isHero = false;
		m_CarType = CarType.PLAYERCAR; 		
		EnableKinematic();
		return true;
	}

	/// <summary>
	/// A per-frame Unity callback that keeps the actor animation updated.
	/// </summary>
	void Update()
	{
        UpdateCarActor(); 
	}
	#endregion 

    #region 处理消息
    [MessageFun(typeof(PhysxPlayerCar))]
    public void processMsg(int msg, ref ABMessageData data)
    {
        switch (msg)
        {
            default:
                break;
        }
    }
    #endregion

    #region 车辆通用运动骨架  

    public override void SetPosition(Vector3 pos)
    {        
        m_DestPosition  = pos;

        Vector3 curpos = GetPosition();
        // While any blocking bit is set, the gap is cleared and the car keeps its own height
        // instead of taking the target's.
        if ((carState & (uint)RunCarState.CS_PROPTHROW) == 0 && (carState & (uint)RunCarState.CS_REWARDFLYING ) == 0
            && (carState & (uint)RunCarState.CS_RANKCINEMATIC) == 0
            && (carState & (uint)RunCarState.CS_NITROSCINEMATIC) == 0
            && (carState & (uint)RunCarState.CS_QUICKSTARTSCINEMATIC) == 0
            && (carState & (uint)RunCarState.CS_STARTSCINEMATIC) == 0
            && (carState & (uint)RunCarState.CS_ARRIVEDPOINTSCINEMATIC) == 0
            )
        {
            // Only the horizontal gap is blended; height is taken from the target at once.
            curpos.y = pos.y;
            vDelta = m_DestPosition - curpos;
            vDelta.y = 0.0f;
            // Resetting the accumulator starts a new 0.05-second blend window for this update.
            fAccumulator = 0.0f;
            fAlpha = 0.0f;
        }
        else
        {
            vDelta = Vector3.zero;
            fAlpha = 0.0f;
        }

        if (vehicle != null)
            vehicle.SetPosition(curpos);

    }

    /// <summary>
    /// Horizontal gap still to blend, the share of it applied this frame, and the time elapsed
    /// since the last SetPosition.
    /// </summary>
    Vector3 vDelta = Vector3.zero;
    float fAlpha = 0.0f;
    float fAccumulator = 0.0f;
    public override void UpdatePhysics()
    {
        if ((carState & (uint)RunCarState.CS_PROPTHROW) == 0 && (carState & (uint)RunCarState.CS_REWARDFLYING) == 0
            && (carState & (uint)RunCarState.CS_RANKCINEMATIC) == 0
            && (carState & (uint)RunCarState.CS_NITROSCINEMATIC) == 0
            && (carState & (uint)RunCarState.CS_QUICKSTARTSCINEMATIC) == 0
            && (carState & (uint)RunCarState.CS_STARTSCINEMATIC) == 0
            && (carState & (uint)RunCarState.CS_ARRIVEDPOINTSCINEMATIC) == 0
            )
        {
            Vector3 curpos = GetPosition();
            Vector3 velocity = GetVecGlobal();
            Vector3 a = GetAccelate();
            a.y = 0;

            curpos += velocity * Time.deltaTime;
            // The fractions over one window add up to 1, so 80% of vDelta is applied in total.
            // With frames of 0.02 seconds the fractions are 0.4, 0.4, then 0.2 after clipping to
            // the window end, and on the next frame the gap is cleared.
            if (fAccumulator < 0.05f)
            {
                float deltatime = Time.deltaTime;
                if ((fAccumulator + Time.deltaTime) > 0.05f)
                {
                    deltatime = 0.05f - fAccumulator; 
                }   
                
                fAlpha = deltatime / 0.05f;
                Vector3 vPosIterpolatedFowarding = fAlpha * vDelta * 0.8f;                
                
                curpos += vPosIterpolatedFowarding;
            }
            else
            {         
                fAlpha = 0.0f;
                vDelta = Vector3.zero;
            }

            fAccumulator += Time.deltaTime;               
            if (vehicle != null)
                vehicle.SetPosition(curpos);
        }

        if (vehicle != null)
        {
            base.UpdatePhysics();
        }        
    }

    public override void SetCarState(uint state)
    {
        if (carState != state)
        {
            // The state changes only while the current state has one of the seven bits set; any
            // other request is ignored.
            if ((carState & (uint)RunCarState.CS_PROPTHROW) != 0 || (carState & (uint)RunCarState.CS_REWARDFLYING) != 0
                || (carState & (uint)RunCarState.CS_RANKCINEMATIC) != 0
                || (carState & (uint)RunCarState.CS_NITROSCINEMATIC) != 0
                || (carState & (uint)RunCarState.CS_QUICKSTARTSCINEMATIC) != 0
                || (carState & (uint)RunCarState.CS_STARTSCINEMATIC) != 0
                || (carState & (uint)RunCarState.CS_ARRIVEDPOINTSCINEMATIC) != 0
                )
            {
                carState = state;
            }
            else
            {

            }
           
        }
    }
    #endregion
}
