/*
 * Keeps the local player's state in one lazily created shared instance: user info, a copied
 * session token, a role flag, best rank records and total play time. Rank records and play time
 * persist through PlayerPrefs. ReadRank and ReadGameTime load them, AddNewRankRecord updates the
 * list in memory, and SaveRank and SaveGameTime write them back, so loads must come before updates
 * and saves.
 */
using UnityEngine;
using System.Collections.Generic;

class LocalUserInfo
{
    //-----------------------------------------------------------------------
    private static LocalUserInfo instance;
	public static LocalUserInfo Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LocalUserInfo();
            }
            return instance;
        }
    }

    private UserInfo m_UserInfo = new UserInfo();

    private byte[] m_Session;
    private uint m_RoleCreated;
	
	//Rank
	private struct Rank{
		public int iType;
		public int iRankDifficult;
		public int iRank;
		public float fScore;
		public bool bUnLock;
	}
	private List<Rank> m_lsRankRecord = new List<Rank>();
	
    //GameTime
    private float m_fTotalGameTime = 0;
    public int TrackLevel = 0;
	public uint UserId
    {
		get { return m_UserInfo.UserId; }
		set { m_UserInfo.UserId = value; }
	}
    public byte[] Session
    {
        get
        {
            return m_Session;
        }
        set
        {
            // Stores its own copy, so later changes to the caller's array do not reach the
            // session. The value must not be null.
            m_Session = new byte[value.Length];
            System.Buffer.BlockCopy(value, 0, m_Session, 0, value.Length);
        }
    }
    public uint RoleCreated
    {
        get
        {
            return m_RoleCreated;
        }
        set
        {
            m_RoleCreated = value;
        }
    }
    public UserInfo UserInfo
    {
        get
        {
            return m_UserInfo;
        }
        set
        {
            m_UserInfo = value;
        }
    }

	/// <summary>
	/// Appends to the in-memory list from keys built as "Rank" + index + field name, e.g.
	/// "Rank0iType". A missing field stays 0, and bUnLock is always true because it is not stored.
	/// Nothing is loaded when RankCount is absent.
	/// </summary>
	public void ReadRank()
	{
		int rankCount = 0;
		
		//read record rank
        if (PlayerPrefs.HasKey("RankCount"))
        {
            rankCount = PlayerPrefs.GetInt("RankCount");
        }
		
		for(int i = 0 ; i < rankCount ; ++i)
		{
			Rank newRank = new Rank();
			newRank.iType = 0;
			newRank.iRankDifficult = 0;
			newRank.iRank = 0;
			newRank.fScore = 0.0f;
			newRank.bUnLock = true;
			
			string newKey = "Rank" + i + "iType";
			if(PlayerPrefs.HasKey(newKey))
			{
				newRank.iType = PlayerPrefs.GetInt(newKey);
			}
			
			newKey = "Rank" + i + "iRankDifficult";
			if(PlayerPrefs.HasKey(newKey))
			{
				newRank.iRankDifficult = PlayerPrefs.GetInt(newKey);
			}
			
			newKey = "Rank" + i + "iRank";
			if(PlayerPrefs.HasKey(newKey))
			{
				newRank.iRank = PlayerPrefs.GetInt(newKey);
			}
			
			newKey = "Rank" + i + "fScore";
			if(PlayerPrefs.HasKey(newKey))
			{
				newRank.fScore = PlayerPrefs.GetFloat(newKey);
			}
			
			m_lsRankRecord.Add(newRank);
		}
	}
	
	public void SaveRank()
	{
		int rankCount = m_lsRankRecord.Count;
		
        // The count is written first so ReadRank knows how many indexed entries to read. Keys for
        // higher indices left by earlier saves remain but are not read.
        PlayerPrefs.SetInt("RankCount", rankCount);
		
		for(int i = 0 ; i < rankCount ; ++i)
		{
			Rank newRank = m_lsRankRecord[i];
			
			string newKey = "Rank" + i + "iType";
			PlayerPrefs.SetInt(newKey, newRank.iType);	
			
			newKey = "Rank" + i + "iRankDifficult";
			PlayerPrefs.SetInt(newKey, newRank.iRankDifficult);

			newKey = "Rank" + i + "iRank";
			PlayerPrefs.SetInt(newKey, newRank.iRank);
			
			newKey = "Rank" + i + "fScore";
			PlayerPrefs.SetFloat(newKey, newRank.fScore);
		}
	}
	
	public void AddNewRankRecord(int iType , int iRankDifficult, int iRank, float fScore)
	{
		bool bHaveRecord = false;
		
		for(int i = 0 ; i < m_lsRankRecord.Count; ++i)
		{
			Rank oldRecord = m_lsRankRecord[i];
			// A record counts as the same only when type, difficulty and rank all match.
			if(oldRecord.iRank == iRank && oldRecord.iType == iType && oldRecord.iRankDifficult == iRankDifficult)
			{
				bHaveRecord = true;
				
				// Keeps the lower score. With an old score of 52.3, a new 49.8 is stored, while a
				// new 55.0 leaves 52.3 in place.
				if(oldRecord.fScore > fScore)
				{
					 //replace old record
					 oldRecord.fScore = fScore;
					 //saveback
					 m_lsRankRecord[i] = oldRecord;
				}				
			}	
		}
		
		if(!bHaveRecord)
		{
			Rank newRecord = new Rank();
			newRecord.iType = iType;
			newRecord.iRank = iRank;
			newRecord.iRankDifficult =iRankDifficult;
			newRecord.fScore = fScore;
			newRecord.bUnLock = true;
			
			m_lsRankRecord.Add(newRecord);
		}
	}

    // GameTime
    public float TotalGameTime
    {
        get
        {
            return m_fTotalGameTime;
        }
    }
    public void ReadGameTime()
    {
        if (PlayerPrefs.HasKey("TotalGameTime"))
        {
            m_fTotalGameTime = PlayerPrefs.GetFloat("TotalGameTime");
        }
        else
        {
            m_fTotalGameTime = 0;
        }
    }
    public void SaveGameTime()
    {
        // Adds Time.time, the seconds since the app started, to the total before writing it. Call
        // ReadGameTime first, or the stored total is replaced by a sum that starts from the
        // field's value.
        m_fTotalGameTime += Time.time;
        PlayerPrefs.SetFloat("TotalGameTime", m_fTotalGameTime);
    }
}
