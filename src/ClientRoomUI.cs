/*
 * Runs the client side of a network race lobby. On Start it registers message handlers, asks peers
 * for the player list, announces that it joined, and shows the local player's character and car in
 * fixed display poses. Incoming messages update the shared player data in GameDataManager, the
 * chosen track and mode, and the preview objects. Update runs a one-shot link check and leaves for
 * scene 1005 if no MsgCheckLink reply arrives in time. A start-game message clears canGoBack and
 * loads the track, after which GoBack does nothing. OnDestroy unregisters every handler that Start
 * registered.
 */
using UnityEngine;
using CyvoRio;

using GameNetwork;
using System.Collections;
using System.Collections.Generic;

using RaceProtocol;

using FrameWork;

public class ClientRoomUI : MonoBehaviour
{
    private const string characterName = "ShowCharacter";
    private const string carName = "ShowCar";

    /// <summary>
    /// Static, and null until something assigns it; OnPeerDisconnected compares each disconnecting
    /// peer id against it with string value equality.
    /// </summary>
    public static string serverPeerId = null;

    private Handler<MsgOnPeerDisconnect> peerDisconnectedHandler;

    /// <summary>
    /// Starts at 1100 but is overwritten at the end of Start from NetworkGameUI, then by
    /// OnTrackAndModeSelected and OnReceiveStartGame; StartGame loads it as a level id.
    /// </summary>
    private int selectedTrack = 1100;
    private RacingType gameMode = RacingType.OnlinePropMode;
	
	/// <summary>
	/// Set by the switch in ChangeCarModel and stopped when the game starts or GoBack runs; it
	/// keeps its previous value (0 at first) for roles the switch does not list.
	/// </summary>
	private int roleSound;
    
    //上次收包的时间点
    private bool m_SendCheck;
    /// <summary>
    /// Time.time when the single link check was sent; Update measures the 1.5 s reply window from
    /// here.
    /// </summary>
    private float m_SendCheckTime;
    /// <summary>
    /// Set only by AckLink and never cleared, so one reply satisfies the check for the life of this
    /// component.
    /// </summary>
    private bool m_ReceivedCheck;
    /// <summary>
    /// Accumulates frame time from the first Update and is never reset, so the 2.5 s threshold is
    /// crossed only once.
    /// </summary>
    private float m_DeltaTime;
    //显示车和角色的投影位置
    private Dictionary<int, Vector3> rolePos = new Dictionary<int, Vector3>();
    /// <summary>
    /// These six tables are filled by InitCarDisp and read by ChangeCarModel; role tables use 3xxx
    /// keys and car tables use 2xxx keys.
    /// </summary>
    private Dictionary<int, Quaternion> roleRotation = new Dictionary<int, Quaternion>();
    private Dictionary<int, Vector3> roleScale = new Dictionary<int, Vector3>();
    private Dictionary<int, Vector3> carPos = new Dictionary<int, Vector3>();
    private Dictionary<int, Quaternion> carRotation = new Dictionary<int, Quaternion>();
    private Dictionary<int, Vector3> carScale = new Dictionary<int, Vector3>();
    /// <summary>
    /// Cleared once a start-game message arrives so that later timeouts, disconnects or host-leave
    /// messages no longer unload the scene while the track loads.
    /// </summary>
    private bool canGoBack = true;
	
