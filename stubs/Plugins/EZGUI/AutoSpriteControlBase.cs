// Stand-in for EZ GUI's AutoSpriteControlBase, the base of its controls: draws nothing; keeps whether the control is enabled and hidden.
using UnityEngine;

public class AutoSpriteControlBase : MonoBehaviour
{
    private bool m_ControlIsEnabled = true;
    private bool m_Hidden;

    public virtual bool controlIsEnabled
    {
        get { return m_ControlIsEnabled; }
        set { m_ControlIsEnabled = value; }
    }

    public void Hide(bool hide)
    {
        m_Hidden = hide;
    }

    public bool IsHidden()
    {
        return m_Hidden;
    }
}
