/// <summary>
/// Message ids a vehicle sends to its car (btVehicleBase.m_kUserData) through CTMessagePipeline.
/// </summary>
public static class EventID_Car
{
    // iValue: the new RUNNING_MDOE. HeroCar handles it as NPCEntry_MSG.MSG_ENTRY_LOGIC_STATE.
    public const int chgMode = (int)NPCEntry_MSG.MSG_ENTRY_LOGIC_STATE;
    // iValue: ENMTERRAIN_TYPE.ETT_DEEPWATER, vValue: where the car went into deep water.
    public const int ID_CarChangeMode = 1101;
    // iValue: the new ENMTERRAIN_TYPE under the wheels.
    public const int ID_CarChangeTerrain = 1102;
}
