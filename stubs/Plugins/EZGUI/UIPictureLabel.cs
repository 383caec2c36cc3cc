// Stand-in for EZ GUI's UIPictureLabel (a picture with a caption): draws nothing; can be hidden.
public class UIPictureLabel : AutoSpriteControlBase
{
}
