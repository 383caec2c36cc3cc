/*
 * Tracks the room the local player is in, using one lazily created shared instance. It holds the
 * room's data and a map of the room's members keyed by player id. Members are upserted, updated
 * only if present, removed by id or cleared, and the live map is handed back to readers.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameRoomData
{
    private static GameRoomData instance;
    private RoomData m_RoomData = new RoomData();

    //Select channel and room data.
    private Dictionary<uint, RoomMemberData> m_MemberList = new Dictionary<uint, RoomMemberData>();
    public static GameRoomData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameRoomData();
            }
            return instance;
        }
    }
    public RoomData RoomData
    {
        get
        {
            return m_RoomData;
        }
        set
        {
            m_RoomData = value;
        }
    }
    public ushort CurrentRoomId
    {
        get
        {
            return m_RoomData.RoomId;
        }
        set
        {
            // Writes straight into the stored room data, so a later RoomData assignment replaces
            // this id as well.
            m_RoomData.RoomId = value;
        }
    }
    //Select channel and room data. ---------------------------//
    public void AddMember(RoomMemberData _MemberInfo)
    {
        if (m_MemberList.ContainsKey(_MemberInfo.PlayerId))
        {
            m_MemberList[_MemberInfo.PlayerId] = _MemberInfo;
        }
        else
        {
            m_MemberList.Add(_MemberInfo.PlayerId, _MemberInfo);
        }
    }

    public void RemoveAllMembers()
    {
        m_MemberList.Clear();
    }

    /// <summary>
    /// Unlike AddMember, this ignores an unknown player id rather than adding it.
    /// </summary>
    public void UpdateMemberInfo(RoomMemberData _MemberInfo)
    {
        if (m_MemberList.ContainsKey(_MemberInfo.PlayerId))
        {
            m_MemberList[_MemberInfo.PlayerId] = _MemberInfo;
        }
    }

    public void RemoveMember(uint userId)
    {
        if (m_MemberList.ContainsKey(userId))
        {
            m_MemberList.Remove(userId);
        }
    }

    /// <summary>
    /// Returns the live map, so a caller's changes alter the room's member list.
    /// </summary>
    public Dictionary<uint, RoomMemberData> GetMemberList()
    {
        return m_MemberList;
    }
}
