/*
 * Holds lobby data in one lazily created shared instance: a channel list and, for each channel
 * byte, a map from room id to room data. InitData seeds both once from built-in sample lists
 * through AddChannelDataList and AddRoomData. Later calls return early because the room map is
 * already non-empty. Rooms are filed under whichever channel CurrentChannel names when they are
 * added, so set it before adding. Readers copy the channels into their own list, or get back a
 * room map or a single room.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameHallData
{
    /// <summary>
    /// CurrentChannel decides which channel key AddRoomData writes into. It starts at 0.
    /// </summary>
    private byte m_CurrentChannel = 0;
    private byte m_CurrentRaceType = 0;

    //-----------------------------------------------------------------------
    private static GameHallData instance;
    /// <summary>
    /// Created on first access and never reset, so the data lives for the whole run.
    /// </summary>
    public static GameHallData Instance
    {
        get { 
            if (instance == null)
            {
                instance = new GameHallData();
            }
            return instance; 
        }
    }
    // []Game hall data -----------------------------------------//
    private ArrayList _channelList = new ArrayList();
    /// <summary>
    /// The outer key is a channel byte and the inner key is a room id. Each room id appears at most
    /// once per channel.
    /// </summary>
    private Dictionary<byte, Dictionary<ushort, RoomData> > _hallDictionary = new Dictionary<byte, Dictionary<ushort, RoomData> >();

    //---------------------------------------------------------------//
    public byte CurrentChannel
    {
        get
        {
            return m_CurrentChannel;
        }
        set
        {
            m_CurrentChannel = value;
        }
    }
    public byte CurrentRaceType
    {
        get
        {
            return m_CurrentRaceType;
        }
        set
        {
            m_CurrentRaceType = value;
        }
    }

    /// <summary>
    /// Builds a fixed sample list of rooms 1000 to 1013 by refilling one item and adding it after
    /// each fill. Racing types are 1 or 3, and rooms 1007 and 1009 have an empty password.
    /// </summary>
    public ArrayList CreateRoomDataList()
    {
        ArrayList roomList = new ArrayList();
        RoomData item = new RoomData();
        item.RoomId = 1000;
        item.RoomName = "room name 1000";
        item.MaxMembers = 8;
        item.CurMembers = 4;
        item.Password = "1234";
        item.RacingType = 1;
        roomList.Add(item);
        item.RoomId = 1001;
        item.RoomName = "room name 1001";
        item.MaxMembers = 6;
        item.CurMembers = 4;
        item.Password = "1234";
        item.RacingType = 3;
        roomList.Add(item);
        item.RoomId = 1002;
        item.RoomName = "room name 1002";
        item.MaxMembers = 5;
        item.CurMembers = 2;
        item.Password = "1234";
        item.RacingType = 1;
        roomList.Add(item);
        item.RoomId = 1003;
        item.RoomName = "room name 1003";
        item.MaxMembers = 8;
        item.CurMembers = 4;
        item.Password = "1234";
        item.RacingType = 3;
        roomList.Add(item);
        item.RoomId = 1004;
        item.RoomName = "room name 1004";
        item.MaxMembers = 7;
        item.CurMembers = 3;
        item.Password = "1234";
        item.RacingType = 3;
        roomList.Add(item);
        item.RoomId = 1005;
        item.RoomName = "room name 1005";
        item.MaxMembers = 8;
        item.CurMembers = 5;
        item.Password = "1234";
        item.RacingType = 1;
        roomList.Add(item);
        item.RoomId = 1006;
        item.RoomName = "room name 1006";
        item.MaxMembers = 6;
        item.CurMembers = 1;
        item.Password = "1234";
        item.RacingType = 3;
        roomList.Add(item);
        item.RoomId = 1007;
        item.RoomName = "room name 1007";
        item.MaxMembers = 6;
        item.CurMembers = 3;
        item.Password = "";
        item.RacingType = 1;
        roomList.Add(item);
        item.RoomId = 1008;
        item.RoomName = "room name 1008";
        item.MaxMembers = 5;
        item.CurMembers = 4;
        item.Password = "1234";
        item.RacingType = 3;
        roomList.Add(item);
        item.RoomId = 1009;
        item.RoomName = "room name 1009";
        item.MaxMembers = 7;
        item.CurMembers = 2;
        item.Password = "";
        item.RacingType = 3;
        roomList.Add(item);
        item.RoomId = 1010;
        item.RoomName = "room name 1010";
        item.MaxMembers = 6;
        item.CurMembers = 3;
        item.Password = "1234";
        item.RacingType = 3;
        roomList.Add(item);
        item.RoomId = 1011;
        item.RoomName = "room name 1011";
        item.MaxMembers = 5;
        item.CurMembers = 3;
        item.Password = "1234";
        item.RacingType = 1;
        roomList.Add(item);
        item.RoomId = 1012;
        item.RoomName = "room name 1012";
        item.MaxMembers = 4;
        item.CurMembers = 4;
        item.Password = "1234";
        item.RacingType = 1;
        roomList.Add(item);
        item.RoomId = 1013;
        item.RoomName = "room name 1013";
        item.MaxMembers = 5;
        item.CurMembers = 2;
        item.Password = "1234";
        item.RacingType = 1;
        roomList.Add(item);

        return roomList;
    }

    /// <summary>
    /// Builds a fixed sample list of ten members, each with EnterTime taken from Time.time. Only
    /// the first has IsLord 1, and only the ids ending 09 and 11 have IsReady 1. InitData does not
    /// use this list.
    /// </summary>
    public ArrayList CreateRoomMemberList()
    {
        ArrayList memberList = new ArrayList();
        RoomMemberData item = new RoomMemberData();
        item.EnterTime = Time.time;
        item.IsLord = 1;
        item.IsReady = 0;
        item.IsLocal = 0;
        item.PlayerId = 20101201;
        memberList.Add(item);
        item.EnterTime = Time.time;
        item.IsLord = 0;
        item.IsReady = 0;
        item.IsLocal = 0;
        item.PlayerId = 20101202;
        memberList.Add(item);
        item.EnterTime = Time.time;
        item.IsLord = 0;
        item.IsReady = 0;
        item.IsLocal = 0;
        item.PlayerId = 20101203;
        memberList.Add(item);
        item.EnterTime = Time.time;
        item.IsLord = 0;
        item.IsReady = 0;
        item.IsLocal = 0;
        item.PlayerId = 20101204;
        memberList.Add(item);
        item.EnterTime = Time.time;
        item.IsLord = 0;
        item.IsReady = 0;
        item.IsLocal = 0;
        item.PlayerId = 20101205;
        memberList.Add(item);
        item.EnterTime = Time.time;
        item.IsLord = 0;
        item.IsLocal = 0;
        item.IsReady = 0;
        item.PlayerId = 20101207;
        memberList.Add(item);
        item.EnterTime = Time.time;
        item.IsLord = 0;
        item.IsLocal = 0;
        item.IsReady = 0;
        item.PlayerId = 20101208;
        memberList.Add(item);
        item.EnterTime = Time.time;
        item.IsLord = 0;
        item.IsLocal = 0;
        item.IsReady = 1;
        item.PlayerId = 20101209;
        memberList.Add(item);
        item.EnterTime = Time.time;
        item.IsLord = 0;
        item.IsLocal = 0;
        item.IsReady = 0;
        item.PlayerId = 20101210;
        memberList.Add(item);
        item.EnterTime = Time.time;
        item.IsLord = 0;
        item.IsLocal = 0;
        item.IsReady = 1;
        item.PlayerId = 20101211;
        memberList.Add(item);
        return memberList;
    }

    /// <summary>
    /// The channel entries are boxed int values 0 and 1, so code that unboxes them must cast to
    /// int, not byte.
    /// </summary>
    public ArrayList CreateChannelDataList()
    {
        ArrayList channelList = new ArrayList();
        channelList.Add(0);
        channelList.Add(1);
        return channelList;
    }

    public void InitData()
    {
        // Any room already present makes the whole call a no-op, and that includes the channel
        // list.
        if (_hallDictionary.Count > 0)
        {
            return;
        }
        ArrayList channelList = new ArrayList();
        channelList = CreateChannelDataList();
        // Replaces any existing channel list rather than appending to it.
        AddChannelDataList(channelList);

        ArrayList roomList = new ArrayList();
        roomList = CreateRoomDataList();
        // With CurrentChannel at its default 0, every sample room lands under channel key 0.
        foreach (RoomData newRoom in roomList)
        {
            AddRoomData(newRoom);
        }
    }

	// Write All Game Hall data ---------------------------------------//
    public void AddChannelDataList(ArrayList _dataList)
    {
		// Clearing first makes the stored list always equal the latest input.
		_channelList.Clear();
		_channelList.AddRange(_dataList);
    }

    public void AddRoomData(RoomData roomData)
    {
        // The channel comes from CurrentChannel, not from the room. For example, rooms added while
        // it is 1 are found only by GetGameRooms(1, ...).
        byte _level = m_CurrentChannel;
        if (!_hallDictionary.ContainsKey(_level))
        {
            Dictionary<ushort, RoomData> _roomDic = new Dictionary<ushort, RoomData>();
            _roomDic.Add(roomData.RoomId, roomData);
            _hallDictionary.Add(_level, _roomDic);
        }
        else
        {
            Dictionary<ushort, RoomData> _roomDic = _hallDictionary[_level];
            // An existing room id is overwritten, so adding the same id twice keeps the later
            // data.
            if (_roomDic.ContainsKey(roomData.RoomId))
            {
                _roomDic[roomData.RoomId] = roomData;
            }
            else
            {
                _roomDic.Add(roomData.RoomId, roomData);
            }
        }
    }

	// Read All Game Hall data ---------------------------------------//
    public int GetGameChannels(ArrayList channelList)
    {
		// Fills the caller's list in place, discarding what it held, and returns the channel
		// count, e.g. 2 after InitData.
		channelList.Clear();
		channelList.AddRange(_channelList);
		return channelList.Count;
	}

    /// <summary>
    /// When the channel exists, returns the stored inner map itself, so the caller's edits change
    /// hall data. An unknown channel gets a fresh empty map that is not stored.
    /// </summary>
    public Dictionary<ushort, RoomData> GetGameRooms(byte level, int page, int count)
    {
        if (_hallDictionary.ContainsKey(level))
        {
            return (Dictionary<ushort, RoomData>)_hallDictionary[level];
        }
        else
        {
            return new Dictionary<ushort, RoomData>();
        }
    }

    public RoomData GetGameRoomData(byte level, ushort roomId)
    {
        if (_hallDictionary.ContainsKey(level))
        {
            Dictionary<ushort, RoomData> _roomDic = _hallDictionary[level];
            if (_roomDic.ContainsKey(roomId))
            {
                return _roomDic[roomId];
            }
        }

        // A missing channel or room yields a new default RoomData rather than null. Callers must
        // check its fields to tell it apart from a real room.
        return new RoomData();
    }

}