    /// <summary>
    /// 启动时，向host发送加入信令
    /// </summary>
    void Start()
    {
        SceneUIManager.Instance.m_CurStrings = null;
		
		NetworkManager.Instance.SetSendHeartbeat(true);
		
        // Start sets this flag to true, StartGame sets it to false and GoBack sets it to true
        // again.
        NetworkManager.Instance.notDealPeerDisconnected = true;
        // Only starts sound 60002 if it is not already playing, so entering the room from a scene
        // where it plays does not restart it.
        if (!SoundManager.Instance.IsPlaying(60002))
        {
            SoundManager.Instance.PlaySoundEx(60002);
        }

        Debug.LogWarning("is server:" + AppMain.Instance.IsServer);

        Debug.Log("Client On Start");
        canGoBack = true;

        if (null != SceneUIManager.Instance.m_Loading)
        {
            SceneUIManager.Instance.m_Loading.SetActiveRecursively(false);
            UtilBinding.ShowLoadingIndicator(false);
        }

        // The handlers are registered before the requests below are broadcast, so replies to them
        // can be dispatched here; OnDestroy must unregister this exact set.
        NetHandlerRegistry.Instance.RegistHandler<MsgStartGame>(OnReceiveStartGame);
        NetHandlerRegistry.Instance.RegistHandler<MsgNotifyPlayerList>(OnNotifyPlayerList);
        NetHandlerRegistry.Instance.RegistHandler<MsgHostLeave>(OnHostLeave);
        NetHandlerRegistry.Instance.RegistHandler<MsgPlayerLeave>(OnOtherClientLeave);
        NetHandlerRegistry.Instance.RegistHandler<MsgTrackAndModeSelected>(OnTrackAndModeSelected);
        NetHandlerRegistry.Instance.RegistHandler<MsgOnPeerDisconnect>(OnPeerDisconnected);
        NetHandlerRegistry.Instance.RegistHandler<MsgIntoBackground>(OnOtherIntoBackground);
        NetHandlerRegistry.Instance.RegistHandler<MsgCheckLink>(AckLink);

        // 变更查询玩家列表属性【采用广播发送来确保传输】
        LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(new MsgRequestPlayerList(), true);
        // Must run before ChangeCarModel, which indexes these tables; an id with no entry makes
        // the lookup throw KeyNotFoundException.
        InitCarDisp();
        ChangeCarModel();

        MsgClientJoined.Builder msgJoin = MsgClientJoined.CreateBuilder();
        MsgClientJoined clientJoined = msgJoin.Build();
        LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(clientJoined, true);

        selectedTrack = NetworkGameUI.selectedTrack;
        gameMode = NetworkGameUI.gameMode;
    }

    protected void OnDestroy()
    {
        Debug.Log("Client On Destroy");
        NetHandlerRegistry.Instance.UnregistHandler<MsgStartGame>(OnReceiveStartGame);
        NetHandlerRegistry.Instance.UnregistHandler<MsgNotifyPlayerList>(OnNotifyPlayerList);
        NetHandlerRegistry.Instance.UnregistHandler<MsgHostLeave>(OnHostLeave);
        NetHandlerRegistry.Instance.UnregistHandler<MsgPlayerLeave>(OnOtherClientLeave);
        NetHandlerRegistry.Instance.UnregistHandler<MsgTrackAndModeSelected>(OnTrackAndModeSelected);
        NetHandlerRegistry.Instance.UnregistHandler<MsgIntoBackground>(OnOtherIntoBackground);
        NetHandlerRegistry.Instance.UnregistHandler<MsgOnPeerDisconnect>(OnPeerDisconnected);
        NetHandlerRegistry.Instance.UnregistHandler<MsgCheckLink>(AckLink);
    }

    /// <summary>
    /// 收到开始游戏信令，开始游戏
    /// </summary>
    /// <param name="peerId"></param>
    /// <param name="message"></param>
    private void OnReceiveStartGame(string peerId, MsgStartGame message)
    {
		FlurryBinding.ReportPlayOnlineGame();
        // Cleared before loading so that GoBack, reached through Update or disconnect handlers, no
        // longer pulls the client back to scene 1005.
        canGoBack = false;
		SoundManager.Instance.StopSound(roleSound);

        // The message's mode and track replace whatever OnTrackAndModeSelected stored earlier.
        gameMode = (RacingType)(message.GameMode);
        selectedTrack = (int)message.TrackId;

        StartGame();
    }

