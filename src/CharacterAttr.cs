using UnityEngine;

/// <summary>
/// Values are implicit: EC_MOMO is 0 and EC_RK is 1.
/// </summary>
public enum eCharacterType
{
    EC_MOMO,
    EC_RK,
};

public struct RoleInf
{
    public string low_mode;
    public string high_mode;
    public int type;
    public string npc_mode;
    public int ID;
};


/// <summary>
/// Ids are not declared in numeric order. EPuti (3005) and EYali (3006) come after EMmt (3201), so
/// the next free id in the 3000 block is 3007. Look through the whole list before adding one.
/// </summary>
public enum RoleType
{
    EUndecideMole = 0, // 未定：还没有选角色
    EMole = 3000,
    EMomo = 3001,
    ERk = 3002,
    EMolele = 3003,
    EKuLa = 3004,
    EBear = 3101,
	EMmt=3201,
	EPuti=3005,
	EYali=3006,
};


public enum eWrapMode
{
    ONCE,
    LOOP
};


public enum eOrientationMode
{
    NODE,
    TANGENT
};

public enum eEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
};
////////////////////////////////////////////////////////////////
/////特效

public enum eEffectType
{
    /// <summary>
    /// Every value here is explicit, and some numbers are skipped (3, 4 and 12). A member added
    /// without a value takes the previous value plus one, which can collide with an existing
    /// effect.
    /// </summary>
    JET = 1,                        //喷火
    JET_BOOST = 2,
    HIT_STAR = 5,                   //被击中的星星
    LEAF = 6,
    HIT_BY_LIGHTNING = 7,           //被雷电击中
    RED_TORTOISE_EXPLODE = 8,       //红龟壳爆炸
    INVINCIBLE_EFFECT = 9,          //无敌特效
    HIT_BY_BANANA = 10,              //被香蕉皮击中
    HIT_BY_LEAF = 11,                //被绿叶效果击中
    EARTH_QUAKE = 13,                //地震效果
    GeGeLa_Effect = 14,              // 蜘蛛特效
    GeGeLa_Attack = 15,              // 蜘蛛攻击特效
    QUAK_ROT        = 16,             //地震导弹
    HIT_BY_MISSILE = 17,             //蓝龟导弹爆炸
	GREEN_TORTOISE_EXPLODE=18,        //绿龟壳爆炸    
    SCALE_BIG = 19,
    WATER_BUBBLE = 20,              //气泡
    WATER_FLOWER = 21,              //水圈
    RK_ERUP_1 = 22,                 //滚滚
    RK_ERUP_2 = 23,                 //法火
    RK_ERUP_3 = 24,                 //法轮
    KULA_FIRE = 25,                 //酷拉
    KULA_FIRE_2 = 26,              //酷拉2
    JETBACK = 27,                   //倒喷火
    HITMUSHROOM = 28,               //蘑菇攻击
    Ghost_Lock = 29,                //幽灵锁效果
    FIRESPHERE = 30,
    SPHEREHITGROUND = 31,
    DRIF = 32,
    FALL_IN_WATER = 33,
    WIN_BREAK_RECORD = 34,
    SHIFT_SMOKE = 35,
    SHIFT_BLUEDOT = 36,
    SHIFT_BLUEFIRE = 37,
    SHIFT_GOLDDOT = 38,
    SHIFT_GOLDFIRE = 39,
    SNOW = 40,
    YALI_FIRE = 41,					//小鸟立刻效果
	FLY_BURST=42,//选车小鸟爆炸效果
	SELECT_TRACK = 43,
	STRAW = 44
};

public enum eVehicleType
{
    EV_MOMO_CAR,
    EV_RK_CAR
};

/// <summary>
/// Ids are not declared in numeric order: the lord, seat, kick and map commands (1034 to 1040) are
/// declared before 1016 to 1033. Check every value before choosing a new id.
/// </summary>
public enum eNetCommandId
{
        // Unknown command id value
    Unknown = 0,

	Login = 103,                        // Login request, or respond from the server
	Login2 = 104,						// Login 通过 email 和 密码 进行登陆

	LoginSession = 1000,

	EnterGameHall = 1001,				// Enter the game hall request
	ExitGameHall = 1002,				// Exit the game hall request
	GameHallInfo = 1003,				// accompany 1001, respond from the server
	GameRoomList = 1004,				// Get the game room list request, or respond from the server
	CreateGameRoom =1005,				// Create a game room
	QuickEnterGameRoom =1006,			// Find a game room
	EnterGameRoom =1007,				// Enter a game room
	ExitGameRoom =1008,					// Exit the game room
	GameRoomInfo =1009,					// accompany 1005, 1006, respond from the server,
	                                    // choose seat at same time
	GameRoomMemberInfo = 1010,			// accompany 1007, respond from the server
	GameRoomMemberExit = 1011,			// Some players exit the game room
	GameRoomLocalReady = 1012,			// local player was ready
	GameRoomMemberState = 1013,			// accompany 1012, respond from the server
	GameRoomLordStart = 1014,			// Start Game request from lord
	GameRoomState = 1015,				// accompany 1014, respond from the server

	GameRoomLordChanged = 1034,			// Change the lord to the given player

	GameRoomSeatAction = 1035,			// let the player to trigger the seat action
	GameRoomSeatState = 1036,			// accomapny 1035, respond grom the server

	GameRoomKickAction = 1037,			// let the lord kick the player
	GameRoomKickState = 1038,			// accompany 1037, respond from the server

	GameRoomMapChange = 1039,			// let lord change map
	GameRoomMapState = 1040,			// accompany 1039, respond from the server

	GameRaceJudge = 1016,				// Judge if it is a real start
	GameRaceFakePlayer = 1017,			// If it is a fake start
										// send some fakeplayer into the game
	GameResourceOk = 1018,				// Game resource ok
	GameResourError = 1019,				// Game resource error

	GameMemberOffline = 1020,			// a member is disconnected

    RaceNotifyCountStart = 1021,		// 发送比赛开始通知
	
	RaceRequestSyncPlayerData = 1022,       // 同步玩家数据
	RaceRequestPickProp = 1023,             // 玩家捡到道具通知
	RaceRequestUseProp = 1024,              // 玩家发射道具请求 
	RaceNotifyUseProp = 1025,               // 同步玩家使用道具效果
	RaceNotifyPropEffect = 1026,            // 道具在某个位置爆炸
	RaceRequestArbiterUpRank = 1027,        // 裁判告知大家更新排名
	RaceRequestPlayerGetDes = 1028,         // 玩家告知裁判他跑到某个位置
	RaceNotifyPlayerGetDes = 1029,          // 裁判告知其他玩家这个玩家跑到某个位置
	RaceRequestArbiterUpDesResult = 1030,   // 裁判通知大家这些数据修正
	RaceNotifyCountDown = 1031,				// 倒计时

    RaceNotifyPlayerUpgrade = 1032,         // 某个玩家升级了

    RaceNotifySendReward = 1033,            // 结算奖励

    NetCommandIdMax = 1034                  // 网络功能最大的编号

};

/// <summary>
/// This numbering is separate from SceneLevelNumber. For example, the splash scene is 0 here but
/// 1000 there, so a value from one cannot be used as the other.
/// </summary>
public enum eGameSceneId
{
    Unknown = -1,
    Splash = 0,
    GameStart = 1, 
    SelectCharacter = 2,
    SelectTrack = 3,
    Settings = 4,
    TrackStart = 100,
    PropScene = 101,
    Farm = 102,
    RaceScene = 200,
    SceneMax = 201    // 最后一个场景, ***关卡id无效  
};
