/*
 * Runs the race session for one module: it keeps the chosen racing type and at most one live
 * SceneRace, and forwards the per-frame Update, FixedUpdate and OnGUI calls to that scene.
 * CreateGame needs SetCurrentRaceType to have been called first, because the scene is built from
 * the stored type. In online modes the hosting side calls StartServerLoop to register network
 * handlers. It then collects ready peer IDs from the local ServerIsReady and remote
 * MsgFinishLoadingMap messages in one shared list. When that list matches the player count, it
 * broadcasts MsgStartRace and starts the race countdown. Race-finish messages from peers, or
 * ServerIsFinishRace, broadcast MsgGameResult and show the ranking UI.
 */
using System.Collections;
using FrameWork;
using GameNetwork;
using CyvoRio;
using UnityEngine;

namespace GameLogic
{
    public class RaceLogicModule : CModule, IRaceLogicModule
    {
        private RacingType m_eGameType;
        private SceneRace m_RaceScene;
        public uint m_uiPeerID;
        /// <summary>
        /// Holds the IDs of players that have finished loading, with no duplicates, and the start
        /// condition compares its size with the player data list. It is shared by ServerIsReady and
        /// OnFinishLoadingMap, and StartServerLoop empties it.
        /// </summary>
        ArrayList PeersReadyArray = new ArrayList();

        Handler<RaceProtocol.MsgFinishLoadingMap> loadingMapHandler;

        /// <summary>
        /// Set only by StartServerLoop and StopServerLoop; IsYouServer uses it just to log a
        /// mismatch with NetworkManager.
        /// </summary>
        bool m_bYouServer = false;

        public RaceLogicModule()
            : base(enmModuleID.MI_RACELOGIC)
        {
        }

        /// <summary>
        /// The config singletons, RaceModeFactory and EffectManager are prepared here, before any
        /// CreateGame call builds a scene that reads them.
        /// </summary>
        public override void Init(IFrameWork iFrameHost)
        {
            base.Init(iFrameHost);

            TSingleton<RoleConfigData>.Instance.Init();
            TSingleton<CarConfigData>.Instance.Init();

            RaceModeFactory.Init();

			EffectManager.Instance.Init();
        }

        public override void Uninit()
        {
            Debug.Log("RaceSceneModule:Uninit()");
            DestroyGame();

            base.Uninit();
        }

        public RacingType GetCurrentRaceType()
        {
            return m_eGameType;
        }

        public void SetCurrentRaceType(RacingType eType)
        {
            m_eGameType = eType;
        }

        public IRaceMode GetCurrentRaceMode()
        {
            if (null != m_RaceScene)
            {
                return m_RaceScene.GetIRaceMode();
            }

            return null;
        }

        /// <summary>
        /// Only one scene lives at a time, so an existing one is torn down first, and its server
        /// loop is stopped too when online.
        /// </summary>
        public void CreateGame(int iSceneID)
        {
            if (null != m_RaceScene)
            {
                Debug.LogWarning("You must uninit the previous race mode");
                DestroyGame();
            }

            m_RaceScene = new SceneRace(m_eGameType, iSceneID);
            Debug.Log("Create New Game Mode : " + m_eGameType);
        }

        /// <summary>
        /// The server loop is only stopped when a scene existed, so calling this twice does nothing
        /// the second time.
        /// </summary>
        public void DestroyGame()
        {
            if (null != m_RaceScene)
            {
                m_RaceScene.Uninit();
                m_RaceScene = null;

                if (IsOnlineMode() && IsYouServer())
                {
                    StopServerLoop();
                }
            }
        }

        public override void Update(float fCurTime)
        {
            if (null != m_RaceScene)
            {
                m_RaceScene.Update();
            }
        }

        public override void FixedUpdate()
        {
            if (null != m_RaceScene)
            {
                m_RaceScene.FixedUpdate();
            }
        }

        public override void OnGUI()
        {
            if (null != m_RaceScene)
            {
                m_RaceScene.OnGUI();
            }
        }

        /// <summary>
        /// Stores the loading handler in a field so StopServerLoop can unregister that same
        /// instance.
        /// </summary>
        public void StartServerLoop()
        {
            // Regist msgFinishLoadingMap
            loadingMapHandler = new Handler<RaceProtocol.MsgFinishLoadingMap>(OnFinishLoadingMap);
            NetHandlerRegistry.Instance.RegistHandler(loadingMapHandler);
            // ready room is not used, clear the ready array
            PeersReadyArray.Clear();

            m_bYouServer = true;

            // OnFinishRace
            NetHandlerRegistry.Instance.RegistHandler(new Handler<RaceProtocol.MsgFinishRace>(OnFinishRace));
        }

