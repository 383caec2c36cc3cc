/*
 * Runs the end of an online race on the host. It collects one MsgRank per device, acknowledges
 * each client report and adds its own rank once. When the count matches the player list, it
 * broadcasts the full standings and moves on to the same finish animation and exit as the client
 * screen. Client reports arrive through OnClientFinishRace while Update counts down and adds the
 * host's rank. Both paths call BrodCastRankInfoToClient, which acts once and only after every
 * player is present.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RaceProtocol;
using CyvoRio;
using GameNetwork;

public class HostRankUI : OnlineRankUIBase
{
    /// <summary>
    /// Keeps AddSelfRank a one-time step, even though Update may call it every frame.
    /// </summary>
    private bool selfIsAdded = false;
    /// <summary>
    /// Set after the standings go out, so any later broadcast call returns at once.
    /// </summary>
    private bool rankBrodcasted = false;
    /// <summary>
    /// Client ranks are keyed by peer id and the host's own by its user name; the Count of this
    /// dictionary is what gets compared with the player list.
    /// </summary>
    protected Dictionary<string, MsgRank> rankDict = new Dictionary<string, MsgRank>();

    private void Awake()
    {
        base.Awake();
        NetHandlerRegistry.Instance.RegistHandler<MsgSelfFinishRace>(OnClientFinishRace);   //host should receive finish message from clients
    }

    protected void OnClientFinishRace(string peerId, MsgSelfFinishRace message)
    {
        Debug.Log("Into OnClientFinishRace");
        if (AppMain.Instance.IsServer)
        {
            Debug.Log("Peer finished the game:"+peerId);
            // A repeated report from the same peer is neither stored nor acknowledged again, but
            // it still runs the completion checks below.
            if (!rankDict.ContainsKey(peerId))
            {
                Debug.Log("Add one client finish race to Dict");
                rankDict.Add(peerId, message.Rank);
                rankList.Add(message.Rank);

                MsgAckSelfFinishRace.Builder builder = new MsgAckSelfFinishRace.Builder();
                builder.Received = 1;
                MsgAckSelfFinishRace pkg = builder.Build();
                NetworkManager.Instance.SendMessageToPeer(peerId, pkg);
            }

            // All players are in, e.g. 4 players counting 3 clients plus the host already added,
            // so the standings go out now.
            if (rankDict.Count == GameDataManager.Instance.GetPlayerDataList().Count)
            {
                Debug.Log("Everyone has finished the race");
                BrodCastRankInfoToClient();
            }
            else if (rankDict.Count == GameDataManager.Instance.GetPlayerDataList().Count - 1
                && waitTime <= 0.0f
                && !RaceSceneData.IsFinish(CarManager.Instance.GetHeroCar().ID))
            {
                // Every client is in, but the host's rank was not added, the countdown has expired
                // and the host car has not finished; the host's entry is added with Time 0 and the
                // standings are sent.
                Debug.Log("All clients finished but host didn't finish and counting has finished");
                AddSelfRank();
                BrodCastRankInfoToClient();
            }
            else
            {
                Debug.Log("unknown condition!");
            }
        }
    }

    private void AddSelfRank()
    {
        if (!selfIsAdded)
        {
            // Ends local play before reading the rank, as the client does before reporting.
            SceneUIManager.Instance.SetRaceStarted(false);
            SceneUIManager.Instance.RemoveAllSceneUI();
            ScoreReportManager.Instance.ReportScoreToGameCenter();
            LockMovement();
            DriveManager.Instance.Reset();
            Debug.Log("Add self rank info");
            int carId = CarManager.Instance.GetHeroCar().ID;

            MsgRank.Builder builder = MsgRank.CreateBuilder();
            builder.Name = LocalUserConfig.Instance.userName;
            builder.CarType = LocalUserInfo.Instance.UserInfo.CarId;
            builder.RoleType = LocalUserInfo.Instance.UserInfo.roleType;
            bool isSelfFinish = RaceSceneData.IsFinish(carId);
            builder.IsFinish = isSelfFinish ? 1 : 0;
            if (isSelfFinish)
            {
                // Unlike the client, which uses SelfIfFinished, the time here depends only on
                // RaceSceneData.IsFinish.
                builder.Time = RaceSceneData.SpendTime(carId);
            }
            else
            {
                builder.Time = 0.0f;
            }
            builder.Rank = RaceSceneData.Rank(carId);
            builder.ID = carId;
            Debug.Log("my rank:" + builder.Rank);
            MsgRank rank = builder.Build();
            rankDict.Add(rank.Name, rank);
            rankList.Add(rank);

            // If every client had already reported, adding the host completes the list and the
            // standings go out from here.
            if (rankList.Count == GameDataManager.Instance.GetPlayerDataList().Count)
            {
                BrodCastRankInfoToClient();
            }
            selfIsAdded = true;
        }
    }

    /// <summary>
    /// True when every collected rank has Time 0, which includes an empty list.
    /// </summary>
    private bool CheckAllIsNotFinishInTime()
    {
        foreach (MsgRank rank in rankList)
        {
            if (rank.Time != 0.0f)
            {
                return false;
            }
        }
        Debug.Log("No one finish the race in time!!!!");
        return true;
    }

    private bool CheckAllRankDataIsValid()
    {
        // Valid means the ranks are exactly 1..N for N players, each used once. With 3 players,
        // ranks 1, 3, 2 pass; 1, 2, 2 fail at the second 2; and 1, 2, 4 fail at the out-of-range
        // 4.
        bool[] slot = new bool[GameDataManager.Instance.GetPlayerDataList().Count];
        foreach (MsgRank rank in rankList)
        {
            int index = rank.Rank - 1;
            if (index >= 0 && index < slot.Length && !slot[index])
            {
                slot[index] = true;
            }
            else
            {
                Debug.Log("Rank Result is not VALID!!!!!!!!");
                return false;
            }
        }
        return true;
    }

    protected void RebuildRankList()
    {
        Debug.Log("Rebuild rank list!!!!!!!");
        // Rebuilds from rankDict, replacing each reported finish flag, time and rank with the
        // host's own RaceSceneData for that car id; names, role types and car types are kept.
        rankList.Clear();
        foreach (MsgRank rank in rankDict.Values)
        {
            MsgRank.Builder builder = MsgRank.CreateBuilder();
            builder.Name = rank.Name;
            builder.RoleType = rank.RoleType;
            builder.CarType = rank.CarType;
            bool isSelfFinish = RaceSceneData.IsFinish(rank.ID);
            builder.IsFinish = isSelfFinish ? 1 : 0;
            if (isSelfFinish)
            {
                builder.Time = RaceSceneData.SpendTime(rank.ID);
            }
            else
            {
                builder.Time = 0.0f;
            }
            builder.Rank = RaceSceneData.Rank(rank.ID);
            builder.ID = rank.ID;
            MsgRank newRank = builder.Build();
            rankList.Add(newRank);
            Debug.Log("Rebuild add one :" + rank.ID);
        }
    }

    private void BrodCastRankInfoToClient()
    {
        if (rankBrodcasted)
        {
            return;
        }
        Debug.Log("Server brodcast finish now message to all clients" + rankDict.Count + "----"
            + GameDataManager.Instance.GetPlayerDataList().Count);

        // Nothing happens until every player has an entry. After the countdown, Update keeps
        // calling every frame, and the last client report can also complete it through
        // OnClientFinishRace.
        if (rankDict.Count == GameDataManager.Instance.GetPlayerDataList().Count)
        {
            NetworkManager.Instance.SetSendHeartbeat(false);
            HideCountingView();
            if (!CheckAllRankDataIsValid())
            {
                RebuildRankList();
            }

            MsgFinishRaceNow.Builder builder = MsgFinishRaceNow.CreateBuilder();
            foreach (MsgRank rank in rankList)
            {
                builder.AddRankList(rank);

                Debug.Log("BrodCast::::: " + "Finish:" + rank.IsFinish 
                + " Name:" + rank.Name 
                + " Time:" + rank.Time + " cartype:" 
                + rank.CarType + " roletype:" 
                + rank.RoleType
                +"Rank:"+rank.Rank);
            }
            MsgFinishRaceNow msg = builder.Build();

            // The standings are sent in rankList order, after any rebuild.
            LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(msg, true);
            //forbid other packet
            LocalNetFactory.Instance.LocalNet.SessionManager.EndSend();

            rankBrodcasted = true;
            Debug.Log("Finish now message did send");

            // Once the standings are out, no further finish reports are handled.
            NetHandlerRegistry.Instance.UnregistHandler<MsgSelfFinishRace>(OnClientFinishRace);
            SoundManager.Instance.StopAllSound();
            DealBreakRecord();
            // Switching state here moves Update from counting to the finish animation.
            state = RANKUI_STATE.RANKUI_STATE_COMPLETE_SCALE;
        }
    }

    private void Update()
    {
        SetAllRect();

        switch (state)
        {
            case RANKUI_STATE.RANKUI_STATE_COUNT_TEN_SEC:
                // The host's rank is added as soon as CheckSelfNotFinishInTime holds, the host
                // finishes during the countdown, or the countdown ends; selfIsAdded keeps this to
                // one time.
                if (CheckSelfNotFinishInTime())
                {
                    AddSelfRank();
                }
                waitTime -= Time.deltaTime;
                if (waitTime > 0.0f)
                {
                    for (int i = 9; i > 0; i--)
                    {
                        if (countNumbers[i])
                        {
                            if (i == (int)waitTime)
                            {
                                countNumbers[i].active = true;
                            }
                            else
                            {
                                countNumbers[i].active = false;
                            }
                        }
                    }
                    if (SelfIsFinished())
                    {
                        AddSelfRank();
                    }
                }
                else
                {
                    // After expiry this runs every frame until a broadcast succeeds and changes
                    // the state.
                    HideCountingView();
                    AddSelfRank();
                    BrodCastRankInfoToClient();
                }
                break;
            case RANKUI_STATE.RANKUI_STATE_COMPLETE_SCALE:

                SetFinishWord();
                PlayFinishSound();
                PlayRankSound();

                delayTime -= Time.deltaTime;
                SetWord();
                AnimateScale(finish, 4.0f, 1.0f, 0.2f);
                finishDeltaTime2 -= Time.deltaTime;
                if (finishDeltaTime2 <= 0.0f)
                {
                    
                    state = RANKUI_STATE.RANKUI_STATE_SHOWRANK;
                    SceneUIManager.Instance.RemoveAllSceneUI();


                }
                break;
            case RANKUI_STATE.RANKUI_STATE_SHOWRANK:
                // Children are snapshotted before destruction, on every frame spent in this state.
                ArrayList children = new ArrayList();
                for (int i = 0; i < transform.GetChildCount(); i++)
                {
                    children.Add(transform.GetChild(i));
                }

                for (int i = 0; i < children.Count; i++)
                {
                    Destroy(((Transform)children[i]).gameObject);
                }
                showRankTime -= Time.deltaTime;
                if (showRankTime <= 0.0f)
                {
                    state = RANKUI_STATE.RANKUI_STATE_FINISH;
                }
                break;
            case RANKUI_STATE.RANKUI_STATE_FINISH:


                QuitNetworkLevel();
                break;
            default:
                break;
        }
    }
    private void OnDestroy()
    {
        // A successful broadcast already unregisters this handler; removing it again here covers
        // exits before that point.
        NetHandlerRegistry.Instance.UnregistHandler<MsgSelfFinishRace>(OnClientFinishRace);
    }
}
