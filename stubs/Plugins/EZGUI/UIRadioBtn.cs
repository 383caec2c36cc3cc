// Stand-in for EZ GUI's UIRadioBtn: draws nothing.
using UnityEngine;

public class UIRadioBtn : AutoSpriteControlBase
{
    public bool Value
    {
        set { }
    }
}
