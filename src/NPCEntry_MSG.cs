/// <summary>
/// Message ids handled by the cars' processMsg (CTMessagePipeline). MSG_ENTRY_LOGIC_STATE carries
/// the new RUNNING_MDOE in COM_DATA.iValue.
/// </summary>
public enum NPCEntry_MSG
{
    MSG_ENTRY_LOGIC_STATE = 1001,
    MSG_RACE_CONTROL = 1002,
}
