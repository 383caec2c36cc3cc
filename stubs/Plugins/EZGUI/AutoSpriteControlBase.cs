// Stand-in for EZ GUI's AutoSpriteControlBase, the base of its controls: draws nothing.
using UnityEngine;

public class AutoSpriteControlBase : MonoBehaviour
{
    public bool controlIsEnabled
    {
        set { }
    }

    public void Hide(bool hide)
    {
    }
}