    private void StartGame()
    {
        // Heartbeats that Start enabled are turned off before the scene switch.
        NetworkManager.Instance.SetSendHeartbeat(false);

        Debug.Log("ClientRoomUi : StartGame");
        IFrameWork framework = CFrameWork.GetFrameWork();

        if (null != framework)
        {
            // The race type is only set when both the framework and the race module exist;
            // otherwise the level still loads without it.
            IRaceLogicModule raceModule = 
                framework.GetModule(enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            if (null != raceModule)
            {
                raceModule.SetCurrentRaceType(gameMode);
            }
        }
        if (null != SceneUIManager.Instance.m_Loading)
        {
            SceneUIManager.Instance.m_Loading.SetActiveRecursively(true);
            SceneUIManager.Instance.m_Loading.GetComponent<LoadingController>().ShowLoadingIndicator();
        }
        NetworkManager.Instance.notDealPeerDisconnected = false;
        SoundManager.Instance.StopSound(60002);

        SceneManager.Instance.LoadLevel(selectedTrack);
    }

    private void Update()
    {
        //发送连通包
        m_DeltaTime += Time.deltaTime;
        // Sends one MsgCheckLink with Received = 1 on the first client frame after 2.5 s has
        // accumulated, then records the send time.
        if (AppMain.Instance.IsClient && !m_SendCheck && m_DeltaTime > 2.5f)
        {
            MsgCheckLink.Builder link = new MsgCheckLink.Builder();
            link.Received = 1;

            MsgCheckLink message = link.Build();
            NetworkManager.Instance.BroadCastMessage(message, true);
            m_SendCheck = true;
            m_SendCheckTime = Time.time;
        }
        // For example, a check sent at Time.time 2.52 with no AckLink by 4.02 sends the client
        // back through GoBack.
        if (AppMain.Instance.IsClient && m_SendCheck && (Time.time - m_SendCheckTime) > 1.5f && !m_ReceivedCheck)
        {
            GoBack();
        }
    }

    /// <summary>
    /// 处理room service 广播过来的玩家列表，客户端的玩家列表
    /// </summary>
    /// <param name="peerId"></param>
    /// <param name="message"></param>
    private void OnNotifyPlayerList(string peerId, MsgNotifyPlayerList players)
    {
        Debug.Log("OnReceiveNotifyPlayerList");

        //更新游戏数据中玩家的信息
        ArrayList oldList = GameDataManager.Instance.GetPlayerDataList();
        ArrayList newList = new ArrayList();
        for (int i = 0; i < players.PlayerListCount; ++i)
        {
            MsgPlayer player = players.GetPlayerList(i);

            bool find = false;
            foreach (PlayerData playerData in oldList)
            {
                // Existing entries are matched by peer id only; their other fields are not
                // refreshed from the message.
                if (playerData.peerID == player.PeerId)
                {
                    newList.Add(playerData);
                    find = true;
                    break;
                }
            }
            if (find == false)
            {
                PlayerData playerData = new PlayerData();
                playerData.PlayerId = (uint)(player.PlayerId);
                playerData.role = (RoleType)(player.RoleType);
                playerData.name = player.Name;
                playerData.carType = (CarModeType)(player.CarType);
                playerData.StartPositionId = player.StartPosition;
                playerData.peerID = player.PeerId;

                newList.Add(playerData);
            }
        }
        GameDataManager.Instance.SetPlayerDataList(newList);

        //更新玩家列表
        UpdatePlayerListView();
    }

    /// <summary>
    /// 收到Host中断信令，有用户断线
    /// </summary>
    /// <param name="peerId"></param>
    /// <param name="message"></param>
    private void OnPeerDisconnected(string peerId, MsgOnPeerDisconnect message)
    {
        Debug.Log("CLIENT On PEER disconnected serverPeerId:" + serverPeerId);
        Debug.Log("Ondisconnected peerid:" + peerId);

        // Only the server's disconnect leads back to the lobby; any other peer's disconnect just
        // refreshes the view.
        if (peerId == serverPeerId)
        {
            Debug.Log("SERVER DISCONNECTED");
            GoBack();
        }
        else
        {
            UpdatePlayerListView();
        }
    }

    private void OnOtherClientLeave(string peerId, MsgPlayerLeave msg)
    {
        Debug.Log("Other Client Leave");
        // Removes the player named in the message body, not the sender's peerId.
        GameDataManager.Instance.RemovePlayer(msg.PeerId);
        UpdatePlayerListView();
    }

    private void OnHostLeave(string peerId, MsgHostLeave msg)
    {
        Debug.Log("Receive Host leave Message");

        // The alert callback and flag are set before GoBack, so they stay set even when canGoBack
        // is false and no scene change happens.
        AppMain.Instance.onCallBack = AppMain.Instance.ShowHostLeaveAlert;
        AppMain.Instance.showAlert = true;

        GoBack();
    }

    /// <summary>
    /// 收到赛道变更通知
    /// </summary>
    /// <param name="peerId"></param>
    /// <param name="msg"></param>
    private void OnTrackAndModeSelected(string peerId, MsgTrackAndModeSelected msg)
    {
        selectedTrack = (int)(msg.TrackId);
        gameMode = (RacingType)(msg.GameMode);

        ChangeTrackAndModePreview();
    }

    /// <summary>
    /// 变更赛道预览
    /// </summary>
    private void ChangeTrackAndModePreview()
    {
        // Shows only the TrackPreview child whose name equals the track id as a decimal string,
        // for example child "1100" for track 1100; if no name matches, every child is hidden.
        Transform trackTrans = GameObject.Find("TrackPreview").transform;
        for (int i = 0; i < trackTrans.GetChildCount(); ++i)
        {
            if (trackTrans.GetChild(i).name == selectedTrack.ToString())
            {
                trackTrans.GetChild(i).gameObject.active = true;
            }
            else
            {
                trackTrans.GetChild(i).gameObject.active = false;
            }
        }

        // Only OnlinePropMode shows propMode; every other RacingType shows timingMode.
        if (gameMode == RacingType.OnlinePropMode)
        {
            GameObject.Find("Mode").transform.FindChild("propMode").gameObject.active = true;
            GameObject.Find("Mode").transform.FindChild("timingMode").gameObject.active = false;
        }
        else
        {
            GameObject.Find("Mode").transform.FindChild("propMode").gameObject.active = false;
            GameObject.Find("Mode").transform.FindChild("timingMode").gameObject.active = true;
        }
    }

    /// <summary>
    /// 换装显示
    /// </summary>
    public void ChangeCarModel()
    {
        // 【备注】--获取CarID
        int curCarId = LocalUserInfo.Instance.UserInfo.CarId;
        // 获取角色ID
        int curRoleId = (int)LocalUserInfo.Instance.UserInfo.UserId;
        // 创建角色
        SelectedRole role = TSingleton<SelectedRoleFactory>.Instance.CreateSelectedRole((RoleType)(curRoleId),
			rolePos[curRoleId], roleRotation[curRoleId], roleScale[curRoleId], characterName);
        // Assigning a parent keeps the world position, so localPosition is set again to place the
        // model at the table value relative to PlayerAndCar.
        role.transform.parent = GameObject.Find("PlayerAndCar").transform;
        role.transform.localPosition = rolePos[curRoleId];

        // Only role 3004 gets the extra fire effects attached.
        if (curRoleId == 3004)
            PlayKulaFire(ref role);

        // 角色播放动画
        PlayCharacterAnimation(role);
        switch ((RoleType)curRoleId)
        {
            case RoleType.EMomo:
                roleSound = 30101;
                break;
            case RoleType.ERk:
                roleSound = 30201;
                break;
            case RoleType.EBear:
                roleSound = 30301;
                break;
            case RoleType.EMmt:
                roleSound = 30405;
                break;
            case RoleType.EMolele:
                roleSound = 30501;
                break;
            case RoleType.EKuLa:
                roleSound = 30601;
                break;
        }
		SoundManager.Instance.PlaySound(roleSound);

        // 创建赛车
        GameObject car = TSingleton<CarManagerSelected>.Instance.
			CreateCar(0, carName, carPos[curCarId], carRotation[curCarId], carScale[curCarId], (CarModeType)curCarId);
        // 【备注】--根据当前车的ID设置位置
        if (curCarId != 2002)
        {
            car.transform.parent = GameObject.Find("PlayerAndCar").transform;
            car.transform.localPosition = carPos[curCarId];
        }
        else
        {
            GameObject carobj = GameObject.Find("CarObject");
            car.transform.parent = carobj.transform;
            carobj.transform.localPosition = carPos[curCarId];
            carobj.transform.localScale = carScale[curCarId];
            carobj.transform.localRotation = carRotation[curCarId];
        }
    }

    /// <summary>
    /// Uses Dictionary.Add, which throws on a duplicate key, so it can run only once per instance.
    /// Rotations are written as differences: for 3001, 360f-359f gives Euler(351, 172, 1). Every
    /// scale is a uniform 200.
    /// </summary>
    private void InitCarDisp()
    {
        rolePos.Add(3001, new Vector3(-330f, -324f, 741f));
        rolePos.Add(3002, new Vector3(-127f, -255f, 680f));
        rolePos.Add(3101, new Vector3(-336f, -294f, 1138f));
        rolePos.Add(3003, new Vector3(-315f, -284f, 1031f));
        rolePos.Add(3201, new Vector3(-355f, -167f, 1096f));
        rolePos.Add(3004, new Vector3(-293f, -277f, 601f));

        roleRotation.Add(3001, Quaternion.Euler(351f, 172f, 360f-359f));
        roleRotation.Add(3002, Quaternion.Euler(360f-360f, 180f-1f, 360f-360f));
        roleRotation.Add(3101, Quaternion.Euler(360f-360f, 180f-6f, 360f-360f));
        roleRotation.Add(3003, Quaternion.Euler(360f-360f, 180f-16f, 360f-360f));
        roleRotation.Add(3201, Quaternion.Euler(360f-3f, 180f-5f, 360f-358f));
        roleRotation.Add(3004, Quaternion.Euler(360f-5f, 180f-24f, 360f-357f));

        roleScale.Add(3001, new Vector3(200, 200, 200));
        roleScale.Add(3002, new Vector3(200, 200, 200));
        roleScale.Add(3101, new Vector3(200, 200, 200));
        roleScale.Add(3003, new Vector3(200, 200, 200));
        roleScale.Add(3201, new Vector3(200, 200, 200));
        roleScale.Add(3004, new Vector3(200, 200, 200));

        carScale.Add(2001, new Vector3(200, 200, 200));
        carScale.Add(2002, new Vector3(200, 200, 200));
        carScale.Add(2101, new Vector3(200, 200, 200));
        carScale.Add(2003, new Vector3(200, 200, 200));
        carScale.Add(2201, new Vector3(200, 200, 200));
        carScale.Add(2004, new Vector3(200, 200, 200));

        carPos.Add(2001, new Vector3(-181f, -381f, 908f));
        carPos.Add(2002, new Vector3(-272f, -267f, 807f));
        carPos.Add(2101, new Vector3(-114f, -363f, 852f));
        carPos.Add(2003, new Vector3(-209f, -331f, 943f));
        carPos.Add(2201, new Vector3(-367f, -475f, 1066f));
        carPos.Add(2004, new Vector3(-198f, -312f, 830f));

        carRotation.Add(2001, Quaternion.Euler(354.0806f, 157.6994f, 0.8957303f));
        carRotation.Add(2002, Quaternion.Euler(4f, 183f, 351f));
        carRotation.Add(2101, Quaternion.Euler(270, 195f - 25f, 0));
        carRotation.Add(2003, Quaternion.Euler(270, 195f, 0f));
        carRotation.Add(2201, Quaternion.Euler(275, 360f - 4f, 360f - 170f));
        carRotation.Add(2004, Quaternion.Euler(360f - 87f, 66f, 108f));
    }

    private void PlayKulaFire(ref SelectedRole player)
    {
        //火纹理1：
        GameObject kulaFire = EffectManager.Instance.CreateEffect(eEffectType.KULA_FIRE, true, false);
        // The first fire effect is attached to the role's "effect02" child and given a 3 s
        // lifetime.
        Effect kulaEffect = kulaFire.GetComponent<Effect>();
        kulaEffect.AttachTo(Utility.FindChildTranform(player.transform, "effect02"), new Vector3(-0.1036772f, -0.04123587f, 0.0795649f), new Vector3(0, 0, 0));
        kulaEffect.SetLifeTime(3.0f);
        kulaEffect.doReset();

        //火纹理2，持续播放的
        GameObject kulaFire2 = EffectManager.Instance.CreateEffect(eEffectType.KULA_FIRE_2, false, false);
        Effect kulaEffect2 = kulaFire2.GetComponent<Effect>();
        kulaEffect2.transform.localScale = new Vector3(200f, 200f, 200f);
        kulaEffect2.AttachTo(Utility.FindChildTranform(player.transform, "effect01"), new Vector3(0.02189802f, 0.2715608f, -0.02124882f), new Vector3(0, 0, 0));
        kulaEffect2.doReset();
    }

    public void PlayCharacterAnimation(SelectedRole player)
    {
        player.m_RoleModel.AddComponent<PlayAnimationList>();
        // GetComponent returns the first PlayAnimationList on the model, which can be an older one
        // if the model already had it.
        PlayAnimationList scriptAnimationList = player.m_RoleModel.GetComponent<PlayAnimationList>();
        scriptAnimationList.ObjectToPlay = player.m_RoleModel;
        // If the role's animation has both "stan" and "sele" clips, that pair is played; otherwise
        // the pair "sele01" and "sele02" is used.
        if (player.animation.GetClip("stan") && player.animation.GetClip("sele"))
            scriptAnimationList.PlayAnimation("sele", "stan");
        else
            scriptAnimationList.PlayAnimation("sele01", "sele02");
    }

    /// <summary>
    /// 更新玩家列表
    /// </summary>
    private void UpdatePlayerListView()
    {
        Debug.Log("UpdateClientPlayerListView!!!");
    }

    private void OnOtherIntoBackground(string peerId, MsgIntoBackground message)
    {
        // Unlike GoBack, this path ignores canGoBack, stops the client through LocalNetFactory,
        // and leaves roleSound playing.
        LocalNetFactory.Instance.LocalNet.StopClient();
        SceneManager.Instance.LoadLevel(1005);
    }

    private void AckLink(string peerId, MsgCheckLink message)
    {
        Debug.Log("----------Clent receive ack link pakage---------");
        // Any MsgCheckLink counts as a reply; its contents and sender are not checked.
        m_ReceivedCheck = true;
    }

    private void GoBack()
    {
        // Once the game has started this does nothing, so the track load is not interrupted by a
        // late disconnect.
        if (canGoBack)
        {
            NetworkManager.Instance.notDealPeerDisconnected = true;
			SoundManager.Instance.StopSound(roleSound);

            UtilBinding.ShowWaitingView(true);
            Debug.Log("Client Back to Lobby");

            NetworkManager.Instance.StopClient();
            SceneManager.Instance.LoadLevel(1005);
        }
    }
}
