using UnityEngine;

public delegate void LoadDelegate<T>(T asset);

public delegate void LoadLevelCallback();

public interface IDownload
{
    void Download();
    void DownloadWithPath(string path);
    void Remove(bool unloadAllLoadedObjects);

    WWW wwwObject
    {
        get;
    }

    DownloadMode downloadMode
    {
        get;
    }

    string bundleName
    {
        get;
    }

    bool isDone
    {
        get;
    }

    float progress
    {
        get;
    }

    string text
    {
        get;
    }

    byte[] bytes
    {
        get;
    }

    string error
    {
        get;
    }

    Texture2D texture
    {
        get;
    }

    AudioClip audioClip
    {
        get;
    }

    AssetBundle assetBundle
    {
        get;
    }

    string url
    {
        get;
    }

    /// <summary>
    /// The only writable member; the rest are read-only.
    /// </summary>
    ThreadPriority threadPriority
    {
        get;
        set;
    }
}
