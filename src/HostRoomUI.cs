/*
 * Runs the host's side of a networked race lobby: it reserves start slots, admits or refuses
 * joining players, keeps the player list in sync with every client, and lets the host pick a track
 * and race mode before starting. Start sets the initial track and mode, registers six network
 * handlers and reserves slot 0 for the host; OnDestroy unregisters the same six. Every change to
 * the track or mode is broadcast to all sessions, and every change to the players is broadcast as
 * a full list. StartGameAsServer resolves a random track choice, tells the clients to start and
 * then loads the track locally.
 */
using UnityEngine;
using System.Collections;
using GameNetwork;
using System;
using RaceProtocol;
using CyvoRio;

public class HostRoomUI : MonoBehaviour 
{
	
	//最大玩家数量
    private const int MAX_PALYER_NUMBER = 4;

    //当前游戏服务器版本
    public const int CURRENT_GAMESERVER_VERSION = 4;

	/// <summary>
	/// Found by name in Start; Update reads it every frame, so a scene without a "StartGame" object
	/// fails there.
	/// </summary>
	private GameObject startBtn;
    /// <summary>
    /// Track that is broadcast and later loaded. It only moves to a track for which ReleaseTrack
    /// returns 0, or to 1100, which StartGameAsServer replaces with RandomTrack's result.
    /// </summary>
    private int selectedTrack = 1100;
    private RacingType gameMode = RacingType.OnlinePropMode;
    /// <summary>
    /// Gates every selection handler and GoBack. It turns false once StartGameAsServer runs, so the
    /// lobby settings are frozen after the start message is sent.
    /// </summary>
    private bool canGoBack = true;
    
   
    public Texture2D[] m_PicTimes;

    public GameObject[] m_Items;

    /// <summary>
    /// One flag per start position, where true means taken. Index 0 is the host's, set in Start.
    /// GetOneSlot rebuilds the flags from the player list before each use.
    /// </summary>
    private bool[] slots = new bool[MAX_PALYER_NUMBER];

    //选中的地图
    private int m_TempSelectedTrack = 1100;
    private int m_CurrentLevel = 0;
    /// <summary>
    /// 难度检测
    /// </summary>
    private int CheckDiffculty()
    {
        if (TrackLockManager.Instance.Medal(this.selectedTrack, 1) > 0)
        {
            this.m_CurrentLevel = 2;
        }
        else if (TrackLockManager.Instance.Medal(this.selectedTrack, 0) > 0)
        {
            this.m_CurrentLevel = 1;
        }
        else
        {
            this.m_CurrentLevel = 0;
        }
        return this.m_CurrentLevel;
    }
    /// <summary>
    /// 最佳记录显示
    /// </summary> 
    public GameObject[] m_TimePlanes = null;

