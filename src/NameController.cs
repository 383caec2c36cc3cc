/*
 * Lets the player edit their name. Start fills the label and the text field from the saved user
 * name and shows a first-time tip once. The commit callback cleans the entry, then stores it and
 * saves it to disk, or restores the saved name if nothing usable is left.
 */
using UnityEngine;
using System.Collections;

public class NameController : MonoBehaviour
{
	public UITextField playerField;
	public SpriteText playerName;
	public GameObject firstTip;
	
	// Use this for initialization
	void Start ()
	{
        // The flag is saved as false right after the tip is shown, so the tip does not appear on
        // later visits.
        bool showfirstTip = LocalUserConfig.Instance.LoadShowFirstTip();
        if(showfirstTip == true)
        {
            firstTip.SetActiveRecursively(true);
            LocalUserConfig.Instance.SaveShowFirstTip(false);
        }
        playerName.Text = LocalUserConfig.Instance.userName;
		playerField.Text = LocalUserConfig.Instance.userName;
		// CommitPlayerName runs each time input in the field is committed.
		playerField.SetCommitDelegate(CommitPlayerName);
	}
	
	void CommitPlayerName(IKeyFocusable control)
	{
		firstTip.SetActiveRecursively(false);
		
        if(playerField.Text.Length > 0)
        {
            System.Collections.ArrayList strs = new System.Collections.ArrayList();
            strs.Add("&");
            strs.Add("<");
            strs.Add(">");
            strs.Add(" ");

            string tempName = playerField.Text;

            // Removes ampersands, angle brackets and spaces; e.g. "A B<Cdefghij" becomes
            // "ABCdefghij", and the 8-character cap below trims it to "ABCdefgh".
            for (int i = 0; i < strs.Count; i++)
            {
                tempName = tempName.Replace((string)strs[i], string.Empty);
            }

            if (tempName.Length > 8)
            {
                tempName = tempName.Substring(0, 8);
            }

            // An entry made only of removed characters ends up empty and goes to the else branch,
            // which shows the saved name again without saving anything.
            if (tempName.Length > 0)
            {
                playerName.Text = tempName;
                playerField.Text = tempName; 
                if (null != playerName)
                {
                    LocalUserConfig.Instance.userName = playerName.Text;
                    LocalUserConfig.Instance.SaveDataToDisk();
                }
            }
            else
            {
                playerName.Text = LocalUserConfig.Instance.userName;    
                playerField.Text = LocalUserConfig.Instance.userName;    
            }
        }
        else
        {
            playerName.Text = LocalUserConfig.Instance.userName;    
            playerField.Text = LocalUserConfig.Instance.userName;    
        }
	}
}
