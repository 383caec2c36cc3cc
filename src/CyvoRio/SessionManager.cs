/*
 * Keeps the client's network sessions, one ISession per peer id, and turns local-network events
 * into protocol messages handed to NetHandlerRegistry.ProcessMsg. Becoming available and opening a
 * session both require a display name of the form name_-deviceid. serverDeviceIdToPeers maps each
 * device id to its latest peer id, so a device that reappears under a new id replaces the old one.
 * Outgoing traffic goes out per session, with car and monster movement sent with the reliable flag
 * off, and EndSend and EndUnrelieableSend are passed on to every session. Incoming bytes are
 * decoded in OnReceiveBytes and dispatched only for peers that have a session.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RaceProtocol;
using Google.ProtocolBuffers;
using RaceTrack;

namespace CyvoRio
{
    /// <summary>
    /// 客户端与服务器连接的通讯单元
    /// </summary>
    public class SessionManager : ISessionManager
    {

        public static long sendedSize = 0;
        /// <summary>
        /// Running total of the recvLen values passed to OnReceiveBytes; it is shared by all
        /// instances and reset by Clear.
        /// </summary>
        public static int recvSize = 0;

        //Dictionary<DeviceID, PeerID>
        //对端设备的deviceId到客户端PeerID之间映射（因为db3同步（设备id与clientid相同）网络不稳定会反复断开重连，导致deviceid与peerid到映射发生变动）
        public Dictionary<string, string> serverDeviceIdToPeers = new Dictionary<string, string>();

        //Dictionary<PeerID, ISession>  //现在不存在了客户端的peerid都为"Server"
        private Dictionary<string, ISession> sessionsList = new Dictionary<string, ISession>();

        /// <summary>
        /// 结束当前游戏状态
        /// </summary>
        public void NetworkAllDisable()
        {
            // With live sessions, each peer gets a disconnect message, reusing the one built
            // message, and the list is then emptied; serverDeviceIdToPeers is left as it is.
            if (sessionsList.Count > 0)
            {
                Debug.Log("sessionsList NetworkAllDisable");
                Dictionary<string, ISession>.Enumerator enumerator = sessionsList.GetEnumerator();
                RaceProtocol.MsgOnPeerDisconnect rep = RaceProtocol.MsgOnPeerDisconnect.CreateBuilder().Build();
                while (enumerator.MoveNext())
                {
                    NetHandlerRegistry.Instance.ProcessMsg(enumerator.Current.Key, rep);
                }

                sessionsList.Clear();
            }
            else
            {
                //没有Session，直接通知本地网络
                RaceProtocol.MsgNetworkAllDisable msg = RaceProtocol.MsgNetworkAllDisable.CreateBuilder().Build();
                NetHandlerRegistry.Instance.ProcessMsg(null, msg);
            }
        }

        public void PeerBecameAvailable(string peerID)
        {
            String deviceid = null;
            string displayName = GetDisplayName(peerID, ref deviceid);
            // A peer whose name lacks the name_-deviceid form is ignored and no message is
            // dispatched.
            if (displayName == null)
                return;
            // GetDisplayName only returns a name together with a non-empty device id, so the Add
            // below always gets a key.
            if ((deviceid != null) && serverDeviceIdToPeers.ContainsKey(deviceid))
            {
                //踢掉重复进入
                String oldpeerid = serverDeviceIdToPeers[deviceid];
                // Example: device dev1, mapped to peer p1, reappears as p2; p1 is reported
                // unavailable, then dev1 is mapped to p2 and p2 is reported available.
                serverDeviceIdToPeers.Remove(deviceid);
                RaceProtocol.MsgPeerBecameUnavailable repm = RaceProtocol.MsgPeerBecameUnavailable.CreateBuilder().Build();
                NetHandlerRegistry.Instance.ProcessMsg(oldpeerid, repm);
            }
            serverDeviceIdToPeers.Add(deviceid, peerID);
            RaceProtocol.MsgPeerBecameAvailable rep = RaceProtocol.MsgPeerBecameAvailable.CreateBuilder().
                SetPeerDisplayName(displayName).
                Build();
            NetHandlerRegistry.Instance.ProcessMsg(peerID, rep);
        }

        public void PeerBecameUnavailable(string peerID)
        {
            RaceProtocol.MsgPeerBecameUnavailable rep = RaceProtocol.MsgPeerBecameUnavailable.CreateBuilder().Build();
            NetHandlerRegistry.Instance.ProcessMsg(peerID, rep);
        }

        public ISession OnCreateSession(string peerID)
        {
            Debug.Log("sessionsList onConnected peerID=" + peerID);

            // A second connect for a peer id that already has a session returns null and
            // dispatches nothing; a malformed display name does the same.
            if (sessionsList.ContainsKey(peerID))
            {
                return null;
            }

            String deviceid = null;
            string displayName = GetDisplayName(peerID, ref deviceid);
            if (displayName == null)
                return null;

            ISession newS = new Session();
            newS.SetPeerID(peerID);
            newS.SetPeerName(displayName);

            // The session is stored before MsgOnPeerConnected is dispatched, so
            // FindSessionByPeerId already finds it while that message is handled.
            sessionsList.Add(peerID, newS);

            RaceProtocol.MsgOnPeerConnected rep = RaceProtocol.MsgOnPeerConnected.CreateBuilder().
               SetPeerDisplayName(displayName).
               Build();
            NetHandlerRegistry.Instance.ProcessMsg(peerID, rep);
            return newS;
        }

        public void OnDisconnectSession(string peerID)
        {
            // Unknown peer ids are ignored; for known ones the disconnect message is dispatched
            // before removal, so the session is still listed while it is handled.
            if (sessionsList.ContainsKey(peerID))
            {
                Debug.Log("sessionsList onDisconnect peerID=" + peerID);
                String deviceid = null;
                string displayName = GetDisplayName(peerID, ref deviceid);
                RaceProtocol.MsgOnPeerDisconnect rep = RaceProtocol.MsgOnPeerDisconnect.CreateBuilder().Build();
                NetHandlerRegistry.Instance.ProcessMsg(peerID, rep);

                sessionsList.Remove(peerID);
            }
        }

        public void OnCannotConnected(string peerID)
        {
            RaceProtocol.MsgCannotConnected rep = RaceProtocol.MsgCannotConnected.CreateBuilder().Build();
            NetHandlerRegistry.Instance.ProcessMsg(peerID, rep);
        }

        //获取PeerDisplayname对应到player.cfg上的playername
        private string GetDisplayName(string peerID, ref string deviceid)
        {
            //字符串中第一个"_-"前为displayname，后续内容为设备id
            string name = LocalNetFactory.Instance.LocalNet.GetDisplayName(peerID);
            // IndexOf finds the first separator, so later ones stay in the device id: "a_-b_-c"
            // gives name "a" and device "b_-c", and "a_-" gives an empty device id and returns
            // null.
            int ispo = name.IndexOf("_-");
            if (ispo < 0)
            {
                deviceid = null;
                return null;
            }
            string displayName = name.Substring(0, ispo);
            deviceid = name.Substring(ispo + "_-".Length);//实际上deviceid与java里的deviceid值并不相同；考虑到网络稳定性，认为peerid除去“_-”标识分隔的第一个部分（displayname）的剩余部分即为devicedid（没有保护字符串格式的安全检查，会导致后续的一些异常产生）
            if (deviceid.Length == 0)
            {
                deviceid = null;
                return null;
            }
            Debug.Log("get displayername=" + displayName + " deviceid=" + deviceid);
            return displayName;
        }

        public void SendMonstersMoveList()
        {
            // Each monster's movement message is built once and sent only to peers whose car can
            // see it.
            foreach (IMonster e in RaceWorld.Instance.Monsters)
            {
                if (!e.ShouldSendMovementInfo)
                    continue;
                RaceProtocol.MsgMonsterMovement.Builder movementBuilder = RaceProtocol.MsgMonsterMovement.CreateBuilder();
                // World x and z become protocol X and Y, and world y becomes height H; velocity x
                // and y go to Vx and Vy, with Vh fixed at 0.
                movementBuilder.SetX(e.Position.x).SetY(e.Position.z); movementBuilder.SetH(e.Position.y);
                movementBuilder.SetVx(e.Vel.x).SetVy(e.Vel.y).SetVh(0f);
                movementBuilder.SetRotAngle(e.RotAngle);
                movementBuilder.SetIndex(e.IndexInScene);
                RaceProtocol.MsgMonsterMovement monsterMoveMsg = movementBuilder.Build();
                foreach (KeyValuePair<string, ISession> entry in sessionsList)
                {
                    bool objectInSight = false;
                    uint peerPlayerId = GameDataManager.Instance.GetPlayerId(entry.Key);
                    // uint.MaxValue means the peer has no player id, so nothing is sent to it.
                    if (peerPlayerId != uint.MaxValue)
                    {
                        Car curPlayerCar = CarManager.Instance.GetCar((int)peerPlayerId);
                        if (curPlayerCar != null)
                        {
                            //根据现有需求，需要一个大的视野范围：后视镜视野范围
                            Vector3 monsterPos = e.Position;
                            Vector3 carPos = curPlayerCar.GetPosition();
                            Vector3 carForward = curPlayerCar.GetForwardGlobal();
                            // Sight is tested from a point 5 units behind the car along its
                            // forward vector; a car at exactly the origin is treated as seeing
                            // nothing.
                            Vector3 carCameraPos = carPos - 5 * carForward;
                            if (Vector3.zero != carPos)
                                objectInSight = Utility.ObjectInSight(carCameraPos, monsterPos, carForward);
                        }
                    }
                    if (objectInSight)
                    {
                        // This method makes no flush call of its own, unlike SendCarsMoves.
                        entry.Value.Send(monsterMoveMsg, false);
                    }
                }
            }
        }

        public void SendCarsMoves()
        {
            NetMod mode = LocalNetFactory.Instance.LocalNet.NetMode;
            foreach (KeyValuePair<string, ISession> entry in sessionsList)
            {
                uint peerPlayerId = GameDataManager.Instance.GetPlayerId(entry.Key);
                //send to connector’s all players’ additive infomation
                foreach (Car car in CarManager.Instance.Cars)
                {
                    // Example: as server, with peer A on player 1, peer B on player 2 and cars 0
                    // to 2, A receives cars 0 and 2 and B receives 0 and 1. As client, each
                    // session receives only the hero cars.
                    if (  //send to server every players’ additive infomation
                        (mode == NetMod.NetClient && car.isHero) ||
                        //send to client all other players’ additive infomation except itself
                        (mode == NetMod.NetServer && car.ID != peerPlayerId)
                        )
                    {
                        Vector3 pos = car.GetPosition();
                        Vector3 euler = car.GetRotation().eulerAngles;
                        Vector3 vec = car.GetVecGlobal();

                        RaceProtocol.MsgPlayerData2.Builder data2_builder = RaceProtocol.MsgPlayerData2.CreateBuilder();
                        data2_builder.SetPlayerId(car.ID);
                        data2_builder.SetPosX(pos.x);
                        data2_builder.SetPosY(pos.y);
                        data2_builder.SetPosZ(pos.z);
                        data2_builder.SetEulerX(euler.x);
                        data2_builder.SetEulerY(euler.y);
                        data2_builder.SetEulerZ(euler.z);
                        data2_builder.SetVecX(vec.x);
                        data2_builder.SetVecY(vec.y);
                        data2_builder.SetVecZ(vec.z);
                        data2_builder.SetCarState((int)car.carState);

                        Vector3 accelate = car.vehicle.GetAccelate();
                        Vector3 wecLocal = car.vehicle.GetWecLocal();
                        data2_builder.Ax = accelate.x;
                        data2_builder.Ay = accelate.y;
                        data2_builder.Az = accelate.z;
                        data2_builder.Wy = wecLocal.y;

                        RaceProtocol.MsgPlayerData2 data2 = data2_builder.Build();
                        entry.Value.Send(data2, false);
                    }
                }
            }
            // Once every session has its messages queued, the unreliable sends are ended through
            // the session manager that LocalNet exposes.
            LocalNetFactory.Instance.LocalNet.SessionManager.EndUnrelieableSend();
        }

        public bool BroadCastMsgPacket(IMessageLite msg, bool reliable)
        {
            Dictionary<string, ISession>.Enumerator enumerator = sessionsList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.Send(msg, reliable);
            }

            // Always returns true; the result carries no send status.
            return true;
        } 

        public bool BroadCastMsgPacketExcept(IMessageLite message, string excludedPeerId, bool reliable)
        {
            Dictionary<string, ISession>.Enumerator enumerator = sessionsList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // Peer ids are compared as strings with ordinal equality; every other session is
                // sent the message.
                if(enumerator.Current.Key != excludedPeerId)
                    enumerator.Current.Value.Send(message, reliable);
            }

            return true;
        }

        public void EndSend()
        {
            Dictionary<string, ISession>.Enumerator enumerator = sessionsList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.EndSend();
            }
        }

        public void EndUnrelieableSend()
		{
			Dictionary<string, ISession>.Enumerator enumerator = this.sessionsList.GetEnumerator();
			while (enumerator.MoveNext())
			{
				enumerator.Current.Value.EndUnreliableSend();
			}
		}

        public ISession FindSessionByPeerId(string peerId)
        {
            // The dictionary indexer throws KeyNotFoundException for a peer id without a session
            // rather than returning null.
            return sessionsList[peerId];
        }

        public void OnReceiveBytes(string peerId, byte[] buff, int index, int recvLen)
        {
            recvSize += recvLen;
            // loopTime caps a call at 50 passes; bytes left after that are not decoded in this
            // call.
            int loopTime = 0;

            int head = index;
            // head is compared with recvLen, so recvLen serves as the end offset in buff up to
            // which Decode reads.
            while (head < recvLen && loopTime < 50)
            {
                loopTime++;
                MsgHead msgHead = null;
                IMessageLite msg = null;
                try
                {
                    int nReadBytes = ProtoCodec.Decode(buff, head, recvLen, ref msgHead, ref msg);
                    // Decode returns the number of bytes it consumed; zero or less ends the loop
                    // and leaves the rest of the buffer unread.
                    if (nReadBytes <= 0)
                    {
                        break;
                    }
                    else
                    {
                        head += nReadBytes;
                    }
                }
                catch (System.Exception ex)
                {
                    // After an exception head stays where it was, so the loop retries the same
                    // offset until the 50-pass cap is reached.
                    Debug.Log(ex);
                }
                if (msgHead != null && msg != null)
                {
                    Debug.Log("recv " + msgHead.MsgTypeName + " from " + peerId);
                    if (msg is MsgUseProp)
                    {
                        MsgUseProp propMsg = msg as MsgUseProp;
                        Debug.Log("recv MsgUseProp carid=" + propMsg.CarID + " propType=" + propMsg.PropType);
                    }
                    // Messages from a peer id with no session are logged and dropped.
                    if (sessionsList.ContainsKey(peerId))
                    {
                        NetHandlerRegistry.Instance.ProcessMsg(peerId, msg);
                    }
                    else//若是出现局部字符串检测错误，会导致后续处理不完整
                    {
                        Debug.Log("recv msg=" + msgHead.MsgTypeName +", but sessionList find null:" + peerId);
                    }
                }
            }//while
        }

        public string[] GetConnectedPeers()
        {
            // The array holds the peer ids in the dictionary's enumeration order.
            string[] players = new string[sessionsList.Count];
            int count = 0;
            Dictionary<string, ISession>.Enumerator enumerator = sessionsList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                players[count] = enumerator.Current.Key;
                count++;
            }
            return players;
        }

        public void Clear()
        {
            // Unlike NetworkAllDisable, this dispatches nothing; it also resets both byte counters
            // and the device map.
            sessionsList.Clear();
            sendedSize = 0;
            recvSize = 0;
            serverDeviceIdToPeers.Clear();
        }
    }
}
