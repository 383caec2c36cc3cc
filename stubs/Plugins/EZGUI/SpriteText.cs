// Stand-in for EZ GUI / SpriteManager 2's SpriteText component: draws nothing; keeps its text.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string text = string.Empty;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }
}
