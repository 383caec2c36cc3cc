// Stand-in for EZ GUI's UIListItem (a button in a UIScrollList): draws nothing; keeps its index in the list.
public class UIListItem : UIButton
{
    private int m_Index;

    public int Index
    {
        get { return m_Index; }
        set { m_Index = value; }
    }
}
