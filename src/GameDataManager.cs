/*
 * Holds the current room and the player list for lobby and race behind a lazily created singleton.
 * Both stores are static fields, so every access shares them. Players are added and removed by
 * peerID and looked up by PlayerId or peerID. The local player is the entry with IsMaster set. IDs
 * come either from the caller or from a growing pool of used numbers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameDataManager
{
    static GameDataManager instance = null;
    public static GameDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameDataManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// One shared room record: SetRoomData overwrites its fields rather than replacing it, so
    /// references returned by GetRoomData stay current.
    /// </summary>
    static RoomData m_RoomData = new RoomData();

    public void SetRoomData(RoomData _data)
    {
        m_RoomData.CurMembers = _data.CurMembers;
        m_RoomData.MapId      = _data.MapId;
        m_RoomData.MaxMembers = _data.MaxMembers;
        m_RoomData.Password   = _data.Password;
        m_RoomData.RacingType = _data.RacingType;
        m_RoomData.RoomId     = _data.RoomId;
        m_RoomData.RoomName   = _data.RoomName;

        // MemberList is reused when present and refilled with _data's member objects, which are
        // shared, not copied. _data.MemberList must not be null, since foreach over null throws.
        if (null == m_RoomData.MemberList)
        {
            m_RoomData.MemberList = new ArrayList();
        }
        else
        {
            m_RoomData.MemberList.Clear();
        }

        foreach (RoomMemberData _member in _data.MemberList)
        {
            m_RoomData.MemberList.Add(_member);
        }
    }

    public RoomData GetRoomData()
    {
        return m_RoomData;
    }

    //玩家index
    private List<uint> PlayerIndexPool = new List<uint>();

    /// <summary>
    /// Starts at the pool's size and counts up to the first unused number, then records it. For
    /// example, pool {0,1,2} gives 3, and pool {0,2} tries 2, finds it and gives 3. Nothing removes
    /// from the pool, so IDs are not reused after RemovePlayer.
    /// </summary>
    private uint GenerateNewPlayerID()
    {
        uint tIndex = (uint)PlayerIndexPool.Count;

        while (true)
        {
            if (true == PlayerIndexPool.Contains(tIndex))
            {//池子中有的话，就自增找一个不重复的
                tIndex++;
                continue;
            }
            else
            {//池子中没有 则将其放入池子中
                PlayerIndexPool.Add(tIndex);
                break;
            }
        }
        return tIndex;
    }

    private static ArrayList m_PlayerDataList = new ArrayList();

    /// <summary>
    /// Replaces the contents but keeps the same list object; each item must be a PlayerData, or the
    /// foreach cast throws.
    /// </summary>
    public void SetPlayerDataList(ArrayList _dataList)
    {
        m_PlayerDataList.Clear();
        foreach (PlayerData value in _dataList)
        {
            m_PlayerDataList.Add(value);
        }
    }

    public ArrayList GetPlayerDataList()
    {
        return m_PlayerDataList;
    }

    /// <summary>
    /// A player whose peerID is already listed is rejected without touching the pool; otherwise the
    /// same object gets a pool ID and is appended.
    /// </summary>
    public bool AddPlayer(ref PlayerData newPlayer)
    {
        //判断列表中是否有此玩家信息
        foreach (PlayerData data in m_PlayerDataList)
        {
            if (data.peerID == newPlayer.peerID)
            {
                return false;
            }
        }
        newPlayer.PlayerId = GenerateNewPlayerID();
        m_PlayerDataList.Add(newPlayer);
        return true;
    }

    /// <summary>
    /// 指定新进入玩家的ID  如果ID在列表中存在  则返回 false
    /// </summary>
    /// <param name="newPlayer">新进入玩家的玩家信息</param>
    /// <param name="playerId">新进入玩家的ID</param>
    /// <returns></returns>
    public bool AddPlayer(PlayerData newPlayer,uint playerId)
    {

        //判断列表中是否有此玩家信息
        foreach (PlayerData data in m_PlayerDataList)
        {
            if (data.peerID == newPlayer.peerID)
            {
                return false;
            }
        }
        // Duplicates are detected by peerID only; the given ID is stored as is and not added to
        // the pool.
        newPlayer.PlayerId = playerId;
        m_PlayerDataList.Add(newPlayer);
        return true;

    }

    /// <summary>
    /// 获取当前本地玩家数据
    /// </summary>
    public PlayerData GetLocalPlayerData()
    {
        foreach (PlayerData data in m_PlayerDataList)
        {
            if (data.IsMaster)
                return data;
        }
        // When no entry has IsMaster set, returns a fresh default PlayerData that is not added to
        // the list.
        return new PlayerData();
    }

    public bool AddPlayer(PlayerData newPlayer, uint playerId,bool isLocalUser)
    {
        //判断列表中是否有此玩家信息
        foreach (PlayerData data in m_PlayerDataList)
        {
            if (data.peerID == newPlayer.peerID)
            {
                return false;
            }
        }
        newPlayer.PlayerId = playerId;
        // Setting IsMaster makes this the entry that GetLocalPlayerData and GetPeerId return,
        // unless an earlier entry is also marked.
        newPlayer.IsMaster = isLocalUser;
        m_PlayerDataList.Add(newPlayer);
        return true;
    }
    public void RemovePlayer(string peerId)
    {
        foreach (PlayerData data in m_PlayerDataList)
        {
            if (data.peerID == peerId)
            {
                // Returns right after removing, so enumeration never continues over the changed
                // list.
                m_PlayerDataList.Remove(data);
                return;
            }
        }
    }

    public string GetPeerId()
    {
        foreach (PlayerData data in m_PlayerDataList)
        {
            if (data.IsMaster)
                return data.peerID;
        }
        return string.Empty;
    }

    /// <summary>
    /// 按照玩家信息移除玩家 
    /// </summary>
    public bool RemovePlayer(ref PlayerData newPlayer)
    {
        foreach (PlayerData data in m_PlayerDataList)
        {
            if (data.peerID == newPlayer.peerID)
            {
                m_PlayerDataList.Remove(data);
                return true;
            }
        }
        return false;
    }

    public bool GetPlayerData(ulong playerId, ref PlayerData data)
    {
        // The ulong argument is compared with the uint PlayerId, so a value above uint.MaxValue
        // never matches. On a miss, data is left unchanged.
        foreach (PlayerData cData in m_PlayerDataList)
        {
            if (cData.PlayerId == playerId)
            {
                data = cData;
                return true;
            }
        }
        return false;
    }

    public bool GetPlayerData(string peerID, ref PlayerData data)
    {
        foreach (PlayerData cData in m_PlayerDataList)
        {
            if (cData.peerID == peerID)
            {
                data = cData;
                return true;
            }
        }
        return false;
    }

    public uint GetPlayerId(string peerID)
    {
        foreach (PlayerData cData in m_PlayerDataList)
        {
            if (cData.peerID == peerID)
            {
                return cData.PlayerId;
            }
        }

        // uint.MaxValue signals an unknown peerID.
        return uint.MaxValue;
    }

    public void RemoveSelf()
    {
        // Only the first IsMaster entry is removed.
        foreach (PlayerData data in m_PlayerDataList)
        {
            if (data.IsMaster)
            {
                m_PlayerDataList.Remove(data);
                return;
            }
        }
    }
    public void RemoveAllPlayers()
    {
        if (m_PlayerDataList != null)
        {
            m_PlayerDataList.Clear();
        }
    }
}
