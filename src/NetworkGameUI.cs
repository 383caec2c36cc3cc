/*
 * Drives the multiplayer lobby screen: on start it clears the player list, picks a default
 * character, stops any leftover server and starts a client that listens for join, connect and
 * disconnect messages. Update animates a search radar until servers appear, compares the server
 * list with last frame's snapshot, and gives up on a pending join after about 13.5 seconds. A join
 * runs through JoinButtonPressed, then OnPeerConnected sends the join request, and
 * OnPlayerJoinResp rebuilds the shared player list and loads the next level on success.
 * connectingToPeer ties these steps together: the four peer callbacks act only on the pending peer
 * and clear it when the attempt ends. Hosting goes through StartAsServer instead, which registers
 * the local player as master and loads another level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CyvoRio;
using GameNetwork;
using UnityEngine;

public class NetworkGameUI : MonoBehaviour
{
    /// <summary>
    /// Scene objects looked up by name in Start and shown or hidden every frame by Update.
    /// </summary>
    private GameObject radar;
    private GameObject radarBackground;
    private GameObject radarTitle;
    private GameObject tip;
    private GameObject cantFind;

    private bool showRadar = true;
    /// <summary>
    /// Current radar sweep angle in degrees, advanced by speed (degrees per second) in Update and
    /// wrapped back to 0 at 360.
    /// </summary>
    private float rotateAngle = 0;
    private float speed = 100;
    /// <summary>
    /// Set within one Update when the server list differs from the previous frame's snapshot; reset
    /// at the start of each Update.
    /// </summary>
    bool reloadTable = false;
    /// <summary>
    /// Copy of AvailableServers taken at the end of the previous Update, keyed by peer id; stays
    /// empty while canShowRooms is false.
    /// </summary>
    Hashtable remoteTable = new Hashtable();
    Dictionary<string, string> localDict = new Dictionary<string, string>();
    /// <summary>
    /// True while a join started by JoinButtonPressed is counting down in Update; cleared once
    /// watiTime reaches zero.
    /// </summary>
    bool joinBtnPressed = false;
    /// <summary>
    /// Set by GoBack so that Update returns right after its start-delay countdown.
    /// </summary>
    bool nowQuit = false;
    /// <summary>
    /// Gates the character selectors and GoBack.
    /// </summary>
    private bool canClick = true;
    /// <summary>
    /// Track chosen by the host, taken from a successful join response; -1 until then.
    /// </summary>
    public static int selectedTrack = -1;

    /* Use INVAID_MODE as the invalid value. */
    public static RacingType gameMode = RacingType.INVAID_MODE;
    /// <summary>
    /// Seconds a join attempt may stay pending; Update counts it down while joinBtnPressed is set
    /// and restores 13.5 otherwise.
    /// </summary>
    float watiTime = 13.5f;
    float startWaitTime = 2f;   //多等一会再显示信息
    float searchWaitTime = 5f;  //搜索失败提示时间
    bool canShowRooms = false;  //不立即显示房间
    private bool isNetworkAvaliable = true;
    /// <summary>
    /// Peer id of the join in progress, or null when none.
    /// </summary>
    private string connectingToPeer;

    /// <summary>
    /// Loading screen object; Start finds it by name when unassigned, hides it and keeps it across
    /// scene loads through SceneUIManager.
    /// </summary>
    public GameObject gLoading;
    /// <summary>
    /// Registered here rather than with the client handlers, so StopClient leaves it in place;
    /// OnDestroy removes it.
    /// </summary>
    void Awake()
    {
        UtilBinding.ShowLoadingIndicator(false);
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.MsgNetworkAllDisable>(OnNetworkDisabled);
    }
    void Start()
    {
        if (!SoundManager.Instance.IsPlaying(60002))
        {
            SoundManager.Instance.PlaySoundEx(60002);
        }
        // Disables the radio buttons of locked characters before the default one is selected
        // below.
        CheckEnable();
        canClick = true;

        //取消所有玩家显示
        GameDataManager.Instance.RemoveAllPlayers();
        showRadar = true;
        radar = GameObject.Find("radar_active");
        radarBackground = GameObject.Find("radar");
        radarTitle = GameObject.Find("searchGame");
        cantFind = GameObject.Find("cantFind");
        if (cantFind)
            cantFind.active = false;
        tip = GameObject.Find("Tip");
        // Marks radio button GameObject3 as selected; CheckEnable ties index 3 to type 2003, the
        // CarId that CharacterSelectedLele stores for role 3003.
        UIRadioBtn _uirb = GameObject.Find("GameObject3").GetComponent<UIRadioBtn>();
        _uirb.Value = true;
        CharacterSelectedLele();
        //如果启动时存在服务器，则停止
        if (CyvoRio.LocalNetFactory.Instance.LocalNet != null)
        {
            CyvoRio.LocalNetFactory.Instance.LocalNet.SetServerAvailable(false);
            Debug.LogWarning("stopserver");
            StopServer();
        }
        connectingToPeer = null;
        StartClient();
        // Replaces any loading object carried over from a previous scene with this scene's
        // LoadingUI.
        if (SceneUIManager.Instance.m_Loading != null)
        {
            Destroy(SceneUIManager.Instance.m_Loading);
        }
        if (null == gLoading)
        {
            gLoading = GameObject.Find("LoadingUI");
        }
        if (null != gLoading)
        {
            UtilBinding.ShowLoadingIndicator(false);
            gLoading.SetActiveRecursively(false);
            GameObject.DontDestroyOnLoad(gLoading);
            SceneUIManager.Instance.m_Loading = gLoading;
        }
    }
    /// <summary>
    /// Coroutine that restarts the client after a two-second delay; each StartClient call also
    /// registers its handlers again.
    /// </summary>
    IEnumerator NowScanServer()
    {
        yield return new WaitForSeconds(2f);
        StartClient();
    }
    /// <summary>
    /// Debug server list, drawn only when GetCurrentPlatform returns an empty string. The variable
    /// left serves as the y coordinate and grows by changeLine per row: the title sits at y 40, the
    /// first server at 75, the second at 110. Each Connect button shares its server's row because
    /// left is not advanced for it.
    /// </summary>
    protected void OnGUI()
    {
        float left = 5;
        float offset = 10;
        float labelHeight = 30;
        float changeLine = 35;

        float btnWidth = 160;

        if (AppMain.Instance.GetCurrentPlatform() == string.Empty)
        {
            GUI.Label(new Rect(offset, left += changeLine, btnWidth + 30, labelHeight), "available ServersList:");

            foreach (KeyValuePair<string, string> server in NetworkManager.Instance.AvailableServers)
            {
                GUI.Label(new Rect(offset, left += changeLine, btnWidth + 260, labelHeight), "peerId:" + server.Key + " peerName:" + server.Value);
                if (GUI.Button(new Rect(offset + 260, left, btnWidth, labelHeight), "Connect To Server"))
                {
                    // ConnectionType 1 is handled as server mode and 2 as client mode, the same
                    // way JoinButtonPressed and StartAsServer branch.
                    if (NetworkManager.Instance.ConnectionType == 1)
                    {
                        StopServer();
                    }

                    if (NetworkManager.Instance.ConnectionType != 2)
                    {
                        StartClient();
                    }
                    connectingToPeer = server.Key;
                    LocalNetFactory.Instance.LocalNet.JoinServer(server.Key);
                }

            }
            GUI.Label(new Rect(offset, left += changeLine, btnWidth + 260, labelHeight), "connected Server:" + "peerId:" + NetworkManager.Instance.ClientPeerId + " peerName:" + NetworkManager.Instance.ClientPeerName);
        }
    }
    /// <summary>
    /// Starts client networking and registers the join response and the four peer callbacks. The
    /// join response handler is kept in playerjoinResp so StopClient and OnPlayerJoinResp can
    /// unregister that same delegate instance; each call creates a new instance.
    /// </summary>
    public void StartClient()
    {
        Debug.Log("NetworkGameUI StartClient");
        NetworkManager.Instance.StartClient();
        playerjoinResp = new Handler<RaceProtocol.MsgPlayerJoinResp>(OnPlayerJoinResp);
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.MsgPlayerJoinResp>(playerjoinResp);
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.MsgOnPeerConnected>(OnPeerConnected);
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.MsgOnPeerDisconnect>(OnPeerDisconnected);
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.MsgCannotConnected>(OnCannotConnected);
        NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.MsgPeerBecameUnavailable>(OnPeerUnavailable);
    }

    /// <summary>
    /// Only the join response handler is removed here; the peer callbacks stay registered until
    /// OnDestroy.
    /// </summary>
    public void StopClient()
    {
        Debug.Log("NetworkGameUI StopClient");
        NetworkManager.Instance.StopClient();
        NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgPlayerJoinResp>(playerjoinResp);

    }
    /// <summary>
    /// Records the local peer id as ServerPeerId and adds the local player as master at start
    /// position 0, then loads level 1006. StopServer later uses ServerPeerId to match this entry.
    /// </summary>
    public void StartServer()
    {
        Debug.Log("NetworkGameUI Start Server");
        NetworkManager.Instance.StartServer();
        PlayerData player = new PlayerData();
        player.name = LocalUserConfig.Instance.userName;
        player.role = (RoleType)(LocalUserInfo.Instance.UserInfo.roleType);
        player.carType = (CarModeType)LocalUserInfo.Instance.UserInfo.CarId;
        player.peerID = LocalNetFactory.Instance.LocalNet.GetMyselfPeerId();
        NetworkManager.Instance.ServerPeerId = LocalNetFactory.Instance.LocalNet.GetMyselfPeerId();
        player.IsMaster = true;
        player.StartPositionId = 0;
        GameDataManager.Instance.AddPlayer(ref player);
        SceneManager.Instance.LoadLevel(1006);
    }

    /// <summary>
    /// Builds a PlayerData keyed by ServerPeerId for RemovePlayer, then stops the server. GoBack
    /// calls it unconditionally.
    /// </summary>
    public void StopServer()
    {
        Debug.Log("NetworkGameUI Stop Server");
        PlayerData player = new PlayerData();
        player.name = LocalUserConfig.Instance.userName;
        player.role = (RoleType)(LocalUserInfo.Instance.UserInfo.roleType);
        player.carType = (CarModeType)LocalUserInfo.Instance.UserInfo.CarId;
        player.peerID = NetworkManager.Instance.ServerPeerId;
        player.IsMaster = true;
        GameDataManager.Instance.RemovePlayer(ref player);
        NetworkManager.Instance.StopServer();
    }
    /// <summary>
    /// Radio button callbacks; each passes its role id to ChangeCharacter only while canClick is
    /// set.
    /// </summary>
    private void CharacterSelectedKula()
    {
        if (canClick)
            ChangeCharacter(3004);
    }
    private void CharacterSelectedMomo()
    {
        if (canClick)
            ChangeCharacter(3001);
    }
    private void CharacterSelectedRk()
    {
        if (canClick)
            ChangeCharacter(3002);
    }
    private void CharacterSelectedLele()
    {
        if (canClick)
        {
            ChangeCharacter(3003);
        }
    }
    private void CharacterSelectedMmt()
    {
        if (canClick)
            ChangeCharacter(3201);
    }
    private void CharacterSelectedFred()
    {
        if (canClick)
            ChangeCharacter(3101);
    }
    /// <summary>
    /// Derives all three ids from the role id: for 3003, CarId becomes 2003 while UserId and
    /// roleType stay 3003. The changed info is assigned back through
    /// LocalUserInfo.Instance.UserInfo, which SendJoinMsg2Server and StartServer later read.
    /// </summary>
    private void ChangeCharacter(ushort roleId)
    {

        UserInfo usrInfo = LocalUserInfo.Instance.UserInfo;
        if (usrInfo.CarId == roleId)
        {
            return;
        }

        usrInfo.CarId = (ushort)(roleId - 1000);
        usrInfo.UserId = roleId;
        usrInfo.roleType = roleId;
        LocalUserInfo.Instance.UserInfo = usrInfo;
        return;
    }
    /// <summary>
    /// Called from OnPeerConnected once the pending peer connects; the reply arrives in
    /// OnPlayerJoinResp.
    /// </summary>
    private void SendJoinMsg2Server()
    {
        Debug.Log("NetworkGameUI.SendJoinMsg2Server");
        RaceProtocol.MsgPlayerJoinReq.Builder playerJoinReq = RaceProtocol.MsgPlayerJoinReq.CreateBuilder();
        playerJoinReq.SetCarType(LocalUserInfo.Instance.UserInfo.CarId);
        playerJoinReq.SetName(LocalUserConfig.Instance.userName);
        playerJoinReq.SetPeerId(NetworkManager.Instance.ClientPeerId);
        playerJoinReq.SetRoleType(LocalUserInfo.Instance.UserInfo.roleType);
        // OnPlayerJoinResp shows a version error when the reply's result is -2.
        playerJoinReq.Version = 4;
        RaceProtocol.MsgPlayerJoinReq msgPlayerJoinReq = playerJoinReq.Build();
        NetworkManager.Instance.BroadCastMessage(msgPlayerJoinReq, true);
    }
    /// <summary>
    /// Picks English text by default and replaces it when the system language is zh-Hant or
    /// zh-Hans; the two checks are independent and at most one matches.
    /// </summary>
    public void ShowGameVersionError()
    {
        string title = "Join game failed";
        string message = "Your game version is not as same as the host, can't join the game!";
        string buttonText = "OK";
        if (AppMain.Instance.GetCurrentSystemLanguage().Equals("zh-Hant"))
        {
            title = "加入遊戲失敗";
            message = "您的遊戲版本與主機不一致，加入遊戲失敗！";
            buttonText = "確定";
        }
        if (AppMain.Instance.GetCurrentSystemLanguage().Equals("zh-Hans"))
        {
            title = "加入游戏失败";
            message = "您的游戏版本与主机不一致，加入游戏失败！";
            buttonText = "确定";
        }        
    }
    Handler<RaceProtocol.MsgPlayerJoinResp> playerjoinResp;
    public void OnPlayerJoinResp(string peerId, RaceProtocol.MsgPlayerJoinResp msg)
    {
        Debug.Log("OnPlayerJoinResp [" + msg.PeerId + "|" + msg.Result + "]");
        // The sending peer becomes ClientRoomUI.serverPeerId whatever the result.
        ClientRoomUI.serverPeerId = peerId;
        // Result 0 means accepted: the local player is added, the host's track and mode are
        // stored, the player list is rebuilt from the message, and level 1007 loads.
        if (msg.Result == 0)
        {
            Debug.Log("Join the server success!");
            PlayerData player = new PlayerData();
            player.name = LocalUserConfig.Instance.userName;
            player.role = (RoleType)(LocalUserInfo.Instance.UserInfo.roleType);
            player.carType = (CarModeType)LocalUserInfo.Instance.UserInfo.CarId;
            player.peerID = msg.PeerId;
            player.PlayerId = (uint)msg.PlayerId;
            player.IsMaster = true;
            player.StartPositionId = msg.StartPosition;
            GameDataManager.Instance.AddPlayer(player, (uint)msg.PlayerId);

            selectedTrack = msg.TrackMode.TrackId;
            gameMode = (RacingType)(msg.TrackMode.GameMode);

            //process player list         
            Debug.Log("process player list");

            // Rebuilds the list in the message's order, reusing an existing PlayerData with the
            // same peerID and otherwise building a new one from the message. Entries absent from
            // the message, including the local player just added if its peer id is missing, are
            // dropped when the list is replaced. For peers X and Y where only Y is known, the new
            // list holds a fresh X, then the existing Y.
            RaceProtocol.MsgNotifyPlayerList players = msg.Playerlist;
            ArrayList list = GameDataManager.Instance.GetPlayerDataList();
            ArrayList newList = new ArrayList();
            for (int i = 0; i < players.PlayerListCount; i++)
            {
                RaceProtocol.MsgPlayer p = players.GetPlayerList(i);
                bool b = true;
                foreach (PlayerData data in list)
                {
                    if (data.peerID == p.PeerId)
                    {
                        newList.Add(data);
                        b = false;
                        break;
                    }
                }
                if (b)
                {
                    PlayerData newPlayer = new PlayerData();
                    newPlayer.PlayerId = (uint)p.PlayerId;
                    newPlayer.role = (RoleType)p.RoleType;
                    newPlayer.name = p.Name;
                    newPlayer.carType = (CarModeType)p.CarType;
                    newPlayer.StartPositionId = p.StartPosition;
                    newPlayer.peerID = p.PeerId;
                    newList.Add(newPlayer);
                }
            }
            GameDataManager.Instance.SetPlayerDataList(newList);

            // Removed before leaving the scene so a later join response is not handled here.
            NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgPlayerJoinResp>(playerjoinResp);
            SceneManager.Instance.LoadLevel(1007);
        }
        else
        {
            // Any other non-zero result only hides the waiting view; -2 and -1 also prepare alert
            // text.
            UtilBinding.ShowWaitingView(false);
            Debug.LogWarning("Join the server failed!");
            if (msg.Result == -2)
            {
                ShowGameVersionError();
            }
            if (msg.Result == -1)
            {
                ShowConnectFailAlert();
            }
        }
    }
    /// <summary>
    /// Per-frame driver for the start delay, the join timeout, the radar animation and the server
    /// list comparison.
    /// </summary>
    public void Update()
    {
        // For the first two seconds the radar is forced on and canShowRooms stays false, so found
        // servers are neither compared nor copied.
        if (startWaitTime > 0)
        {
            startWaitTime -= Time.deltaTime;
            showRadar = true;
        }
        else
        {
            canShowRooms = true;
        }
        if (nowQuit)
            return;
        reloadTable = false;
        // With watiTime at 13.5, about 13.5 seconds after JoinButtonPressed joinBtnPressed clears,
        // and the next frame's else branch restarts the client if no callback has cleared
        // connectingToPeer.
        if (joinBtnPressed)
        {
            if (watiTime > 0)
            {
                watiTime -= Time.deltaTime;
            }
            else
            {
                joinBtnPressed = false;
            }
        }
        else
        {
            // A pending peer still set while no join countdown runs is given up: the client is
            // restarted and the waiting view hidden.
            if (connectingToPeer != null)
            {
                connectingToPeer = null;
                NetworkManager.Instance.StopClient();
                UtilBinding.ShowWaitingView(false);
                NetworkManager.Instance.StartClient();               
            }
            watiTime = 13.5f;
        }

        if (showRadar)
        {
            // Shows the searching title for 5 seconds, then the cantFind object; finding servers
            // below resets the countdown to 5.
            if (searchWaitTime > 0)
            {
                radarTitle.active = true;
                searchWaitTime -= Time.deltaTime;
            }
            else
            {
                radarTitle.active = false;
                if (cantFind)
                    cantFind.active = true;
            }
            radar.active = true;
            radarBackground.active = true;
            tip.active = true;
            // At speed 100 and 60 frames per second each frame adds about 1.67 degrees, one full
            // turn every 3.6 seconds.
            rotateAngle += Time.deltaTime * speed;
            if (rotateAngle >= 360f)
                rotateAngle = 0;
            radar.transform.localEulerAngles = new Vector3(0, 180f, rotateAngle);//新加背景反转180度
        }
        else
        {
            if (cantFind)
                cantFind.active = false;
            radar.active = false;
            radarTitle.active = false;
            radarBackground.active = false;
            tip.active = false;
        }
        // A reload is needed when the server count changed or a current key is missing from last
        // frame's remoteTable; for {A,B} then {A,C} the counts match but C is missing, so the list
        // view reloads.
        if (NetworkManager.Instance.AvailableServers.Count > 0 && canShowRooms)
        {
            if (NetworkManager.Instance.AvailableServers.Count != remoteTable.Count)
            {
                reloadTable = true;
            }
            if (!reloadTable)
            {
                foreach (KeyValuePair<string, string> server in NetworkManager.Instance.AvailableServers)
                {

                    if (!remoteTable.ContainsKey(server.Key))
                    {
                        reloadTable = true;
                        break;
                    }
                }
            }
            searchWaitTime = 5;
            showRadar = false;
            if (cantFind)
                cantFind.active = false;
            if (reloadTable)
            {
                Debug.LogWarning("RRRRRRRRReload table");
                UpdateHostListView();
            }
        }
        else
        {
            showRadar = true;
        }
        // The snapshot is rebuilt after every comparison; it stays empty before canShowRooms, so
        // the first frame with servers after the delay always reloads.
        remoteTable.Clear();
        if (!canShowRooms)
            return;
        foreach (KeyValuePair<string, string> server in NetworkManager.Instance.AvailableServers)
        {
            remoteTable.Add(server.Key, server.Value);
        }
    }
    /// <summary>
    /// Shows the waiting view, stops a running server, starts the client unless already in client
    /// mode, and marks the pending peer before JoinServer. Setting joinBtnPressed arms the timeout
    /// in Update.
    /// </summary>
    void JoinButtonPressed(string peerId)
    {
        Debug.Log("JoinButtonPressed join to server:" + peerId);
        joinBtnPressed = true;
        UtilBinding.ShowWaitingView(true);
        if (NetworkManager.Instance.ConnectionType == 1)
        {
            StopServer();
        }

        if (NetworkManager.Instance.ConnectionType != 2)
        {
            StartClient();
        }
        connectingToPeer = peerId;
        LocalNetFactory.Instance.LocalNet.JoinServer(peerId);
    }

    //call after connect the server
    public void OnPeerConnected(string peerId, RaceProtocol.MsgOnPeerConnected message)
    {
        // Only the pending peer triggers the join request; clearing connectingToPeer keeps
        // Update's timeout from restarting the client afterward.
        Debug.Log("NetworkGameUI.OnPeerConnected: peerId=[" + peerId + "]");
        if (connectingToPeer == peerId)
        {
            SendJoinMsg2Server();
            connectingToPeer = null;
        }
    }

    /// <summary>
    /// The pending connection dropped: hides the waiting view and prepares the failure text.
    /// </summary>
    public void OnPeerDisconnected(string peerId, RaceProtocol.MsgOnPeerDisconnect message)
    {
        Debug.Log("NetworkGameUI.OnPeerDisconnected: peerId=[" + peerId + "]");
        if (connectingToPeer == peerId)
        {
            UtilBinding.ShowWaitingView(false);
            ShowConnectFailAlert();
            connectingToPeer = null;
        }
    }
    /// <summary>
    /// Unlike a disconnect, a failed connection also restarts the client, with connectingToPeer
    /// cleared in between.
    /// </summary>
    public void OnCannotConnected(string peerId, RaceProtocol.MsgCannotConnected msg)
    {
        Debug.Log("NetworkGameUI.OnCannotConnected: peerId=[" + peerId + "]");
        if (connectingToPeer == peerId)
        {
            NetworkManager.Instance.StopClient();
            UtilBinding.ShowWaitingView(false);
            ShowConnectFailAlert();
            connectingToPeer = null;
            NetworkManager.Instance.StartClient();
        }
    }

    public void OnPeerUnavailable(string peerId, RaceProtocol.MsgPeerBecameUnavailable msg)
    {
        // Handled like a disconnect; the log is written only for the pending peer.
        if (connectingToPeer == peerId)
        {
            Debug.Log("NetworkGameUI.OnPeerUnavailable: peerId=[" + peerId + "]");
            UtilBinding.ShowWaitingView(false);
            ShowConnectFailAlert();
            connectingToPeer = null;
        }
    }
    /// <summary>
    /// Refuses to host once OnNetworkDisabled has cleared IsNetworkAvaliable; otherwise leaves
    /// client mode and starts the server unless ConnectionType already shows server mode.
    /// </summary>
    private void StartAsServer()
    {
        if (!NetworkManager.Instance.IsNetworkAvaliable)
        {
            ShowNetworkDisableAlert();
            return;
        }

        UtilBinding.ShowWaitingView(true);

        if (NetworkManager.Instance.ConnectionType == 2)
        {
            StopClient();
        }
        if (NetworkManager.Instance.ConnectionType != 1)
        {
            StartServer();
        }
    }
    /// <summary>
    /// Resets IsNetworkAvaliable so hosting is allowed again, and sets nowQuit before tearing down
    /// both roles and loading level 1001.
    /// </summary>
    public void GoBack()
    {
        if (canClick)
        {
            NetworkManager.Instance.IsNetworkAvaliable = true;
            nowQuit = true;
            UtilBinding.ShowWaitingView(true);
            StopServer();
            StopClient();
            SceneManager.Instance.LoadLevel(1001);
        }
    }
    /// <summary>
    /// Copies the servers into two parallel local arrays in enumeration order, so
    /// hostDisplayList[n] is the name of peer hostIdsArray[n].
    /// </summary>
    private void UpdateHostListView()
    {
        String[] hostDisplayList = new String[NetworkManager.Instance.AvailableServers.Count];
        String[] hostIdsArray = new String[GameNetwork.NetworkManager.Instance.AvailableServers.Count];
        int n = 0;
        //存入server数组
        foreach (KeyValuePair<string, string> server in NetworkManager.Instance.AvailableServers)
        {
            hostDisplayList[n] = server.Value;
            hostIdsArray[n] = server.Key;
            n++;
        }
    }

    /// <summary>
    /// Clearing IsNetworkAvaliable blocks StartAsServer until GoBack sets it again.
    /// </summary>
    private void OnNetworkDisabled(string peerId, RaceProtocol.MsgNetworkAllDisable msg)
    {
        NetworkManager.Instance.IsNetworkAvaliable = false;
        ShowNetworkDisableAlert();
        NetworkManager.Instance.StopClient();
    }

    /// <summary>
    /// Chooses button and message text by system language, English otherwise; the title stays
    /// empty.
    /// </summary>
    private void ShowNetworkDisableAlert()
    {
        string title = String.Empty;
        string message;
        string buttonText;
        if (AppMain.Instance.GetCurrentSystemLanguage() == "zh-Hans")
        {
            buttonText = "好";
            message = "检测到设备没有开启任何网络连接。进行多人对战时，请开启蓝牙。（设置->通用->蓝牙）";
        }
        else if (AppMain.Instance.GetCurrentSystemLanguage() == "zh-Hant")
        {
            buttonText = "好";
            message = "檢測到設備沒有開啟任何網絡連接。進行多人對戰時，請開啟藍牙。（設備->通用->藍牙）;";
        }
        else
        {
            buttonText = "OK";
            message = "Detection indicated the device didn't access to any internet connection. For multiplayer game, please turn on your Bluetooth.(Settings -> General -> Bluetooth)";
        }
    }

    /// <summary>
    /// Used for join result -1 and by the three peer failure callbacks.
    /// </summary>
    private void ShowConnectFailAlert()
    {
        Debug.Log("Connect to host failed");
        string title = string.Empty;
        string message;
        string buttonText;
        if (AppMain.Instance.GetCurrentSystemLanguage() == "zh-Hans")
        {
            buttonText = "好";
            message = "无法加入房间，请选择其他房间。";
        }
        else if (AppMain.Instance.GetCurrentSystemLanguage() == "zh-Hant")
        {
            buttonText = "好";
            message = "無法加入房間，請選擇其他房間。";
        }
        else
        {
            buttonText = "OK";
            message = "You cannot enter this room, please select another room.";
        }
    }

    /// <summary>
    /// Pairs each radio button index with a character type; each type is the role id minus 1000
    /// that ChangeCharacter stores as CarId, e.g. index 2 with 2101 for role 3101.
    /// </summary>
    private void CheckEnable()
    {
        CheckEnable(0, 2001);
        CheckEnable(1, 2002);
        CheckEnable(2, 2101);
        CheckEnable(3, 2003);
        CheckEnable(4, 2201);
        CheckEnable(5, 2004);

    }

    /// <summary>
    /// Disables the button when ReleaseCharacter returns non-zero; a button that is not found is
    /// skipped.
    /// </summary>
    private void CheckEnable(int index, int type)
    {
        GameObject obj = GameObject.Find("Panel/GameObject" + index);
        if (CharacterLockManager.Instance.ReleaseCharacter(type) != 0 && null != obj)
        {
            UIRadioBtn radiobtn = obj.GetComponent<UIRadioBtn>();
            radiobtn.controlIsEnabled = false;
        }
    }

    /// <summary>
    /// Removes the handlers registered by method group in Awake and StartClient; the join response
    /// handler is removed separately by StopClient or a successful join.
    /// </summary>
    private void OnDestroy()
    {
        NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgPeerBecameUnavailable>(OnPeerUnavailable);
        NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgNetworkAllDisable>(OnNetworkDisabled);
        NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgOnPeerConnected>(OnPeerConnected);
        NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgOnPeerDisconnect>(OnPeerDisconnected);
        NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgCannotConnected>(OnCannotConnected);
    }
}
