using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list whose rows are filled with text when they are made: the row's SpriteTexts, in
/// hierarchy order, take the given strings in turn (leaderboard rows: rank, number, name, time).
/// </summary>
public class ExtendScrollList : UIScrollList
{
    public UIListItem CreateItem(GameObject prefab, int position, List<string> texts)
    {
        UIListItem item = CreateItem(prefab, position);
        SpriteText[] labels = item.GetComponentsInChildren<SpriteText>();
        for (int i = 0; i < labels.Length && i < texts.Count; i++)
        {
            labels[i].Text = texts[i];
        }
        return item;
    }
}