    public Texture2D[] m_TimePic;
    /// <summary>
    /// Draws the stored best time of each track onto its plane. Plane i belongs to track 1101 + i,
    /// and the record is looked up for the current gameMode, so this runs again whenever the mode
    /// changes.
    /// </summary>
    private void SetTrackRecordTime()
    {
        if (m_TimePlanes != null)
        {
            for (int i = 0; i < this.m_TimePlanes.Length; i++)
            {
                if (null == m_TimePlanes[i])
                {
                    continue;
                }

                MeshRenderer renderer = this.m_TimePlanes[i].GetComponent<MeshRenderer>() as MeshRenderer;
                renderer.enabled = true;

                int id = 1100 + i + 1;
                int id2 = this.CheckDiffculty();

                // The record is kept in hundredths of a second. Zero or below means no record, and
                // the plane's renderer is then hidden.
                float num = LocalUserConfig.Instance.Record(id, id2, this.gameMode);
                

                if (num > 0f)
                {
                    // Worked example: 12345 gives min 2, sec 123, so sec10 0 and sec1 3, plus
                    // time10 4 and time1 5. The plane shows 2:03.45. Only the last digit of the
                    // minutes is drawn.
                    int t = (int)num;
                    int min = t / 6000;
                    int min1 = min % 10;
                    int sec = t / 100;
                    int sec10 = (sec % 60) / 10;
                    int sec1 = (sec % 60) % 10;
                    int time1 = t % 10;
                    int time10 = (t / 10) % 10;

                    // Each digit's texture from m_PicTimes is copied into the plane texture at a
                    // fixed x offset. This needs m_PicTimes to hold ten digit images indexed 0 to
                    // 9, and m_TimePic[i] to be readable and writable.
                    m_TimePic[i].SetPixels(5, 4, m_PicTimes[min1].width, m_PicTimes[min1].height, m_PicTimes[min1].GetPixels(0, 0, m_PicTimes[min1].width, m_PicTimes[min1].height));
                    m_TimePic[i].SetPixels(43, 4, m_PicTimes[sec10].width, m_PicTimes[sec10].height, m_PicTimes[sec10].GetPixels(0, 0, m_PicTimes[sec10].width, m_PicTimes[sec10].height));
                    m_TimePic[i].SetPixels(67, 4, m_PicTimes[sec1].width, m_PicTimes[sec1].height, m_PicTimes[sec1].GetPixels(0, 0, m_PicTimes[sec1].width, m_PicTimes[sec1].height));
                    m_TimePic[i].SetPixels(115, 4, m_PicTimes[time10].width, m_PicTimes[time10].height, m_PicTimes[time10].GetPixels(0, 0, m_PicTimes[time10].width, m_PicTimes[time10].height));
                    m_TimePic[i].SetPixels(139, 4, m_PicTimes[time1].width, m_PicTimes[time1].height, m_PicTimes[time1].GetPixels(0, 0, m_PicTimes[time1].width, m_PicTimes[time1].height));
                    m_TimePic[i].Apply();
                    m_TimePlanes[i].GetComponent<MeshRenderer>().material.SetTexture("_MainTex", m_TimePic[i]);
                }
                else
                {
                    renderer.enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// The order matters here. The track and mode are picked and broadcast first, handlers are
    /// registered next, and then the slots are reset so only the host's slot 0 is taken. Last come
    /// the preview, the scroll list and the radio button.
    /// </summary>
    protected void Start()
    {
        

        //设置可以立刻发送心跳
        NetworkManager.Instance.SetSendHeartbeat(true);
        // While this is true the lobby handles disconnects itself through OnPeerDisconnected.
        // StartGame sets it back to false, and GoBack sets it to true again before shutting the
        // server down.
        NetworkManager.Instance.notDealPeerDisconnected = true;

        this.DestoryShelter();

        // The lobby music is only started when it is not already playing, so it doesn't restart
        // when this scene is reached from a scene that already plays it.
        if (false == SoundManager.Instance.IsPlaying(60002))
        {
	        SoundManager.Instance.PlaySoundEx(60002);
        }

        Debug.LogWarning("is server:" + AppMain.Instance.IsServer);
        canGoBack = true;

		startBtn = GameObject.Find("StartGame");
        
        Debug.Log("Host On Start");

        SetTrackRecordTime();

        // SelectRandom broadcasts track 1100 and SelectPropMode broadcasts the prop mode, so both
        // selections are sent out before any join handler is live.
        SelectRandom();
        SelectPropMode();

        LocalNetFactory.Instance.LocalNet.SetServerAvailable(true);
        
        // 注册消息处理
        NetHandlerRegistry.Instance.RegistHandler<MsgPlayerJoinReq>(this.OnPlayerJoinReq);
        NetHandlerRegistry.Instance.RegistHandler<MsgRequestPlayerList>(this.OnRequestPlayerList);
        NetHandlerRegistry.Instance.RegistHandler<MsgPlayerLeave>(this.RemovePlayer);
        NetHandlerRegistry.Instance.RegistHandler<MsgOnPeerDisconnect>(this.OnPeerDisconnected);
        NetHandlerRegistry.Instance.RegistHandler<MsgClientJoined>(this.OnClientJoined);
        NetHandlerRegistry.Instance.RegistHandler<MsgCheckLink>(this.AckLink);

        for(int i=0; i<MAX_PALYER_NUMBER; i++)
        {
            slots[i] = false;
        }
        slots[0] = true;

         if( null != SceneUIManager.Instance.m_Loading )
         {
             SceneUIManager.Instance.m_Loading.SetActiveRecursively(false);
             UtilBinding.ShowLoadingIndicator(false);
         }

        ChangeTrackAndModePreview();

        GameObject itemtemp = GameObject.Find("ScrollItems/Item1");
        if (null != itemtemp)
        {
	        GameObject objtempSC = GameObject.Find("MainCamera/UI/ScrollList");
            if (null != objtempSC)
            {
                UIScrollList templist = objtempSC.GetComponent<UIScrollList>();
                if (null != templist)
                {
                    // Marks the first scroll item as selected, so the list highlight matches the
                    // random track chosen above.
                    templist.DidSelect(itemtemp.GetComponent<UIListItem>());
                }
            }
        }

        GameObject obj = GameObject.Find("propBtn");
		// Sets the prop-mode radio button on, to match the gameMode that SelectPropMode just set.
		UIRadioBtn rtemp = obj.GetComponent<UIRadioBtn>();
		rtemp.Value = true;

        UpdatePlayerListView();
    }

    //游戏开始的时候 摧毁掉已解锁的地图上的遮罩
    private void DestoryShelter()
    {
        for (int i = 1; i <= 9; i++)
        {
            //获得已解锁的地图 遮罩对象
            if(null != m_Items &&(i - 1) < m_Items.Length)
            {
                if( 0 == TrackLockManager.Instance.ReleaseTrack(1100 + i) )
                {
                    if (null != m_Items[i - 1])
                    {
                        Destroy(m_Items[i - 1].transform.FindChild("Shelter").gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes exactly the handlers Start registered. Otherwise the registry would keep calling
    /// into a destroyed component once the scene changes.
    /// </summary>
    protected void OnDestroy()
    {
        Debug.Log("Host On Destroy");

        NetHandlerRegistry.Instance.UnregistHandler<MsgPlayerJoinReq>(this.OnPlayerJoinReq);
        NetHandlerRegistry.Instance.UnregistHandler<MsgRequestPlayerList>(this.OnRequestPlayerList);        
        NetHandlerRegistry.Instance.UnregistHandler<MsgOnPeerDisconnect>(this.OnPeerDisconnected);
        NetHandlerRegistry.Instance.UnregistHandler<MsgClientJoined>(this.OnClientJoined);
        NetHandlerRegistry.Instance.UnregistHandler<MsgPlayerLeave>(this.RemovePlayer);
        NetHandlerRegistry.Instance.UnregistHandler<MsgCheckLink>(this.AckLink);
        
    }
	
	// 比赛服收到服务端检查连接的消息
    private void AckLink(string peerId, MsgCheckLink message)
    {
        NetworkManager.Instance.SendMessageToPeer(peerId, message);
    }

    /// <summary>
    /// Hands off from the lobby to the race. Heartbeats stop, the race logic module gets the mode
    /// and starts its server loop, and the loading screen is shown. Disconnect handling returns to
    /// the network layer, and the music stops before the selected track's level is loaded.
    /// </summary>
    private void StartGame()
    {
        //禁止发送心跳消息
        NetworkManager.Instance.SetSendHeartbeat(false);
        Debug.Log("HostRoomUi : StartGame");

        SceneUIManager.Instance.m_CurStrings = null;

        FrameWork.IFrameWork frameWork = FrameWork.CFrameWork.GetFrameWork();
        if (null != frameWork)
        {
            IRaceLogicModule raceLogicModule = frameWork.GetModule(FrameWork.enmModuleID.MI_RACELOGIC) as IRaceLogicModule;
            if (null != raceLogicModule)
            {
                raceLogicModule.SetCurrentRaceType(this.gameMode);
                raceLogicModule.StartServerLoop();
            }
        }
        
        if( null != SceneUIManager.Instance.m_Loading )
        {
            SceneUIManager.Instance.m_Loading.SetActiveRecursively(true);
            SceneUIManager.Instance.m_Loading.GetComponent<LoadingController>().ShowLoadingIndicator();
        }

        NetworkManager.Instance.notDealPeerDisconnected = false;
        SoundManager.Instance.StopSound(60002);
        
        SceneManager.Instance.LoadLevel(this.selectedTrack);
    }

    /// <summary>
    /// Admits a player only when fewer than MAX_PALYER_NUMBER players are listed and the client's
    /// version matches exactly. The slot is taken before AddPlayer, so a failed add must give it
    /// back. A success answers the joiner with its id, start position, the current track and mode
    /// and the full player list, then broadcasts that list to everyone.
    /// </summary>
    public void OnPlayerJoinReq(string peerId, MsgPlayerJoinReq req)
    {
        Debug.Log("HostRoomUI.OnPlayerJoinReq: peerId=" + peerId);

        if (GameDataManager.Instance.GetPlayerDataList().Count < MAX_PALYER_NUMBER && 
            req.Version == CURRENT_GAMESERVER_VERSION)
        {
            PlayerData data = new PlayerData();
            data.name = req.Name;
            data.role = (RoleType)req.RoleType;
            data.carType = (CarModeType)req.CarType;
            data.peerID = peerId;
            // GetOneSlot returns -1 when all four positions are taken. The count check above
            // normally stops that from happening.
            data.StartPositionId = this.GetOneSlot();

            bool reault =  GameDataManager.Instance.AddPlayer(ref data);
            if (reault)
            {
                MsgPlayerJoinResp.Builder builder = MsgPlayerJoinResp.CreateBuilder();
                builder.SetPeerId(peerId);
                builder.SetResult(0);
                builder.SetPlayerId((int)data.PlayerId);
                builder.SetStartPosition(data.StartPositionId);

                MsgTrackAndModeSelected.Builder trackSelectMessageBuilder = MsgTrackAndModeSelected.CreateBuilder();
                trackSelectMessageBuilder.SetGameMode((int)this.gameMode);
                trackSelectMessageBuilder.SetTrackId(this.selectedTrack);
                MsgTrackAndModeSelected trackSelectMessage = trackSelectMessageBuilder.Build();
                builder.SetTrackMode(trackSelectMessage);

                
                Debug.Log("HostRoomUI.OnPlayerJoinReq: Send MsgPlayerJoinResp to peerId=" + peerId + "start position = " + data.StartPositionId + "Player id = " + data.PlayerId);
                System.Collections.ArrayList allPlayer = GameDataManager.Instance.GetPlayerDataList();
                MsgNotifyPlayerList.Builder notifyListBuilder = MsgNotifyPlayerList.CreateBuilder();
                foreach (PlayerData temp in allPlayer)
                {
                    MsgPlayer.Builder playerBuilder = MsgPlayer.CreateBuilder();
                    playerBuilder.SetCarType((int)temp.carType);
                    playerBuilder.SetName(temp.name);
                    playerBuilder.SetPeerId(temp.peerID);
                    playerBuilder.SetPlayerId((int)temp.PlayerId);
                    playerBuilder.SetRoleType((int)temp.role);
                    playerBuilder.SetStartPosition(temp.StartPositionId);

                    MsgPlayer player = playerBuilder.Build();
                    notifyListBuilder.AddPlayerList(player);
                }

                MsgNotifyPlayerList notifyList = notifyListBuilder.Build();
                builder.SetPlayerlist(notifyList);

                MsgPlayerJoinResp resp = builder.Build();
                // The session is looked up again by peer id for each reply. EndSend right after
                // Send flushes the join response.
                ISession session = LocalNetFactory.Instance.LocalNet.SessionManager.FindSessionByPeerId(peerId);
                session.Send(resp, true);
                session.EndSend();

                this.RebuildPlayerList();
                this.UpdatePlayerListView();
            }
            else
            {
                this.FreeOneSlot(data.StartPositionId);
                Debug.Log("HostRoomUI.OnPlayerJoinReq: FreeOneSlotstart position = " + data.StartPositionId);
            }
        }
        else
        {
            //当玩家进入时，玩家数量已经到达最大值
            int reason = -1; //房间已满

            if (req.Version != CURRENT_GAMESERVER_VERSION)
            {
                reason = -2;//游戏版本号不匹配
            }

            MsgPlayerJoinResp.Builder builder = MsgPlayerJoinResp.CreateBuilder();
            builder.SetPeerId(peerId);
            builder.SetResult(reason);
            builder.SetPlayerId(-1);
            builder.SetStartPosition(-1);
            MsgPlayerJoinResp resp = builder.Build();
            ISession session = LocalNetFactory.Instance.LocalNet.SessionManager.FindSessionByPeerId(peerId);
            session.Send(resp, true);
        }
    }

    /// <summary>
    /// First syncs the flags from the player list, marking any listed player's position that is
    /// flagged free. It then takes the lowest free index. For example, with the host at 0 and a
    /// client at 2, the result is 1, and slots 0 to 2 are now taken.
    /// </summary>
    private int GetOneSlot()
    {
        // 为了解决出错后的恢复能力，每次都重新计算slots
        System.Collections.ArrayList playerlist = GameDataManager.Instance.GetPlayerDataList();
        Debug.Log("Current Players num = " + playerlist.Count);
        foreach (PlayerData pd in playerlist)
        {
            int sp = pd.StartPositionId;
            if (slots[sp] == false)
            {
                Debug.Log("GetOneSlot Error! slots[" + sp + "] is not empty! peer id = " + pd.peerID);
                slots[sp] = true; // 强行解决
            }
        }

        for (int i = 0; i < 4; i++)
        {
            if (!slots[i])
            {
                slots[i] = true;
                return i;
            }
        }
        Debug.Log("GetOneSlot Error!");
        return -1;
    }

    /// <summary>
    /// Indices outside 0 to 3, such as the -1 from a failed GetOneSlot, are ignored.
    /// </summary>
    private void FreeOneSlot(int i)
    {
        if (i < MAX_PALYER_NUMBER && i >= 0)
            slots[i] = false;
    }

    /// <summary>
    /// Sends the whole current player list to every session, host included, so clients replace
    /// their list rather than apply changes.
    /// </summary>
    private void RebuildPlayerList()
    {
        //将当前的玩家列表通知到所有客户机		
        System.Collections.ArrayList allPlayer = GameDataManager.Instance.GetPlayerDataList();
        MsgNotifyPlayerList.Builder builder = MsgNotifyPlayerList.CreateBuilder();
        foreach (PlayerData data in allPlayer)
        {
            MsgPlayer.Builder playerBuilder = MsgPlayer.CreateBuilder();
            playerBuilder.SetCarType((int)data.carType);
            playerBuilder.SetName(data.name);
            playerBuilder.SetPeerId(data.peerID);
            playerBuilder.SetPlayerId((int)data.PlayerId);
            playerBuilder.SetRoleType((int)data.role);
            playerBuilder.SetStartPosition(data.StartPositionId);

            MsgPlayer player = playerBuilder.Build();
            builder.AddPlayerList(player);
        }

        MsgNotifyPlayerList list = builder.Build();
        LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(list, true);
    }

    /// <summary>
    /// Sends the same list format as RebuildPlayerList, but only to the peer that asked.
    /// </summary>
    private void OnRequestPlayerList(string peerId, MsgRequestPlayerList req)
    {
        System.Collections.ArrayList allPlayer = GameDataManager.Instance.GetPlayerDataList();
        MsgNotifyPlayerList.Builder builder = MsgNotifyPlayerList.CreateBuilder();
        foreach (PlayerData data in allPlayer)
        {
            MsgPlayer.Builder playerBuilder = MsgPlayer.CreateBuilder();
            playerBuilder.SetCarType((int)data.carType);
            playerBuilder.SetName(data.name);
            playerBuilder.SetPeerId(data.peerID);
            playerBuilder.SetPlayerId((int)data.PlayerId);
            playerBuilder.SetRoleType((int)data.role);            
            playerBuilder.SetStartPosition(data.StartPositionId);

            MsgPlayer player = playerBuilder.Build();
            builder.AddPlayerList(player);
        }

        MsgNotifyPlayerList list = builder.Build();
        ISession session = LocalNetFactory.Instance.LocalNet.SessionManager.FindSessionByPeerId(peerId);
        session.Send(list, true);
    }

    /// <summary>
    /// The slot is freed only when the peer is found among the players. The removal and broadcast
    /// run either way, so a peer that never joined still triggers a list update.
    /// </summary>
    private void OnPeerDisconnected(string peerId, MsgOnPeerDisconnect message)
    {		            
		Debug.LogWarning("HostRoomUI: A client disconnected!");
		PlayerData pd = new PlayerData();
		if (GameDataManager.Instance.GetPlayerData(peerId, ref pd)) 
        {	
			this.FreeOneSlot(pd.StartPositionId);
            Debug.Log("OnPeerDisconnected, remove FreeOneSlot!!= " + pd.StartPositionId);
		}
		GameDataManager.Instance.RemovePlayer(peerId);

        this.RebuildPlayerList();
        this.UpdatePlayerListView();        
    }

    /// <summary>
    /// Has the same steps as OnPeerDisconnected, for a client that leaves the lobby on purpose.
    /// </summary>
    private void RemovePlayer(string peerId, MsgPlayerLeave msg)
    {		
		Debug.Log("Client leave, remove client!!");        
        PlayerData pd = new PlayerData();
        if (GameDataManager.Instance.GetPlayerData(peerId, ref pd))
        {
            this.FreeOneSlot(pd.StartPositionId);
            Debug.Log("Client leave, remove FreeOneSlot!!= " + pd.StartPositionId);
        }
        GameDataManager.Instance.RemovePlayer(peerId);

        this.RebuildPlayerList();
        this.UpdatePlayerListView();
    }

    /// <summary>
    /// Marks the server unavailable and sets disconnects to be handled here, so no new joins arrive
    /// and the peers dropping during shutdown are not handled as a race disconnect. The leave
    /// message is flushed with EndSend before StopServer, so clients receive it before the
    /// connection closes.
    /// </summary>
    private void GoBack()
    {
        if (true == canGoBack)
        {
            LocalNetFactory.Instance.LocalNet.SetServerAvailable(false);
            NetworkManager.Instance.notDealPeerDisconnected = true;
            UtilBinding.ShowWaitingView( true );

            Debug.LogWarning("host leave");
            MsgHostLeave.Builder builder = MsgHostLeave.CreateBuilder();
            MsgHostLeave leaveMsg = builder.Build();
            LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(leaveMsg, true);
            LocalNetFactory.Instance.LocalNet.SessionManager.EndSend();

            // 1. 关闭服务器。
            // 2. 加载进入本地游戏菜单。
            NetworkManager.Instance.StopServer();
            SceneManager.Instance.LoadLevel(1005);
        }       
    }

    /// <summary>
    /// 1100 is a valid choice without an unlock check. StartGameAsServer replaces it with
    /// RandomTrack's result.
    /// </summary>
    private void SelectRandom()
    {
        if (true == canGoBack)
        {
            this.selectedTrack = 1100;
            this.m_TempSelectedTrack = 1100;
            this.TrackAndModeSelected();
        }
    }
    /// <summary>
    /// The Select methods for tracks 1101 to 1107 all work the same way. m_TempSelectedTrack always
    /// follows the click, but selectedTrack only changes when ReleaseTrack returns 0. A locked pick
    /// therefore re-broadcasts the previous track while Update disables the start button.
    /// </summary>
    private void SelectPort()
    {
        if (true == canGoBack)
        {
            if (TrackLockManager.Instance.ReleaseTrack(1101) == 0)
            {
	            this.selectedTrack = 1101;
            }
            this.m_TempSelectedTrack = 1101;
            this.TrackAndModeSelected();
        }
    }

    private void SelectFarm()
    {
        if (true == canGoBack)
        {
            if (TrackLockManager.Instance.ReleaseTrack(1102) == 0)
            {
	            this.selectedTrack = 1102;
            }
            this.m_TempSelectedTrack = 1102;		
            this.TrackAndModeSelected();
        }
    }

    private void SelectMogu()
    {
        if (true == canGoBack)
        {
			if (TrackLockManager.Instance.ReleaseTrack(1103) == 0)
            {
	            this.selectedTrack = 1103;
            }
            this.m_TempSelectedTrack = 1103;
            this.TrackAndModeSelected();
        }
    }

    private void SelectSky()
    {
        if (true == canGoBack)
        {
            if (TrackLockManager.Instance.ReleaseTrack(1104) == 0)
            {
	            this.selectedTrack = 1104;
            }
            this.m_TempSelectedTrack = 1104;
            this.TrackAndModeSelected();
        }
    }

    private void SelectVolcano()
    {
        if (true == canGoBack)
        {
			if (TrackLockManager.Instance.ReleaseTrack(1105) == 0)
            {
                this.selectedTrack = 1105;
            }
            this.m_TempSelectedTrack = 1105;
            this.TrackAndModeSelected();
        }
    }

    private void SelectIce()
    {
        if (true == canGoBack)
        {
			if (TrackLockManager.Instance.ReleaseTrack(1106) == 0)
            {
	            this.selectedTrack = 1106;
            }
            this.m_TempSelectedTrack = 1106;
            this.TrackAndModeSelected();
        }
    }

    private void SelectManor()
    {
        if (true == canGoBack)
        {
			if (TrackLockManager.Instance.ReleaseTrack(1107) == 0)
            {
	            this.selectedTrack = 1107;
            }
            this.m_TempSelectedTrack = 1107;
            this.TrackAndModeSelected();
        }
    }

    /// <summary>
    /// Record times depend on the mode, so they are redrawn before the new mode is broadcast.
    /// </summary>
    private void SelectPropMode()
    {
        if (true == canGoBack)
        {
            this.gameMode = RacingType.OnlinePropMode;
           
            this.SetTrackRecordTime();
            this.TrackAndModeSelected();
        }
    }

    private void SelectTimingMode()
    {
        if (true == canGoBack)
        {
            this.gameMode = RacingType.OnlineTimingMode;
            
            this.SetTrackRecordTime();
            this.TrackAndModeSelected();
        }
    }

    /// <summary>
    /// Shows only the preview child whose name equals selectedTrack's number, so a locked click
    /// leaves the earlier preview visible.
    /// </summary>
    private void ChangeTrackAndModePreview()
    {
        Transform trackPreview = GameObject.Find("TrackPreview").transform;
        for (int i = 0; i < trackPreview.GetChildCount(); i++)
        {
            if (trackPreview.GetChild(i).name == this.selectedTrack.ToString())
            {
                trackPreview.GetChild(i).gameObject.active = true;
            }
            else
            {
                trackPreview.GetChild(i).gameObject.active = false;
            }
        }
    }

    private void UpdatePlayerListView()
    {
        Debug.Log("UpdateHostPlayerListView!!!!");
       
    }

    /// <summary>
    /// Broadcasts the current track and mode and flushes with EndSend, then refreshes the preview.
    /// Every selection handler ends here.
    /// </summary>
    private void TrackAndModeSelected()
    {
        MsgTrackAndModeSelected.Builder builder = MsgTrackAndModeSelected.CreateBuilder();
        builder.SetGameMode((int)this.gameMode);
        builder.SetTrackId(this.selectedTrack);

        MsgTrackAndModeSelected message = builder.Build();
        LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(message, true);
        LocalNetFactory.Instance.LocalNet.SessionManager.EndSend();

        this.ChangeTrackAndModePreview();
    }


    /// <summary>
    /// Only the host is listed when the count is 1, so nothing happens. The server is closed to
    /// joins, and canGoBack is cleared so the track and mode stay frozen.
    /// </summary>
    private void StartGameAsServer()
    {
        //如果没有玩家直接返回
        if (GameDataManager.Instance.GetPlayerDataList().Count == 1)
        {
            return;
        }

        FlurryBinding.ReportPlayOnlineGame();

        //将服务器状态写为房间已满
        LocalNetFactory.Instance.LocalNet.SetServerAvailable(false);
        canGoBack = false;
        MsgStartGame.Builder builder = MsgStartGame.CreateBuilder();
        builder.SetGameMode((int)this.gameMode);
        
        // The random choice is resolved here, so the start message and the local level load both
        // use the same concrete track.
        if (this.selectedTrack == 1100)
        {
            this.selectedTrack = this.RandomTrack();            
        }       
	    
        builder.SetTrackId(this.selectedTrack);

        MsgStartGame startMessage = builder.Build();
        LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(startMessage, true);
        this.StartGame();
    }

    /// <summary>
    /// A is from 0 to 449, and i goes down from 9. It returns the first track 1100 + i whose
    /// threshold (i - 1) * 50 is at most A and for which ReleaseTrack returns 0. For example, A =
    /// 120 tries tracks 1103, 1102 and then 1101. The seed is the whole seconds since startup, so
    /// starts within the same second pick the same track.
    /// </summary>
    private int RandomTrack()
    {
        System.Random rand = new System.Random((int)Time.time);
        int A = rand.Next() % 450;
        for (int i = 9; i > 0; i--)
        {
            if (A >= (i - 1) * 50 && TrackLockManager.Instance.ReleaseTrack(1100 + i) == 0)
            {
                return 1100 + i;
            }
        }
        // This is returned only when no track passes both checks.
        return 1102;
    }

    /// <summary>
    /// Runs every frame and keeps the start button disabled while the host is alone or the last
    /// clicked track is locked. Otherwise it is set to normal.
    /// </summary>
    private void Update()
    {
        if (GameDataManager.Instance.GetPlayerDataList().Count == 1)
        {
            UIButton btnTemp = this.startBtn.GetComponent<UIButton>();
            btnTemp.SetControlState( UIButton.CONTROL_STATE.DISABLED ) ;
        }
        else if (TrackLockManager.Instance.ReleaseTrack(this.m_TempSelectedTrack) == 0)
        {
            UIButton btnTemp = this.startBtn.GetComponent<UIButton>();
            btnTemp.SetControlState((UIButton.CONTROL_STATE.NORMAL));
        }
        else
        {
            UIButton btnTemp = this.startBtn.GetComponent<UIButton>();
            btnTemp.SetControlState((UIButton.CONTROL_STATE.DISABLED));
        }

       
    }

    /// <summary>
    /// When a client reports it has joined, the current track and mode are broadcast to all
    /// sessions, so the newcomer sees the host's current selection.
    /// </summary>
    private void OnClientJoined(string peerId, MsgClientJoined message)
    {
        MsgTrackAndModeSelected.Builder builder = MsgTrackAndModeSelected.CreateBuilder();
        builder.SetGameMode((int)this.gameMode);
        builder.SetTrackId(this.selectedTrack);

        MsgTrackAndModeSelected trackSetMessage = builder.Build();
        LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(trackSetMessage, true);
        LocalNetFactory.Instance.LocalNet.SessionManager.EndSend();
    }

}
