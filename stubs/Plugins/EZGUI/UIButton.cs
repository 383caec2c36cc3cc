// Stand-in for EZ GUI's UIButton: draws nothing; keeps its control state (DISABLED exactly when the control is not enabled).
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE
    {
        NORMAL,
        HIGHLIGHTED,
        DISABLED
    }

    private CONTROL_STATE m_ControlState = CONTROL_STATE.NORMAL;

    public CONTROL_STATE controlState
    {
        get { return m_ControlState; }
    }

    public override bool controlIsEnabled
    {
        get { return base.controlIsEnabled; }
        set { SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
    }

    public void SetControlState(CONTROL_STATE state)
    {
        m_ControlState = state;
        base.controlIsEnabled = state != CONTROL_STATE.DISABLED;
    }

    // Drops a pressed or highlighted look back to normal.
    public void ForceNormal()
    {
        SetControlState(CONTROL_STATE.NORMAL);
    }
}
