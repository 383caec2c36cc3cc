/*
 * Round-trips messages through the two frame codecs, ProtoCodec for LAN peers and
 * MyTcpClientProtoCodec for the score server, and checks that short or altered frames decode to -1
 * with no message. Each test registers a handler for its message type with NetHandlerRegistry
 * before encoding or decoding.
 */
using CyvoRio;
using Google.ProtocolBuffers;
using RaceProtocol;
using Xunit;

public class ProtocolTests
{
    private static void OnJoinResp(string peerId, MsgPlayerJoinResp m)
    {
    }

    private static void OnSaveScoreAck(string peerId, SaveScoreAck m)
    {
    }

    private static MsgPlayer Player(string peerId, int id)
    {
        return MsgPlayer.CreateBuilder().SetPeerId(peerId).SetName("n" + id).SetRoleType(3001).SetCarType(2001)
            .SetPlayerId(id).SetStartPosition(id + 1).Build();
    }

    private static MsgPlayerJoinResp JoinResp()
    {
        MsgNotifyPlayerList.Builder list = MsgNotifyPlayerList.CreateBuilder();
        list.AddPlayerList(Player("host_-abc", 0));
        list.AddPlayerList(Player("client_-def", -1));
        // Edge values on purpose: a non-ASCII peer id, int.MinValue and -1 ids, a negative result,
        // a nested track and mode, and a two-player list.
        return MsgPlayerJoinResp.CreateBuilder().SetPeerId("玩家_-x").SetPlayerId(int.MinValue).SetStartPosition(3).SetResult(-2)
            .SetTrackMode(MsgTrackAndModeSelected.CreateBuilder().SetTrackId(1104).SetGameMode(1))
            .SetPlayerlist(list).Build();
    }

    [Fact]
    public void LanFrameCarriesAMessageThereAndBack()
    {
        NetHandlerRegistry.Instance.RegistHandler<MsgPlayerJoinResp>(OnJoinResp);
        MsgPlayerJoinResp sent = JoinResp();
        byte[] buff = new byte[1024];
        // Encoding at offset 5 and decoding from that same offset must report the full frame
        // length, so the offset is honoured on both sides.
        int len = ProtoCodec.Encode(sent, buff, 5);
        Assert.True(len > 0);

        MsgHead head = null;
        IMessageLite got = null;
        Assert.Equal(len, ProtoCodec.Decode(buff, 5, len, ref head, ref got));
        Assert.Equal("MsgPlayerJoinResp", head.MsgTypeName);
        Assert.Equal(sent, got);
        Assert.Equal(2, ((MsgPlayerJoinResp)got).Playerlist.PlayerListCount);
    }

    [Fact]
    public void LanDecoderRefusesShortAndCorruptFrames()
    {
        NetHandlerRegistry.Instance.RegistHandler<MsgPlayerJoinResp>(OnJoinResp);
        byte[] buff = new byte[1024];
        int len = ProtoCodec.Encode(JoinResp(), buff, 0);
        MsgHead head = null;
        IMessageLite got = null;
        // One byte short of the frame gives -1.
        Assert.Equal(-1, ProtoCodec.Decode(buff, 0, len - 1, ref head, ref got));
        // A single flipped byte inside the frame must also be refused, leaving got null.
        buff[8] ^= 0x55;
        Assert.Equal(-1, ProtoCodec.Decode(buff, 0, len, ref head, ref got));
        Assert.Null(got);
        // An 8-byte buffer cannot hold the frame, so Encode reports -1 rather than writing part of
        // it.
        Assert.Equal(-1, ProtoCodec.Encode(JoinResp(), new byte[8], 0));
    }

    [Fact]
    public void ScoreServerFrameCarriesTheDeviceAndTheMessage()
    {
        NetHandlerRegistry.Instance.RegistHandler<SaveScoreAck>(OnSaveScoreAck);
        SaveScoreAck sent = SaveScoreAck.CreateBuilder().SetSucceed(true)
            .SetSavedScore(SavedScore.CreateBuilder().SetMode(1).SetTrack(4).SetTime(4000000000).SetScore(uint.MaxValue)).Build();
        byte[] buff = new byte[512];
        int len = MyTcpClientProtoCodec.Encode(sent, buff, 0);
        MsgHead head = null;
        IMessageLite got = null;
        Assert.Equal(len, MyTcpClientProtoCodec.Decode(buff, 0, len, ref head, ref got));
        // This codec stamps the device identifier into the header.
        Assert.Equal(UnityEngine.SystemInfo.deviceUniqueIdentifier, head.DeviceId);
        Assert.Equal(sent, got);

        // Flipping one byte in this frame must make Decode refuse it as well.
        buff[9] ^= 0x21;
        got = null;
        Assert.Equal(-1, MyTcpClientProtoCodec.Decode(buff, 0, len, ref head, ref got));
        Assert.Null(got);
    }
}
