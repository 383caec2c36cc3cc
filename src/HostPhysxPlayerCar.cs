/*
 * A PhysxPlayerCar variant whose only change is the vehicle it builds: a HostPhysxSimulateKart on
 * the player collision layer. Its constructor registers the inherited processMsg under the
 * PhysxPlayerCar message type.
 */
using UnityEngine;

[MessageClass(typeof(HostPhysxPlayerCar))]
class HostPhysxPlayerCar : PhysxPlayerCar
{
	#region 
	public HostPhysxPlayerCar()
		:base()
	{
		this.MessageFun<Car>(typeof(PhysxPlayerCar) , processMsg);
	}

	//////////////////////////////////////////////////////
	protected override void CreateVehicle( Transform lfp, Transform rfp, Transform lbp, Transform rbp)
	{
		VehicleData kart_data = CarManager.Instance.GetVehicleData(m_eCarModeType);
        vehicle = new HostPhysxSimulateKart( kart_data , this.gameObject.transform
            , lfp , rfp , lbp , rbp ,EnmCollisionLayer.CL_PLAYER , this);
        vehicle.m_kUserData     =   this;
	}
	#endregion
}
