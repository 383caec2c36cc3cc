/*
 * Gathers shared constants and small types for scenes and vehicles. These cover collision sides,
 * message ids, running states and modes, rotation axes, and force and twist records. They also
 * include scene level numbers, sound settings, message entries, game states and a scene UI
 * contract.
 */
using UnityEngine;


/// <summary>
/// Sides are single bits, so several combine in one value: CS_LEFT | CS_FRONT is 1 | 4 = 5, and
/// CS_NONE (0) means no side.
/// </summary>
public enum VehicleCollisionSide 
{
	CS_NONE				= 0,
	/// <summary>左</summary>
	CS_LEFT				= 1,
	/// <summary>右</summary>
	CS_RIGHT			= 2,
    /// <summary>前</summary>
	CS_FRONT			= 4,
    /// <summary>后</summary>
	CS_BACK				= 8,
};

/// <summary>
/// Message ids are const ints in a struct rather than an enum, so they pass directly where an int
/// message id is expected. They run from 1001 to 1006.
/// </summary>
public struct WM_MESSAGE
{
    //飞车死掉
    public const int WM_CAR_DEATH = 1001;
    //车上地形改变，主要动力系统
    public const int WM_GROUND_CHANGED = 1002;
    //战车死于悬崖
    public const int WM_CAR_DEATH_CLIFF = 1003;
    //战车死于毒针地刺
    public const int WM_CAR_DEATH_SILENCE = 1004;
    //战车撞击草?
    public const int WM_BURNING_WHEEL = 1005;
    public const int WM_CHANGERUNNING_MODE = 1006;
};

public enum VehicleSlotType
{
    Plate = 0,
    Pendant = 1,
    /// <summary>
    /// VehicleSlotMax equals the number of slot kinds before it, 2.
    /// </summary>
    VehicleSlotMax = 2,
};

public enum PropsType
{
    PropsShield,
    PropsMissile,
    PropsAcceleration
};

public enum TargetEnum
{
	Height,
	Distance,
	PanX,
	PanY,
	Pivot
}
public enum RUNNINGSTATES 
{
    RS_INAIR		= 0x00,        //在空中
    RS_ONEARTH		= 0x01,        //在地面上
};

/// <summary>
/// Only the first two members have explicit values and the rest count on from 1, so RM_GROUNDJUMP
/// is 2 and RM_STUN is 7.
/// </summary>
public enum RUNNING_MDOE
{
    RM_FLYING		= 0,                  //飞行
    RM_GROUNDRUNING	    = 1,              //地面行走
    RM_GROUNDJUMP,                                  //跳跃状态
    RM_FALLINGDOWN,                                 //下落
    RM_LANDING,                                     //着陆缓冲
    RM_SIDESLIP,                                    //侧翻滑动
    RM_BOUNCE,                                      //弹起状态
    RM_STUN,                                        //眩晕
};

/// <summary>
/// ERSA_NONE is zero and each side is one bit, so a value of 5 means left and up together.
/// </summary>
public enum ROTATESIDEAXIS
{
    ERSA_LEFT 		= 1,
    ERSA_RIGHT 		= 2,
    ERSA_UP			= 4,
    ERSA_DOWN 		= 8,
    ERSA_NONE		= 0x00,
};

public enum FXShadowType
{
    kSTDot = 0,
    kSTSquare = 1,
    /// <summary>
    /// kStLast is 2, the number of shadow types before it.
    /// </summary>
    kStLast = 2,
};

//速度信息
public struct FORCE
{
    public Vector3 vForce;       //向量方向和大小
    public Vector3  vPosition;    //作用点
    public float dwTime;            //作用时间
    public ENMFORCETYPE eType;          //作用力类型
};

//扭转信息
public struct TWIST
{
    public Vector3      vTwist;      //欧拉角物体扭转角速度
    public float        dwTime;           //作用时间
    public Vector3      vLocal;           //物体
    public bool         bIsFriction;      //摩檫力标识
    public float        fFrictionRate;    //摩檫修正系数

};

