// Stand-in for EZ GUI's UITextField (with IKeyFocusable and its commit delegate): shows its text in its SpriteText, and calls the
// commit delegate when the keyboard commits.
using UnityEngine;

// A control that takes keyboard input; the game only passes it on.
public interface IKeyFocusable
{
}

public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
    // The SpriteText that shows the field's text (wired in the scene).
    public SpriteText spriteText;

    private EZKeyboardCommitDelegate m_CommitDelegate;

    public string Text
    {
        get { return spriteText != null ? spriteText.Text : string.Empty; }
        set
        {
            if (spriteText != null)
            {
                spriteText.Text = value;
            }
        }
    }

    public void SetCommitDelegate(EZKeyboardCommitDelegate del)
    {
        m_CommitDelegate = del;
    }

    // What the on-screen keyboard does on Done: the typed text goes into the field, then the commit delegate is called.
    public void Commit(string typed)
    {
        Text = typed;
        if (m_CommitDelegate != null)
        {
            m_CommitDelegate(this);
        }
    }
}
