using System.Runtime.InteropServices;
using UnityEngine;

public class NetConstant
{
    public static uint WhichGame = 10;
    public static uint UserNameLength = 20;//昵称长度
    public static uint RoomPasswordLength = 8;//房间密码长度

    public static uint LoginChannel = 0;//用户登录的通道,0表示不区分 SSO服务器会根据指定的标志位进行登录验证
    public static uint LoginIP = 0;//IP为0表示不区分 SSO根据指定的服务器类型进行服务器分配
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct NET_PACKAGE_HEADER
{
    /// <summary>
    /// Fixed at 18 bytes: 4 + 2 + 4 + 4 + 4 for the five fields, so no padding is expected on the
    /// wire.
    /// </summary>
    public static uint Length { get { return 18; } }
    /// <summary>
    ///	/ 2011-09-19 增加字段  package_ver
    /// 例如：包有效的长度是
    ///		if(package_ver == 0)
    ///			package_len = 22Byte
    ///		else if...
    ///			
    /// </summary>
    public uint PackageLength;//整个包的长度
    public ushort CommandId;//命令序号
    public uint UserId;//用户ID 全部版本
    public uint SequenceNumber;//包序号,与机器加密后再填入
    /// <summary>
    /// 对包体数据的加密采用新的RC4加密算法
    /// 这样就没有“包头指示位置”一说了，所以将这个字段改为指示结果
    /// </summary>
    public uint Result;//结果分析
}
/// <summary>
/// 身份：玩家在同步
/// 玩家速度、方向、位置
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Net_Package_PlayerSyncData
{
    /// <summary>
    /// 40 bytes: one uint plus nine floats, 4 bytes each; Pack = 1 keeps them contiguous.
    /// </summary>
    public static uint Length { get { return 40; } }
    //玩家ID
    public uint m_playerID;
    //玩家移动速度
    public float m_velocityX;
    public float m_velocityY;
    public float m_velocityZ;
    //玩家位置
    public float m_positionX;
    public float m_positionY;
    public float m_positionZ;
    //玩家朝向
    public float m_directionX;
    public float m_directionY;
    public float m_directionZ;
}

/// <summary>
/// 身份：玩家在使用道具
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Net_Package_UseProp
{
    /// <summary>
    /// 20 bytes: prop id, three floats and a target id, 4 bytes each.
    /// </summary>
    public static uint Length { get { return 20; } }
    //玩家使用道具ID
    public uint m_propID;
    //道具添加的位置
    public float m_posX;
    public float m_posY;
    public float m_posZ;

    //Prop的目标对象玩家ID或波比ID
    public uint m_targetID;
}

/// <summary>
/// 道具效果消失
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Net_Package_PropEffect
{
    public static uint Length { get { return 8; } }
    public uint m_playerID;//玩家ID
    public uint m_PropID;//使用的道具ID
}

/// <summary>
/// 仲裁者返回玩家最近道具选择结果
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Net_Package_ArbiterUpDesResult
{
    /// <summary>
    /// 5 bytes: a 4 byte id plus a 1 byte flag; it relies on Pack = 1, since default packing would
    /// pad to 8.
    /// </summary>
    public static uint Length { get { return 5; } }
    public uint m_playerID;
    public byte m_valid;        // //0-失败,   1-成功
}
