/*
 * Holds per-race data in one lazily created shared instance: the player's sync data, whether the
 * local player acts as race judge, and the player's reputation level and coins. Setters store
 * values and getters return them unchanged.
 */
using UnityEngine;


public class RaceProtocolData
{

    private static RaceProtocolData instance = null;
    /// <summary>
    /// This field is static and gets the player id only on the first Instance access.
    /// LocalUserInfo's UserId should be set before then, because later id changes are not picked
    /// up.
    /// </summary>
    private static ReputationData m_playerReputationData = new ReputationData();
    private bool m_isArbiterPlayer = false;

    private Net_Package_PlayerSyncData m_playerSyncData = new Net_Package_PlayerSyncData();
    //--------------------------------------------------------------------------------------//
    public static RaceProtocolData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RaceProtocolData();
                m_playerReputationData.playerId = LocalUserInfo.Instance.UserId;
            }
            return instance;
        }
    }

    //RequestSyncPlayerDataServer
    public void SetRaceRequestSyncPlayerDataServer(Net_Package_PlayerSyncData playerSyncData)
    {
        m_playerSyncData = playerSyncData;
    }

    public Net_Package_PlayerSyncData GetRaceRequestSyncPlayerData()
    {
        return m_playerSyncData;
    }

    //IsReferee -------------------------------------------------//
    public void SetRaceJudge(bool value)
    {
        m_isArbiterPlayer = value;
    }

    public bool GetRaceJudge()
    {
        return m_isArbiterPlayer;
    }
    //Reputation ------------------------------------------------//
    public void SetReputationLevel(uint level)
    {
        m_playerReputationData.level = level;
    }

    public void SetReputationCoin(uint coin)
    {
        m_playerReputationData.coin = coin;
    }

    public ReputationData GetReputationData()
    {
        return m_playerReputationData;
    }
}
