// Stand-in for EZ GUI's UIPanelTab (a tab that shows a panel): draws nothing; the game only finds and removes it.
public class UIPanelTab : AutoSpriteControlBase
{
}
