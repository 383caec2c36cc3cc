namespace Leaderboard
{
    /// <summary>
    /// Ids the leaderboard server files scores under.
    /// </summary>
    public class LeaderboardDataManager
    {
        /// <summary>
        /// The server numbers the tracks from 1: scene 1101 (PORT) is track 1, 1109 (FACTORY) is
        /// track 9. Any other scene gives 0.
        /// </summary>
        public static int ConvertTrackID(int sceneId)
        {
            if (sceneId > SceneLevelNumber.RACE_LEVLE_START_NUM &&
                sceneId <= SceneLevelNumber.RACE_LEVLE_START_NUM + SceneLevelNumber.TOTAL_TRACK)
            {
                return sceneId - SceneLevelNumber.RACE_LEVLE_START_NUM;
            }
            return 0;
        }
    }

    /// <summary>
    /// One row of a leaderboard page, as rankController shows it.
    /// </summary>
    public class MKScore
    {
        private int m_Rank;
        private uint m_Mimihao;     // 玩家编号
        private string m_Name;
        private uint m_Score;       // 百分之一秒

        public MKScore(int rank, uint mimihao, string name, uint score)
        {
            m_Rank = rank;
            m_Mimihao = mimihao;
            m_Name = name;
            m_Score = score;
        }

        public int getRank()
        {
            return m_Rank;
        }

        public uint getMimihao()
        {
            return m_Mimihao;
        }

        public string getName()
        {
            return m_Name;
        }

        /// <summary>
        /// The time as minutes:seconds.hundredths, e.g. 8347 gives "01:23.47".
        /// </summary>
        public string getScore()
        {
            uint minute = m_Score / 6000;
            uint second = m_Score / 100 % 60;
            uint centiSecond = m_Score % 100;
            return minute.ToString("00") + ":" + second.ToString("00") + "." + centiSecond.ToString("00");
        }
    }
}
