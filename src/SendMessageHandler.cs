/*
 * Builds protocol messages for prop events and sends them to other peers; ReceiveMessageHandler
 * holds the matching receivers. The seven prop-event senders return at once when SendPropPackage
 * is off, and all but BroadcastPickProp also require the race logic module to report online mode
 * before broadcasting. BroadcastPickProp instead sends to the single peer that owns the car.
 * RequestID and SendPropID carry the prop ID handshake between client and server regardless of
 * that setting.
 */
using System;
using UnityEngine;
using FrameWork;
using GameNetwork;
using RaceProtocol;

public class SendMessageHandler  
{
	private static SendMessageHandler instance;

    private SendMessageHandler() 
    { 
    }

	public static SendMessageHandler Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SendMessageHandler();
			}

			return instance;
		}
	}

    /// <summary>
    /// Sends only to the peer recorded for this car in GameDataManager's player data, with no
    /// online-mode check.
    /// </summary>
    public void BroadcastPickProp(Car car, ePropType type)
    {
        if (!SystemConfig.Instance.SendPropPackage)
            return;

        MsgPickProp.Builder pick = new MsgPickProp.Builder();
        pick.PropType = (int)type;

        PlayerData playerData = new PlayerData();
        // If the car has no player data, nothing is sent.
        if (!GameDataManager.Instance.GetPlayerData((ulong)car.ID, ref playerData))
        {
            return;
        }

       NetworkManager.Instance.SendMessageToPeer(playerData.peerID, pick.Build());
   }

	public void BroadcastUseProp(ePropType type, bool forward, int carID,int propID)
    {
        if (!SystemConfig.Instance.SendPropPackage)
            return;

        IFrameWork framework = FrameWork.CFrameWork.GetFrameWork();
        if (framework != null)
        {
            IRaceLogicModule raceLogicModule = framework.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            if (raceLogicModule != null && raceLogicModule.IsOnlineMode())
            {
                MsgUseProp.Builder use = new MsgUseProp.Builder();
                use.PropType = (int)type;
                use.CarID = carID;
                // Forward goes out as 1 or 0, matching the receiver's test for 1.
                if (forward)
                    use.Forward = 1;
                else
                    use.Forward = 0;
                // The prop ID travels with the use so the receiver can hand it to PropIDManager.
                use.PropID = propID;

                MsgUseProp temp = use.Build();
                
                NetworkManager.Instance.BroadCastMessage(temp,true);
            }
        }
    }

    public void BroadCastCarState(Car car, EventType type)
    {
        if (!SystemConfig.Instance.SendPropPackage)
            return;

        IFrameWork framework = FrameWork.CFrameWork.GetFrameWork();
        if (framework != null)
        {
            IRaceLogicModule raceLogicModule = framework.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            if (raceLogicModule != null && raceLogicModule.IsOnlineMode())
            {
                MsgCarState.Builder state = new MsgCarState.Builder();
                state.CarState = (int)type;
                state.CarID = car.ID;
                // Direction is always zero here; for ToBigBound the receiver treats zero as no
                // direction and relays it through this same method.
                state.YDir = 0.0f;
                state.XDir = 0.0f;

                MsgCarState temp = state.Build();
            
                NetworkManager.Instance.BroadCastMessage(temp,true);
            }
        }
    }

    /// <summary>
    /// Always sends ToBigBound with the given direction; a direction of (0, 0) arrives looking the
    /// same as a plain BroadCastCarState.
    /// </summary>
    public void BroadCastCarHitByRobb(Car car, Vector2 direction)
    {
        if (!SystemConfig.Instance.SendPropPackage)
            return;

        IFrameWork framework = FrameWork.CFrameWork.GetFrameWork();
        if (framework != null)
        {
            IRaceLogicModule raceLogicModule = framework.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            if (raceLogicModule != null && raceLogicModule.IsOnlineMode())
            {
                MsgCarState.Builder state = new MsgCarState.Builder();
                state.CarState = (int)EventType.ToBigBound;
                state.CarID = car.ID;
                state.XDir = direction.x;
                state.YDir = direction.y;
                MsgCarState temp = state.Build();
                NetworkManager.Instance.BroadCastMessage(temp, true);
            }
        }
    }

    public void BroadCastFireSphere(Vector3 fromPos, Vector3 destPos, float speed, float time )
    {
        if (!SystemConfig.Instance.SendPropPackage)
            return;

        IFrameWork framework = FrameWork.CFrameWork.GetFrameWork();
        if (framework != null)
        {
            IRaceLogicModule raceLogicModule = framework.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            // Unlike the other senders, this one also requires this peer to be the server, and
            // receivers replay the sphere without relaying it.
            if (raceLogicModule != null && raceLogicModule.IsOnlineMode() && raceLogicModule.IsYouServer())
            {
                MsgFireSphere.Builder sphere = new MsgFireSphere.Builder();
                sphere.Time = time;
                sphere.Speed = speed;

                sphere.FromX = fromPos.x;
                sphere.FromY = fromPos.y;
                sphere.FromZ = fromPos.z;

                sphere.DestX = destPos.x;
                sphere.DestY = destPos.y;
                sphere.DestZ = destPos.z;

                MsgFireSphere temp = sphere.Build();
                NetworkManager.Instance.BroadCastMessage(temp, true);
            }
        }
    }

    public void BroadCastThunderCloundTransfer(Car fromCar, Car destCar )
    {
        if (!SystemConfig.Instance.SendPropPackage)
            return;

        IFrameWork framework = FrameWork.CFrameWork.GetFrameWork();
        if (framework != null)
        {
            IRaceLogicModule raceLogicModule = framework.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            if (raceLogicModule != null && raceLogicModule.IsOnlineMode())
            {
                // Only car IDs are sent; the receiver looks the cars up and ignores the message if
                // either is missing or both are the same car.
                MsgTransferThunderCloud.Builder transfer = new MsgTransferThunderCloud.Builder();
                transfer.FromCar = fromCar.ID;
                transfer.DestCar = destCar.ID;

                MsgTransferThunderCloud temp = transfer.Build();
                NetworkManager.Instance.BroadCastMessage(temp, true);
            }
        }
    }

    public void BroadPropDestroy(ePropType type, string guid)
    {
        if (!SystemConfig.Instance.SendPropPackage)
            return;

        IFrameWork framework = FrameWork.CFrameWork.GetFrameWork();
        if (framework != null)
        {
            IRaceLogicModule raceLogicModule = framework.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            if (raceLogicModule != null && raceLogicModule.IsOnlineMode())
            {
                MsgDestroyProp.Builder destroy = new MsgDestroyProp.Builder();
                destroy.PropType = (int)type;
                // The guid lets receivers destroy the exact prop instance, not just any prop of
                // this type.
                destroy.Guid = guid;

                MsgDestroyProp temp = destroy.Build();
                NetworkManager.Instance.BroadCastMessage(temp, true);
            }
        }
    }

    public void RequestID()
    {
        // Only a client sends the request, and it is broadcast rather than addressed; the server's
        // handler replies without reading the Request value.
        if(AppMain.Instance.IsClient)
        {
            Debug.Log("---------Client request prop ID from server-----------");
            MsgRequsetID.Builder request = new MsgRequsetID.Builder();
            request.Request = 1;
            MsgRequsetID temp = request.Build();
            NetworkManager.Instance.BroadCastMessage(temp, true);
        }
    }

    public void SendPropID(int id, string peerID)
    {
        // Only a server sends the ID, and only to the peer that asked.
        if(AppMain.Instance.IsServer)
        {
            Debug.Log("---------Server send prop ID to client-----------" + peerID);
            MsgSendID.Builder sendID = new MsgSendID.Builder();
            sendID.ID = id;
            MsgSendID temp = sendID.Build();
            NetworkManager.Instance.SendMessageToPeer(peerID, temp);
        }
    }
}
