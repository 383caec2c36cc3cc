/*
 * Enums for shake direction, terrain kind, motion locks and motion direction. Terrain, lock and
 * direction values are single bits, so several can be OR-ed into one mask.
 */
using UnityEngine;

public enum ENMSHAKEDIR
{
    /// <summary>
    /// ESD_NONE is -1, so the four tilt directions count up from 0.
    /// </summary>
    ESD_NONE = -1,
    ESD_FRONT,  //前倾
    ESD_LEFT,	//左倾
    ESD_RIGHT,	//右倾
    ESD_BEHIND,	//后倾
}

public enum ENMTERRAIN_TYPE
{
    ETT_NONE       = 0,
    ETT_GRASS      = 1, //草地
    ETT_SAND       = 2, //沙地
    ETT_WATER      = 4, //水面
    ETT_ROAD       = 8, //路面
    ETT_PLATFORM   = 16, //平台
    ETT_BOOSTPLATFORM = 32, //加速平台
    ETT_DEEPWATER = 64, //深水区
}

public enum ENMLOCKMOTION
{
    ELM_ROTATE_XAXIS    = (1 << 0),
    ELM_ROTATE_YAXIS    = (1 << 1),
    ELM_ROTATE_ZAXIS    = (1 << 2),
    ELM_MOVE_XAXIS      = (1 << 3),
    ELM_MOVE_YAXIS      = (1 << 4),
    ELM_MOVE_ZAXIS      = (1 << 5),
    /// <summary>
    /// ELM_LOCKALL is 0x3F, the OR of all six lock bits (1+2+4+8+16+32=63), while ELM_LOCKNONE (0)
    /// locks nothing.
    /// </summary>
    ELM_LOCKALL         = 0x3F,
    ELM_LOCKNONE            = 0x00
}

public enum ENMMOTIONDIR
{
    ECM_NONE = 0,
    ECMD_LEFT    = 0x00000001,	// 左
    ECMD_RIGHT   = 0x00000002,	// 右
    ECMD_BACK    = 0x00000004,	// 后
    ECMD_FORWARD = 0x00000008,	// 前
    ECMD_KEEPCURRENT = 0x00000010,	// 保持方向不变
    ECMD_STOP = 0x00000020, // 停止
}
