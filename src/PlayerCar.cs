/*
 * Drives a remote player car on a SimulateKart. SetPosition always takes the target height and
 * snaps horizontally only when the target is more than 1 unit away. UpdatePhysics moves the car by
 * its current velocity each step unless the prop-throw or reward-flying bit is set, then runs the
 * base physics step.
 */
using UnityEngine;

[MessageClass(typeof(PlayerCar))]
class PlayerCar : Car
{
	private Vector3 m_DestPosition;

	#region 
	public PlayerCar():base()
	{
		this.MessageFun<Car>(typeof(PlayerCar) , processMsg);
	}

	//////////////////////////////////////////////////////
	protected override void CreateVehicle( Transform lfp, Transform rfp, Transform lbp, Transform rbp)
    {
       VehicleData kart_data = CarManager.Instance.GetVehicleData(m_eCarModeType);
        vehicle = new SimulateKart( kart_data , this.gameObject.transform
            , lfp , rfp , lbp , rbp ,EnmCollisionLayer.CL_PLAYER , this);
        vehicle.m_kUserData     =   this;       
	}

	public override bool Init( int id  , GameObject carEffectRoot)
	{			
		base.Init(id , carEffectRoot);
		
		isHero = false;
		m_CarType = CarType.PLAYERCAR; 			
		EnableKinematic();
		return true;
	}

	void Update()
	{
        UpdateCarActor(); 
	}
	#endregion 

    #region 处理消息
    [MessageFun(typeof(PlayerCar))]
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
        m_DestPosition = pos;
        
        Vector3 curpos = GetPosition();
        curpos.y = pos.y;
        
        float xdelta = m_DestPosition.x - curpos.x;
        float zdelta = m_DestPosition.z - curpos.z;
        // Compares squared distance with 1. A gap of (0.6, 0.6) gives 0.72 and is kept, while
        // (0.8, 0.8) gives 1.28 and snaps.
        if ((xdelta * xdelta + zdelta * zdelta) > 1.0f)
        {
            curpos.x = pos.x;
            curpos.z = pos.z;
        }
   
        if (vehicle != null)
            vehicle.SetPosition(curpos);
	}
            
    public override void UpdatePhysics()
    {
        // Logs the destination on every physics step.
        NiLog.Log("Player:Car , DestPosition =" + m_DestPosition);
        
        if ((carState & (uint)RunCarState.CS_PROPTHROW) == 0
            && (carState & (uint)RunCarState.CS_REWARDFLYING) == 0)
        {
            Vector3 curpos = GetPosition();
            Vector3 velocity = GetVecGlobal();

            // Moves the car forward by velocity times frame time between position updates.
            curpos += velocity * Time.deltaTime;
            if (vehicle != null)              
                vehicle.SetPosition(curpos);
           
        }
        else
        {
            ATrace.Say("Player Car" + ID + "stop simulate now!");
        }

        if (vehicle != null)
        {
            base.UpdatePhysics();
        }
    }
    #endregion
}
