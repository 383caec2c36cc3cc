/*
 * Drives the end-of-race screen on a device that joined as a client. While the ten-second
 * countdown runs, it reports the local car's rank and time to the host. It then waits for the
 * host's final standings, plays the finish animation, clears its children and leaves the network
 * level. Awake registers two message handlers and OnDestroy removes them. The host's ack only sets
 * a flag, while the standings message fills the shared rankList and moves the shared state from
 * counting to the finish animation.
 */
using UnityEngine;
using System.Collections;
using RaceProtocol;
using CyvoRio;
using GameNetwork;

public class ClientRankUI : OnlineRankUIBase
{
    /// <summary>
    /// Set by ReceiveServerAck once a non-null acknowledgement of this client's finish report
    /// arrives.
    /// </summary>
    protected bool m_ReceivedServerAckPackage = false;
    /// <summary>
    /// Limits the report sent when the player finishes during the countdown, or when the countdown
    /// expires, to one; the 0.5 s resend path in Update does not check it.
    /// </summary>
    protected bool finishMessageSent = false;

    private void Awake()
    {
        base.Awake();
        // Both handlers stay registered for the life of this object; OnDestroy removes the same
        // two delegates.
        NetHandlerRegistry.Instance.RegistHandler<MsgFinishRaceNow>(OnFinishRaceNow);
        NetHandlerRegistry.Instance.RegistHandler<MsgAckSelfFinishRace>(ReceiveServerAck);
    }

    protected void ReceiveServerAck(string peerId, MsgAckSelfFinishRace message)
    {
        if (message != null) {
            m_ReceivedServerAckPackage = true;
        }
    }

    protected void SendFinishMessage2Server()
    {
        // Only a non-host device reports, so none of the teardown below runs on the host.
        if (AppMain.Instance.IsServer)
        {
            return;
        }
        // Local play is wound down before the report is built, and because Update can resend every
        // 0.5 s, this teardown repeats with each resend.
        SceneUIManager.Instance.SetRaceStarted(false);
        SceneUIManager.Instance.RemoveAllSceneUI();
        ScoreReportManager.Instance.ReportScoreToGameCenter();

        DriveManager.Instance.Reset();
        LockMovement();

        Debug.Log("Send Client Finish message to server !!");

        int carId = CarManager.Instance.GetHeroCar().ID;

        MsgSelfFinishRace.Builder msgBuilder = MsgSelfFinishRace.CreateBuilder();

        MsgRank.Builder rankBuilder = MsgRank.CreateBuilder();
        rankBuilder.Name = LocalUserConfig.Instance.userName;
        rankBuilder.RoleType = (int)LocalUserInfo.Instance.UserInfo.UserId;
        rankBuilder.CarType = LocalUserInfo.Instance.UserInfo.CarId;
        rankBuilder.Rank = RaceSceneData.Rank(carId);
        // A Time of 0 stands for "not finished"; the host's CheckAllIsNotFinishInTime treats a
        // zero Time that way. IsFinish is read separately from RaceSceneData.
        if (SelfIfFinished())
        {
            rankBuilder.Time = RaceSceneData.SpendTime(carId);
        }
        else
        {
            rankBuilder.Time = 0.0f;
        }
        rankBuilder.IsFinish = RaceSceneData.IsFinish(carId) ? 1 : 0;
        rankBuilder.ID = carId;

        MsgRank rank = rankBuilder.Build();
        msgBuilder.Rank = rank;

        MsgSelfFinishRace msg = msgBuilder.Build();

        // The whole report travels as one MsgSelfFinishRace wrapping a single MsgRank, which the
        // host stores keyed by the sending peer.
        LocalNetFactory.Instance.LocalNet.SessionManager.BroadCastMsgPacket(msg, true);
        //forbid other packet
        LocalNetFactory.Instance.LocalNet.SessionManager.EndSend();
    }

    protected void OnFinishRaceNow(string peerId, MsgFinishRaceNow message)
    {
        // The host sends this once every player's rank is known; from here on, the counting view,
        // heartbeat and sounds stop.
        HideCountingView();
        NetworkManager.Instance.SetSendHeartbeat(false);
        Debug.Log("Received FINISH NOW command!");

        SoundManager.Instance.StopAllSound();

        // Entries are appended in the order the host sent them, after anything already in
        // rankList.
        for (int i = 0; i < message.RankListCount; i++)
        {
            rankList.Add(message.GetRankList(i));

            MsgRank rank = message.GetRankList(i);
            Debug.Log("Finish:" + rank.IsFinish 
                + " Name:" + rank.Name 
                + " Time:" + rank.Time + " cartype:" 
                + rank.CarType + " roletype:" 
                + rank.RoleType
                +"Rank:"+rank.Rank);
        }
        DealBreakRecord();
        SoundManager.Instance.StopAllSound();
        // Switching state here moves Update from counting to the finish animation on its next
        // frame.
        state = RANKUI_STATE.RANKUI_STATE_COMPLETE_SCALE;

        OnlineModeBase curRaceMode = RaceModeFactory.CurrentRaceMode as OnlineModeBase;
        // Requires the current race mode to derive from OnlineModeBase, since the as-cast yields
        // null otherwise.
        curRaceMode.StopSynchronizeMovementPkg();
    }

    private void Update()
    {
        // Runs every frame before the state switch, whatever the state.
        SetAllRect();

        switch (state)
        {
            case RANKUI_STATE.RANKUI_STATE_COUNT_TEN_SEC:
                // While CheckSelfNotFinishInTime holds, the report is re-sent at most every 0.5 s
                // (about every 30 frames at 60 fps), regardless of finishMessageSent.
                if (CheckSelfNotFinishInTime() && (Time.time - m_PreSendTime) > 0.5f)
                {
                    m_PreSendTime = Time.time;
                    SendFinishMessage2Server();
                }
                // waitTime counts down in seconds: at 7.4, countNumbers[7] is shown and the others
                // hidden. Index 0 is never touched, and missing entries are skipped.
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

                    // Finishing during the countdown sends one report and restarts the 0.5 s
                    // resend clock.
                    if (SelfIsFinished() && !finishMessageSent)
                    {
                        Debug.Log("finish in time, should  send finish message to server");
                        SendFinishMessage2Server();
                        m_PreSendTime = Time.time;
                        finishMessageSent = true;
                    }
                }
                else if (!finishMessageSent)
                {
                    // If the countdown expires before any report from the branch above, one is
                    // sent anyway.
                    Debug.Log("NOT finish in time, should send finish message to server");
                    SendFinishMessage2Server();
                    finishMessageSent = true;
                }
                break;
            case RANKUI_STATE.RANKUI_STATE_COMPLETE_SCALE:
                SetFinishWord();
                PlayFinishSound();
                PlayRankSound();

                // delayTime and finishDeltaTime2 are base-class timers; only the expiry of
                // finishDeltaTime2 moves on to showing ranks.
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
                // Children are copied into a list before destruction so the destroy loop walks a
                // fixed snapshot; this repeats on every frame spent in this state.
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


                // QuitNetworkLevel is called on every frame spent in this state.
                QuitNetworkLevel();
                break;
            default:
                break;
        }
    }
    private void OnDestroy()
    {
        // Removes the same delegates registered in Awake, so the registry keeps no handler
        // pointing at this destroyed object.
        NetHandlerRegistry.Instance.UnregistHandler<MsgFinishRaceNow>(OnFinishRaceNow);
        NetHandlerRegistry.Instance.UnregistHandler<MsgAckSelfFinishRace>(ReceiveServerAck);
    }
}
