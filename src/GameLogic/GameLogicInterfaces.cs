/*
 * Extends the framework's IModule with a login module and a resource module, and lists the packet
 * event codes.
 */
using FrameWork;

namespace GameLogic
{
    public interface ILoginModule : IModule
    {
        /// <summary>
        /// Login has two overloads, one keyed by a numeric user id and one by an email, each with a
        /// password; LoginSession takes a raw byte session instead.
        /// </summary>
        bool Login(uint userid, string password);
        bool Login(string email, string password);
        bool LoginSession(byte[] session);
        void Exit();
    }

    public interface IResourceModule : IModule
    {
        /// <summary>
        /// Each loader takes a name and returns an untyped UnityEngine.Object, which has to be cast
        /// to the concrete asset type before use.
        /// </summary>
        UnityEngine.Object LoadShader(string shaderName);
        UnityEngine.Object LoadShanderMaterial(string materailName);
        UnityEngine.Object LoadShanderTexture(string textureName);
        UnityEngine.Object LoadParticle(string particleName);
    }

    /// <summary>
    /// Packet event codes run one after another from 2000 to 2015.
    /// </summary>
    public enum PacketEvent
    {
        CMD_GET_CHANNEL_LIST = 2000,
        CMD_GET_ROOM_LIST = 2001,
        CMD_GET_USER_INFO = 2002,
        CMD_GET_RANDOM_ROOM = 2003,
        CMD_CREATE_GAME_ROOM = 2004,
        CMD_ENTER_GAME_HALL = 2005,
        CMD_ENTER_GAME_ROOM = 2006,
        CMD_LEAVE_GAME_ROOM = 2007,
        CMD_SET_READY_FOR_GAME = 2008,
        CMD_SET_GAME_MAP = 2009,
        CMD_REMOVE_EMPTY_SEAT = 2010,
        CMD_REMOVE_MEMBER = 2011,
        CMD_START_GAME = 2012,
        CMD_RACE_GAME_STATUS = 2013,
        CMD_PLAYER_STATUS = 2014,
        CMD_PLAYER_DATA = 2015,
    }
}
