/*
 * Defines the data records for game channels, player states, room errors, rankings, reputation,
 * users, room members and rooms. Many flags, such as lord, local, ready and master, are stored as
 * bytes rather than bools. RoomData keeps its members in an untyped ArrayList.
 */
using System;
using System.Collections;
using Google.ProtocolBuffers;
using CyvoRio;

using UnityEngine;


/// <summary>
/// MaxChannel is 6, one past MasterChannel, so it counts the channel values and is not a channel
/// itself.
/// </summary>
public enum GameChannelType
{
    Demo = 0,
    NewPlayerChannel = 1,
    PrimaryChannel = 2,
    IntermediateChannel = 3,
    AdvancedChannel = 4,
    MasterChannel = 5,
    MaxChannel = 6,
};

/// <summary>
/// STATE_NONE is -1; real states run from 0 to 9.
/// </summary>
public enum PlayerState
{
    STATE_NONE = -1,
    STATE_IDEL = 0,
    STATE_LEFT_LEAN = 1,
    STATE_RIGHT_LEAN = 2,
    STATE_SHIFT = 3,
    STATE_CTRL = 4,
    STATE_TURN_DOWN = 5,
    STATE_ACC = 6,
    STATE_ByHit = 7,
    STATE_ONLYPLAY = 8,
    STATE_WIN = 9,
};

public enum RoomErrorCode
{
    FullSize = 0,
    WrongPassword = 1,
    NotExist = 2,
};

public struct PlayerData2
{
    public uint PlayerId;
    public Vector3 vPos;
    public Vector3 vDir;
    public Vector3 vVec;
};

public struct RankData
{
    public uint PlayerId;
    public byte Ranking;
};

public struct RankInfo
{
    public uint PlayerId;
    public string PlayerName;
    public byte IsMaster;
    public byte Ranking;
    public uint TeamId;
};

public struct ReputationData
{
    public uint playerId;
    public uint level;
    public uint coin;
};

public struct UserInfo
{
    public uint UserId;
    public string UserName;
    public ushort roleType;
    public uint Birthday;
    public byte VipFlag;
    public uint Level;
    public ushort CarId;
};

public struct RoomMemberData
{
    public byte Index;
    public uint PlayerId;
    public byte IsLord;
    /// <summary>
    /// IsLord, IsLocal and IsReady are byte flags, so tests compare against numbers instead of
    /// reading a bool.
    /// </summary>
    public byte IsLocal;
    public float EnterTime;
    public byte IsReady;
    public UserInfo UserData;
};

public struct RoomData
{
    public ushort RoomId;
    public string RoomName;
    /// <summary>
    /// A byte, not the RacingType enum, so the race type is kept as a raw number and needs a cast
    /// to compare with the enum.
    /// </summary>
    public byte RacingType;
    public byte MaxMembers;
    public byte CurMembers;
    public ushort MapId;
    public string Password;
    /// <summary>
    /// Untyped ArrayList, so items come back as object and must be cast before use.
    /// </summary>
    public ArrayList MemberList;
};
