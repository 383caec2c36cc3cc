using UnityEngine;

//速度赛（单人模式，两人模式，在线使用道具赛， 在线计时赛）
//道具赛（单人，两人）

public enum RacingType
{
    /// <summary>
    /// Real race modes run from 1 to 6. INVAID_MODE (-1) and AllMode (0) are not single modes.
    /// </summary>
    INVAID_MODE = -1,
    AllMode = 0,
    SpeedSingleMode = 1,            //速度赛单人
    SpeedTeamMode = 2,              //速度赛组队
    PropSingleMode = 3,             //道具赛单人
    PropTeamMode = 4,               //道具赛组队
    OnlinePropMode = 5,             //在线道具赛
    OnlineTimingMode = 6,           //在线计时赛 

}
