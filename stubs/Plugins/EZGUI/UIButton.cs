// Stand-in for EZ GUI's UIButton: draws nothing.
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE
    {
        NORMAL,
        HIGHLIGHTED,
        DISABLED
    }

    public void SetControlState(CONTROL_STATE state)
    {
    }

    // Drops a pressed or highlighted look back to normal.
    public void ForceNormal()
    {
    }
}
