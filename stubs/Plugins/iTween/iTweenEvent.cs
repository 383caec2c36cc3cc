// Stand-in for Visual iTween's iTweenEvent component: the tween's parameters by name ("time", ...) as set in the scene; Clear empties them.
using System.Collections.Generic;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
    private Dictionary<string, object> m_Values = new Dictionary<string, object>();

    public Dictionary<string, object> Values
    {
        get { return m_Values; }
    }

    public void Clear()
    {
        m_Values.Clear();
    }
}
