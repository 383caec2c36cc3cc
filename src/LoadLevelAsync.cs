/*
 * Loads a scene by name with Application.LoadLevelAsync inside a coroutine and calls the stored
 * callback once loading finishes.
 */
using System.Collections;
using UnityEngine;

public class LoadLevelAsync : MonoBehaviour
{
    private LoadLevelCallback callback;
    private string m_strLevel;
    public void LoadLevel(LoadLevelCallback callback, string strName)
    {
        m_strLevel = strName;
        this.callback = callback;

        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        AsyncOperation async = Application.LoadLevelAsync(m_strLevel);
        yield return async;

        if (callback != null)
            callback();
    }
}
