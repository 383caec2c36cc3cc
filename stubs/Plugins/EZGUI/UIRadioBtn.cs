// Stand-in for EZ GUI's UIRadioBtn: draws nothing; keeps its value, and turning it on turns off the other radio buttons of its
// group (same radioGroup number under the same parent).
using UnityEngine;

public class UIRadioBtn : AutoSpriteControlBase
{
    public int radioGroup;

    private bool m_Value;

    public bool Value
    {
        get { return m_Value; }
        set
        {
            m_Value = value;
            if (!value)
            {
                return;
            }
            foreach (Object found in FindObjectsOfType(typeof(UIRadioBtn)))
            {
                UIRadioBtn other = (UIRadioBtn)found;
                if (other != this && other.radioGroup == radioGroup && other.transform.parent == transform.parent)
                {
                    other.m_Value = false;
                }
            }
        }
    }
}
