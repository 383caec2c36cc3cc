/*
 * Draws a random prop for a racer from per-rank weight tables. Init reads a tab-separated text
 * asset, picked by online or offline mode, whose header row lists item IDs and whose later rows
 * give a rank and one weight per ID. The weights become running totals that key the prop types.
 * GetProp rolls 0 to 99 and returns the first prop whose running total exceeds the roll. Init must
 * run before GetProp, since a rank missing from the table makes the lookup throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class RandomPickProp
{
    // Rank -> ItemID + Distance
    Dictionary<int, Dictionary<int, ePropType>> m_PickPropTable;

    /// <summary>
    /// Maps the item IDs in the config header to prop types; a header ID not listed here throws
    /// when its column has a positive weight.
    /// </summary>
    Dictionary<int, ePropType> m_IDToType;

    private RandomPickProp()
    {
        m_PickPropTable = new Dictionary<int, Dictionary<int, ePropType>>();

        Dictionary<int, ePropType> temp = new Dictionary<int, ePropType>();
        temp.Add(10, ePropType.BANANA);
        temp.Add(11, ePropType.BANANA_THREE);
        temp.Add(12, ePropType.TORTOISE_RED);
        temp.Add(13, ePropType.TORTOISE_RED_THREE);
        temp.Add(14, ePropType.TORTOISE_GREEN);
        temp.Add(15, ePropType.TORTOISE_GREEN_THREE);
        temp.Add(16, ePropType.TORTOISE_BLUE);
        temp.Add(17, ePropType.MUSHROOM_ONE);
        temp.Add(18, ePropType.MUSHROOM_THREE);
        temp.Add(19, ePropType.MUSHROOM_GOLDERN);
        temp.Add(20, ePropType.LUCKY_STAR);
        temp.Add(21, ePropType.MISSILE);
        temp.Add(22, ePropType.BOMB);
        temp.Add(23, ePropType.LIGHTNING);
        temp.Add(24, ePropType.CUTTLE_FISH);
        temp.Add(26, ePropType.CHEAT_BOX);
		temp.Add(27, ePropType.MUSHROOM_BIG);
        temp.Add(28, ePropType.QUAKE);
		temp.Add(29, ePropType.THUNDER_CLOUD);

        m_IDToType = temp;

        // -1 matches neither mode, so the first Init always loads a table.
        m_PreMode = -1;
    }

    private static RandomPickProp instance = null;
    public static RandomPickProp Instance
    {
        get
        {
            if( instance == null )
            {
                instance = new RandomPickProp();
            }

            return instance;
        }
    }


    /// <summary>
    /// Records which table is loaded, 1 for online and 2 for offline; Init returns early when the
    /// mode is unchanged, and a mode change clears and reloads.
    /// </summary>
    private int m_PreMode;
    public void Init()
    {
        TextAsset text = null;
        if (AppMain.Instance.IsOnlineMode)
        {
            if (m_PreMode == 1)
                return;
            text = Resources.Load("Config/prop/OnlineRandomPickProp") as TextAsset;
            m_PreMode = 1;
        }
        else
        {
            if (m_PreMode == 2)
                return;
            text = Resources.Load("Config/prop/RandomPickProp") as TextAsset;
            m_PreMode = 2;
        }

        m_PickPropTable.Clear();

        Stream stream = new MemoryStream(text.bytes);
        StreamReader reader = new StreamReader(stream);
        if (reader != null)
        {
            string content;
            bool first = true;
            string[] distArray = null;
            while ((content = reader.ReadLine()) != null)
            {
                if (String.IsNullOrEmpty(content))
                    continue;

                char[] delimiter = new char[] { '\t' };

                // The first non-empty line is the header of item IDs; its column 0 sits above the
                // rank column and is never converted.
                if (first)
                {
                    distArray = content.Split(delimiter);
                    first = false;
                    continue;
                }

                string[] arr = content.Split(delimiter);
                if (arr != null)
                {
                    Dictionary<int, ePropType> distTable = new Dictionary<int, ePropType>();

                    // Column 0 is the rank; a rank repeated in the file makes Add throw.
                    m_PickPropTable.Add(System.Convert.ToInt32(arr[0]), distTable);

                    int totalDist = 0;
                    for (int index = 1; index < arr.Length; ++index)
                    {
                        // Zero or negative weights get no entry, so that prop can't be drawn for
                        // this rank. Example: weights 30, 0, 50, 20 give keys 30, 80 and 100 for
                        // the first, third and fourth header IDs.
                        if (System.Convert.ToInt32(arr[index]) > 0)
                        {
                            totalDist += System.Convert.ToInt32(arr[index]);
                            distTable.Add(totalDist, m_IDToType[System.Convert.ToInt32(distArray[index])]);
                        }
                    }
                }
            }
        }
    }

    public ePropType GetProp(int rank)
    {
        // Only ranks 1 to 7 are drawn.
        if (rank <= 0 || rank >= 8)
            return ePropType.NONE;

        // The seed is the fractional second of level time in milliseconds, 0 to 999; at 12.345
        // seconds it is 345, so calls within the same fraction roll the same number.
        System.Random random = new System.Random((int)((Time.timeSinceLevelLoad - (int)Time.timeSinceLevelLoad) * 1000f));
        int get = random.Next() % 100;

        int[] distArray = new int[m_PickPropTable[rank].Count];
        m_PickPropTable[rank].Keys.CopyTo(distArray, 0);
        // Keys are scanned in the order they were added, ascending running total. With keys 30,
        // 80, 100 a roll of 45 returns the prop keyed 80; if a row sums below 100, higher rolls
        // fall through to NONE.
        for (int index = 0; index < m_PickPropTable[rank].Count; index++)
        {
            if (get < distArray[index])
            {
                return m_PickPropTable[rank][distArray[index]];
            }
        }

        return ePropType.NONE;
    }
}