/// <summary>
/// Menu scenes use 1000 to 1008. Race tracks follow RACE_LEVLE_START_NUM (1100) and take 1101 to
/// 1109, which is nine tracks and matches TOTAL_TRACK.
/// </summary>
public struct SceneLevelNumber
{
    public const int RANKUI = 101;
    public const int SPLASH = 1000;
    public const int GAMESTART = 1001;
    public const int SELECTCHARACTER = 1002;
    public const int SELECTTRACK = 1003;
    public const int SETTINGS = 1004;
    public const int ONLINEGAME = 1005;
    public const int HostRoom = 1006;
    public const int ClientRoom = 1007;
    public const int LEADERBOARD = 1008;

    ///<summary> 场景数量 开始, 类RaceLevelStart
    /// </summary>
    public const int RACE_LEVLE_START_NUM    = 1100;

    /// <summary>海港
    /// </summary>
    public const int PORT = 1101;
    /// <summary>普通农场
    /// </summary>
    public const int FARM = 1102;
    /// <summary>魔古核心
    /// </summary>
    public const int MOGU = 1103;
    /// <summary>大圣国度
    /// </summary>
    public const int SKY = 1104;
    /// <summary>火山陷阱
    /// </summary>
    public const int VOLCALO = 1105;
    /// <summary>冰原起源
    /// </summary>
    public const int ICE = 1106;
    /// <summary>未知庄园
    /// </summary>
    public const int MANOR = 1107;
    /// <summary>小镇枫叶
    /// </summary>
    public const int MAPLE = 1108;
    /// <summary>绝对工坊
    /// </summary>
    public const int FACTORY = 1109;

    /// <summary> 总关卡
    /// </summary>
    public const int TOTAL_TRACK = 9;

};
/// <summary>
/// 音效结构
/// </summary>
public struct Sound
{
    /// <summary>
    /// Sound bundles settings (id, type, priority, path, loop, rolloff, range, volume, timing) with
    /// the runtime Unity objects that play it.
    /// </summary>
    public int id;                          //ID
    public int type;                        //类型
    public int priority;                    //优先级
    public string path;                     //音源

    public bool loop;                       //是否循环
    public GameObject audioObj;             //游戏物体
    public AudioSource audio;               //音源组件
    public AudioClip clip;                  //音频原始数据
    public AudioRolloffMode rolloff;        //衰减模式

    public float fLength;                   //衰减范围
    public float maxDis;
    public float volumn;                    //音量
    public float fbTime;                    //空白时间

    public float fsTime;

    public int iPerformance; // 是否打开空间音效
};

public enum StateFlag
{
	STOP,   // 开始
	UPDATING, // 播放
	OVER,// 结束
	/// <summary>
	/// INIT = STOP gives both the value 0, so they compare equal and a switch cannot hold separate
	/// cases for them; UPDATING is 1 and OVER 2.
	/// </summary>
	INIT = STOP, // 未进入 (退出后也回到 STOP)
};

/// <summary>
/// The ABMessageData is passed by ref, so a handler can change the data the caller sees after the
/// call.
/// </summary>
public delegate void OnMsg(int msg, ref ABMessageData data);

/// <summary>
/// Pairs a message id with its OnMsg handler and an untyped handle object.
/// </summary>
public struct _MessageEntry
{
	public uint _MsgID;
    public OnMsg delegateMsgFun;
    public object handle;
};

/// <summary>
/// 赛车游戏状态
/// </summary>
public enum GameState
{
    /// <summary>
    /// GameWait is 0, and GameBegin and GameEnd follow as 1 and 2.
    /// </summary>
    GameWait = 0,
    GameBegin,
    GameEnd
};

public interface ISceneUI
{
	/// <summary>
	/// InitUI receives a Transform, while UpdateUI takes no arguments.
	/// </summary>
	void InitUI(Transform transform);
	void UpdateUI();
}

public enum MouseCodeEnum
{
	None,
	ScrollWheel,
	X,
	Y
}
