/*
 * Applies prop-related messages from other peers to the local race and, when this peer acts as
 * server, passes them on so every peer sees the same events. Init registers one callback per
 * message type with NetHandlerRegistry, but only when SendPropPackage is enabled; UnInit removes
 * the same eight method groups. Use and destroy messages are re-broadcast as received to everyone
 * but their sender, while car-state and thunder-cloud relays build new messages through
 * SendMessageHandler. The prop ID exchange pairs OnRequestID on the server with ReceiveID on the
 * client.
 */
using FrameWork;
using GameNetwork;
using RaceProtocol;
using System;
using CyvoRio;
using UnityEngine;

public class ReceiveMessageHandler
{
	private static ReceiveMessageHandler instance;

    private ReceiveMessageHandler()
    { 
    }

	public static ReceiveMessageHandler Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ReceiveMessageHandler();
			}

			return instance;
		}
	}

    private Handler<MsgPickProp> m_PickPropHandler;
    private Handler<MsgUseProp> m_UsePropHandler;
    private Handler<MsgCarState> m_CarStateHandler;
    private Handler<MsgFireSphere> m_FireSphereHandler;
    private Handler<MsgTransferThunderCloud> m_TransferThunderHandler;
    private Handler<MsgDestroyProp> m_DestroyPropHandler;

	/// <summary>
	/// When prop packages are disabled nothing is registered, so none of these handlers run.
	/// </summary>
	public void Init()
	{
        if (!SystemConfig.Instance.SendPropPackage)
            return;

        NetHandlerRegistry.Instance.RegistHandler<MsgPickProp>(OnRecvPickPropMsg);
        NetHandlerRegistry.Instance.RegistHandler<MsgUseProp>(OnRecvUsePropMsg);
        NetHandlerRegistry.Instance.RegistHandler<MsgCarState>(OnRecvCarState);
        NetHandlerRegistry.Instance.RegistHandler<MsgFireSphere>(OnRecvFireSphere);
        NetHandlerRegistry.Instance.RegistHandler<MsgTransferThunderCloud>(OnRecvTransferThunder);
        NetHandlerRegistry.Instance.RegistHandler<MsgDestroyProp>(OnRecvDestroyProp);
        NetHandlerRegistry.Instance.RegistHandler<MsgRequsetID>(OnRequestID);
        NetHandlerRegistry.Instance.RegistHandler<MsgSendID>(ReceiveID);
	}

    /// <summary>
    /// Unregisters unconditionally, whether or not Init registered anything.
    /// </summary>
    public void UnInit()
    {
        Debug.Log("UnInit----> ReceiveMesssageHandler");
        NetHandlerRegistry.Instance.UnregistHandler<MsgPickProp>(OnRecvPickPropMsg);
        NetHandlerRegistry.Instance.UnregistHandler<MsgUseProp>(OnRecvUsePropMsg);
        NetHandlerRegistry.Instance.UnregistHandler<MsgCarState>(OnRecvCarState);
        NetHandlerRegistry.Instance.UnregistHandler<MsgFireSphere>(OnRecvFireSphere);
        NetHandlerRegistry.Instance.UnregistHandler<MsgTransferThunderCloud>(OnRecvTransferThunder);
        NetHandlerRegistry.Instance.UnregistHandler<MsgDestroyProp>(OnRecvDestroyProp);
        NetHandlerRegistry.Instance.UnregistHandler<MsgRequsetID>(OnRequestID);
        NetHandlerRegistry.Instance.UnregistHandler<MsgSendID>(ReceiveID);
    }

    private void OnRecvPickPropMsg(string peerId, MsgPickProp msg)
    {
        Debug.Log("OnRecvPickPropMsg [" + msg.PropType + "]");

        PlayerData playerData = new PlayerData();
        Car heroCar = CarManager.Instance.GetHeroCar();
        if (heroCar != null && msg != null && RaceSceneData.GetPlayerData((ulong)heroCar.ID, ref playerData))
        {
            // The roll is shown only when the hero holds neither a selected nor an alternate prop;
            // otherwise the pick is dropped.
            if (playerData.selProp == ePropType.NONE && playerData.altProp == ePropType.NONE)
            {
                ePropType type = (ePropType)msg.PropType;
                SceneUIManager.Instance.RollPropUI(type);
            }
        }
    }

    private void OnRecvUsePropMsg(string peerId, MsgUseProp msg)
    {
        Debug.Log("OnRecvUsePropMsg [" + msg.PropType + "]");

        if (msg != null)
        {
            Car useCar = CarManager.Instance.GetCar(msg.CarID);
            if (null != useCar)
            {
                PlayerData playerData = new PlayerData();
                // The sender's selected prop is overwritten with the received type and written
                // back before UseProp runs for that car.
                if (RaceSceneData.GetPlayerData((ulong)msg.CarID, ref playerData))
                {
                    playerData.selProp = (ePropType)msg.PropType;
                    RaceSceneData.SetPlayerData((ulong)msg.CarID, playerData);
                }

                // Only 1 means forward; any other value reads as false.
                bool forward = msg.Forward == 1 ? true : false;

                // The received prop ID is handed over through PropIDManager right before UseProp
                // is called.
                PropIDManager.Instance.m_OtherCarUsePropID = msg.PropID;

                SkillManager.Instance.UseProp(useCar, forward);
            }

            IFrameWork framework = FrameWork.CFrameWork.GetFrameWork();
            if (framework != null)
            {
                IRaceLogicModule raceLogicModule = framework.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                // The relay runs even when the car wasn't found locally, and goes to every peer
                // except the one the message came from.
                if (raceLogicModule != null && raceLogicModule.IsYouServer())
                {
                    NetworkManager.Instance.BroadCastMessageExcept(msg, peerId, true);
                }
            }
         
        }
    }

    private void OnRecvCarState(string peerId, MsgCarState msg)
    {
        Debug.Log("OnRecvCarState [" + msg.CarState + "]");

        if (msg != null)
        {
            Car car = CarManager.Instance.GetCar(msg.CarID);
            if ( null != car )
            {
                // The wire value is cast straight to EventType, and values without a case are
                // ignored. Each case plays the hit on the local car, then re-broadcasts the same
                // state if AppMain reports this peer as server.
                EventType type = (EventType)msg.CarState;

                switch (type)
                {
                    case EventType.ToRotate:
						car.carActor.HitByBanana();
						if (AppMain.Instance.IsServer)
							SendMessageHandler.Instance.BroadCastCarState(car, EventType.ToRotate);
                        break;
                    case EventType.ToUpBound:
						car.carActor.HitByTortoise();
						if (AppMain.Instance.IsServer)
							SendMessageHandler.Instance.BroadCastCarState(car, EventType.ToUpBound);
                        break;
                    case EventType.ToRightBound:
						car.carActor.HitByMissile(true);
						if (AppMain.Instance.IsServer)
							SendMessageHandler.Instance.BroadCastCarState(car, EventType.ToRightBound);
                        break;
                    case EventType.ToLeftBound:
						car.carActor.HitByMissile(false);
						if (AppMain.Instance.IsServer)
							SendMessageHandler.Instance.BroadCastCarState(car, EventType.ToLeftBound);
                        break;
					case EventType.ToBigBound:
                        // The hit direction is stored on the car before HitByRobb runs.
                        car.m_ForwardHitByRobb.y = msg.YDir;
                        car.m_ForwardHitByRobb.x = msg.XDir;
						car.carActor.HitByRobb();
						if (AppMain.Instance.IsServer)
						{
                            // A zero direction is what BroadCastCarState always sends, so it is
                            // relayed that way; any other direction goes through
                            // BroadCastCarHitByRobb so other peers keep it.
                            if (msg.YDir == 0.0f && msg.XDir == 0.0f)
                            {
                                SendMessageHandler.Instance.BroadCastCarState(car, EventType.ToBigBound);
                            }
                            else
                            {
                                Vector2 temp = new Vector2(msg.XDir, msg.YDir);
                                SendMessageHandler.Instance.BroadCastCarHitByRobb(car, temp);
                            }
                        }
                        break;
					case EventType.ToScaleSmaller:
						car.carActor.HitByLightning();
						if (AppMain.Instance.IsServer)
							SendMessageHandler.Instance.BroadCastCarState(car, EventType.ToScaleSmaller);
                        break;
					case EventType.ToScaleFlat:
						car.carActor.PressByBigCar();
						if (AppMain.Instance.IsServer)
							SendMessageHandler.Instance.BroadCastCarState(car, EventType.ToScaleFlat);
                        break;
					case EventType.ToBackFlip:
						car.carActor.BackFlip();
						if (AppMain.Instance.IsServer)
							SendMessageHandler.Instance.BroadCastCarState(car, EventType.ToBackFlip);
					break;
					default:
                        break;
                }
            }
        }
    }

    private void OnRecvFireSphere(string peerID, MsgFireSphere msg)
    {
        if (msg != null)
        {
            Vector3 fromPos = new Vector3(msg.FromX, msg.FromY, msg.FromZ);
            Vector3 destPos = new Vector3(msg.DestX, msg.DestY, msg.DestZ);
            // No relay here; BroadCastFireSphere only sends from the server.
            SkillManager.Instance.FireSphere(fromPos, destPos, msg.Speed, msg.Time);
        }
    }

    private void OnRecvTransferThunder(string peerID, MsgTransferThunderCloud msg)
    {
        if (msg != null)
        {
            Car fromCar = CarManager.Instance.GetCar(msg.FromCar);
            Car destCar = CarManager.Instance.GetCar(msg.DestCar);

            // Both cars must be known locally and distinct, otherwise nothing happens and nothing
            // is relayed.
            if (null != fromCar && null != destCar && fromCar != destCar)
            {
                fromCar.ThunderTransfer(destCar);

                IFrameWork framework = FrameWork.CFrameWork.GetFrameWork();
                if (framework != null)
                {
                    IRaceLogicModule raceLogicModule = framework.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
                    // The server builds a new message from the two car IDs rather than forwarding
                    // the received one.
                    if (raceLogicModule != null && raceLogicModule.IsOnlineMode() && raceLogicModule.IsYouServer())
                    {
                        SendMessageHandler.Instance.BroadCastThunderCloundTransfer(fromCar, destCar);
                    }
                }
            }
        }
    }

    private void OnRecvDestroyProp(string peerID, MsgDestroyProp msg)
    {
        if (msg != null)
        {
            // The guid picks out the prop instance; the server then relays the message to all
            // peers except the sender.
            PropManager.Instance.DestroyProp((ePropType)msg.PropType, msg.Guid);
            if (AppMain.Instance.IsServer)
            {
                NetworkManager.Instance.BroadCastMessageExcept(msg, peerID, true);
            }
        }
    }

    private void OnRequestID(string peerID, MsgRequsetID msg)
    {
        // Only the server answers, and only to the requesting peer, with the ID PropIDManager
        // gives for the local hero car; the request's content isn't read.
        if (AppMain.Instance.IsServer)
        {
            Debug.Log("------------Server receive client request prop ID-------" + peerID);
            SendMessageHandler.Instance.SendPropID(
                PropIDManager.Instance.GetID(CarManager.Instance.GetHeroCar()), peerID);
        }
    }

    private void ReceiveID(string peerID, MsgSendID msg)
    {
        // Only clients store the received ID; a server receiving this ignores it.
        if(AppMain.Instance.IsClient)
        {
            Debug.Log("--------Client receive prop id from server---------");
            if (msg != null)
            {
                PropIDManager.Instance.SetID(msg.ID);
            }
        }
    }

}
