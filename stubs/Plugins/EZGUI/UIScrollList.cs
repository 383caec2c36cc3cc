// Stand-in for EZ GUI's UIScrollList: draws and scrolls nothing; keeps its items (made from prefabs, under the list, in order),
// the selected item and whether touch scrolling is on.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
    public bool touchScroll = true;

    private List<UIListItem> m_Items = new List<UIListItem>();
    private UIListItem m_SelectedItem;

    public int Count
    {
        get { return m_Items.Count; }
    }

    public UIListItem SelectedItem
    {
        get { return m_SelectedItem; }
    }

    public void DidSelect(UIListItem item)
    {
        m_SelectedItem = item;
    }

    public UIListItem CreateItem(GameObject prefab)
    {
        return CreateItem(prefab, m_Items.Count);
    }

    // A position past the end appends.
    public UIListItem CreateItem(GameObject prefab, int position)
    {
        GameObject go = (GameObject)Instantiate(prefab);
        go.transform.parent = transform;
        UIListItem item = go.GetComponent<UIListItem>();
        if (item == null)
        {
            item = go.AddComponent<UIListItem>();
        }
        m_Items.Insert(Mathf.Clamp(position, 0, m_Items.Count), item);
        Renumber();
        return item;
    }

    public void RemoveItem(int index, bool destroy)
    {
        UIListItem item = m_Items[index];
        m_Items.RemoveAt(index);
        Renumber();
        if (item == m_SelectedItem)
        {
            m_SelectedItem = null;
        }
        if (destroy)
        {
            Destroy(item.gameObject);
        }
    }

    private void Renumber()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].Index = i;
        }
    }
}
