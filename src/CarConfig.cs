/*
 * Types describing one car and a race. CarInf holds a car's low and high model names, its type,
 * its physics data and its ID, while the enums hold state flags, control schemes, wheel contact,
 * race phases and car roles.
 */
using UnityEngine;

public struct CarInf
{
    public string low_mode;
    public string high_mode;
    public int type;

    public VehicleData kPhysData;
    public int ID;
}
public enum CarLogicState
{
    /// <summary>
    /// Each state is a separate bit, so several states can share one int and be tested with a
    /// bitwise AND.
    /// </summary>
    CarBoosting     = 1 << 0,
    CarRotate       = 1 << 3,
    CarBound        = 1 << 4,
    CarBecomeMissile = 1 << 5,
    CarInvincible    = 1 << 6,
    CarScaleBig      = 1 << 7,
    CarThunderCloud  = 1 << 8,
    CarBigBound       = 1 << 9,
    CarAccelerate   = 1 << 10,
    CarScaleSmall   = 1 << 11,
    CarLeftBound    = 1 << 12,
    CarRightBound   = 1 << 13,
    CarScaleFlat    = 1 << 14,
    CarDeath        = 1 << 15,
    CarBackFlip     = 1 << 16,
    CarMushroomBounce = 1 << 17,
    CarBounceOver   = 1 << 18,
};

public enum CONTROL_TYPE
{
    CONTROLTYPE_BABY = 0,
    CONTROLTYPE_CHILD = 1,
    CONTROLTYPE_DAXIA = 2,
    CONTROLTYPE_MASTER = 3,

    // Other names of the schemes above: tilt (gravity) and touch steer without the slider, and
    // the default scheme, like the tilt one, neither drifts nor shifts by hand.
    CONTROL_TYPE_TILT = CONTROLTYPE_BABY,
    CONTROL_TYPE_TOUCH = CONTROLTYPE_CHILD,
    CONTROLTYPE_GRAVITY = CONTROLTYPE_BABY,
    CONTROLTYPE_DEFAULT = CONTROLTYPE_BABY
}
public enum CONTACTSTATE
{
    /// <summary>
    /// Each value equals the number of wheels in contact, so 0 means no wheel is touching.
    /// </summary>
    CS_OUTOFCONTROL = 0,
    CS_ONEWHEEL = 1,
    CS_TWOWHEEL = 2,
    CS_THREEWHEEL = 3,
    CS_FOURWHEEL = 4
}

public enum ERaceState
{
    /// <summary>
    /// After INVAID_STATE (-1), phases count from 0 in order, so GAME_OVER_RESULT_STATE is 5.
    /// </summary>
    INVAID_STATE = -1,
    MOVE_CAMMER_STATE,  //开场镜头旋转
    START_TIME_COUNT_STATE, //开场倒计时
    END_TIME_COUNT_STATE,   //最后一圈倒计时
    START_RACE_STATE,   
    END_RACE_STATE,
    GAME_OVER_RESULT_STATE
}

public enum EHINTState
{
    /// <summary>
    /// After INVAID_STATE (-1), TWO_LAPS_STATE is 0 and LAST_LAP_STATE is 1.
    /// </summary>
    INVAID_STATE = -1,
    TWO_LAPS_STATE,
    LAST_LAP_STATE
}

public enum CarLogicType
{
    RT_HERO,
    RT_PLAYER,
    RT_NPC,
    RT_PHYSPLAYER,
    RT_HOST_PHYSPLAYER
}