        public void StopServerLoop()
        {
            m_bYouServer = false;

            NetHandlerRegistry.Instance.UnregistHandler(loadingMapHandler);
            NetHandlerRegistry.Instance.UnregistHandler(new Handler<RaceProtocol.MsgFinishRace>(OnFinishRace));
        }

        public bool IsOnlineMode()
        {
            // Only the two online racing types count; every other type is treated as offline.
            if (m_eGameType == RacingType.OnlineTimingMode || m_eGameType == RacingType.OnlinePropMode)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Registers the hosting player's own car as loaded, with the same start check as
        /// OnFinishLoadingMap; this path does not clear the list afterwards.
        /// </summary>
        public void ServerIsReady()
        {
			int myID=TSingleton<CarManager>.Instance.GetHeroCar().ID;
			if (!PeersReadyArray.Contains(myID))
			{
				PeersReadyArray.Add(myID);
			}

			// For example, with three players the race starts on the call that brings the list to
			// three entries, whichever side adds the last ID.
			if (PeersReadyArray.Count == GameDataManager.Instance.GetPlayerDataList().Count)
			{
				// Game loop will be start
				RaceProtocol.MsgStartRace.Builder builder = new RaceProtocol.MsgStartRace.Builder();
				RaceProtocol.MsgStartRace msg = builder.Build();
				
				LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(msg, true);

				IRaceMode irm = m_RaceScene.GetIRaceMode();
				irm.BeginCountTime();
                UnityEngine.Debug.Log("Server Is Ready!");
			}
        }

        /// <summary>
        /// Always returns NetworkManager's answer; the local flag only triggers diagnostic logs
        /// when the two disagree.
        /// </summary>
        public bool IsYouServer()
        {
            if (m_bYouServer != NetworkManager.Instance.IsServer)
            {
                Debug.Log("m_bYouServer = " + m_bYouServer);
                Debug.Log("NetworkManager.Instance.IsServer = " + NetworkManager.Instance.IsServer);
            }

            return NetworkManager.Instance.IsServer;
        }

        /// <summary>
        /// Runs on the host for each peer's loading report, keyed by the player ID in the message
        /// rather than the network peer ID.
        /// </summary>
        void OnFinishLoadingMap(string peerId, RaceProtocol.MsgFinishLoadingMap msg)
        {
			UnityEngine.Debug.Log("OnFinishLoadingMap = " +peerId);
			// ready room is not used, all member is ready
			if (!PeersReadyArray.Contains(msg.PlayerId))
			{
				PeersReadyArray.Add(msg.PlayerId);
			}
			
			if (PeersReadyArray.Count == GameDataManager.Instance.GetPlayerDataList().Count)
			{
				// Game loop will be start
			    RaceProtocol.MsgStartRace.Builder builder = new RaceProtocol.MsgStartRace.Builder();
			    RaceProtocol.MsgStartRace msg2 = builder.Build();
				
				LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(msg2, true);
				IRaceMode irm = m_RaceScene.GetIRaceMode();
				irm.BeginCountTime();

                // Emptying the list after the start broadcast means later duplicate reports refill
                // it from zero instead of triggering a second start.
                PeersReadyArray.Clear();

                UnityEngine.Debug.Log("All member is Ready!");
			}
        }

        public void ServerIsFinishRace()
        {
            UnityEngine.Debug.Log("ServerIsFinishRace Now!!!");
            // The result message is built with no fields set and broadcast to every session.
            RaceProtocol.MsgGameResult.Builder builder = new RaceProtocol.MsgGameResult.Builder();
            RaceProtocol.MsgGameResult msg = builder.Build();
            LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(msg, true);
            SceneUIManager.Instance.ShowRankUI(true, true);
        }

        /// <summary>
        /// Any single peer's finish report makes the host broadcast the result and show the
        /// ranking, the same as ServerIsFinishRace.
        /// </summary>
        void OnFinishRace(string peerId, RaceProtocol.MsgFinishRace msg)
        {
            RaceProtocol.MsgGameResult.Builder builder = new RaceProtocol.MsgGameResult.Builder();
            RaceProtocol.MsgGameResult msg2 = builder.Build();
            LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(msg2, true);

            SceneUIManager.Instance.ShowRankUI(true, true);
        }
    }
}
