/*
 * Wraps one named download behind a DownloadRemote created in the constructor, and forwards
 * commands and reads to it. Every property falls back to an empty string, null, false, 0 or Normal
 * when no downloader exists. These match the defaults DownloadRemote itself returns before its
 * request starts.
 */
using UnityEngine;

public class ResourceObject
{
    #region PUBLIC FIELDS

    /// <summary>
    /// Key under which ResourceManagerEx stores this object, and the default resource name for the
    /// downloader.
    /// </summary>
    public string name;
    #endregion


    #region PRIVATE FIELDS

    IDownload downloadObject = null;

    #endregion

    #region CONSTRUCTORS

    public ResourceObject(string name)
    {
        this.name = name;
        downloadObject = new DownloadRemote(this.name);
    }

    #endregion

    #region PUBLIC METHODS
    /// <summary>
    /// 创建下载对象
    /// </summary>
    public void StartDownload()
    {
        // Creates a downloader only if none exists. It does not start a request; Download or
        // DownloadWithPath does that.
        if (downloadObject == null)
        {
            downloadObject = new DownloadRemote(name);
        }
    }

    public void Download()
    {
        if (downloadObject != null)
        {
            downloadObject.Download();
        }
        else
        {
            Debug.LogError("DownloadRemote MUST be created before using it.");
        }
    }

    /// <summary>
    /// 下载资源
    /// </summary>
    /// <param name="path"></param>
    public void DownloadWithPath(string path)
    {
        if (downloadObject != null)
        {
            downloadObject.DownloadWithPath(path);
        }
        else
        {
            Debug.LogError("DownloadRemote MUST be created before using it.");
        }
    }

    /// <summary>
    /// With false, the bundle is unloaded but objects already loaded from it stay alive; with true,
    /// those are unloaded as well.
    /// </summary>
    public void Clear(bool unloadAllLoadedObjects)
    {
        if (downloadObject != null)
        {
            downloadObject.Remove(unloadAllLoadedObjects);
        }
        else
        {
            Debug.LogError("DownloadRemote MUST be created before using it.");
        }
    }
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Reports the path given to DownloadWithPath, or the name if none was given.
    /// </summary>
    public string bundleName
    {
        get
        {
            return (downloadObject == null) ? string.Empty : downloadObject.bundleName;
        }
    }

    /// <summary>
    /// Passes through the downloader's done flag, which is also true for failed requests.
    /// </summary>
    public bool isDone
    {
        get
        {
            return (downloadObject == null) ? false : downloadObject.isDone;
        }
    }

    public float progress
    {
        get
        {
            return (downloadObject == null) ? 0.0f : downloadObject.progress;
        }
    }

    public string text
    {
        get
        {
            return (downloadObject == null) ? string.Empty : downloadObject.text;
        }
    }

    public byte[] bytes
    {
        get
        {
            return (downloadObject == null) ? null : downloadObject.bytes;
        }
    }

    public string error
    {
        get
        {
            return (downloadObject == null) ? "WWW object unavailable!" : downloadObject.error;
        }
    }

    public Texture2D texture
    {
        get
        {
            return (downloadObject == null) ? null : downloadObject.texture;
        }
    }

    public AudioClip audioClip
    {
        get
        {
            return (downloadObject == null) ? null : downloadObject.audioClip;
        }
    }

    public AssetBundle assetBundle
    {
        get
        {
            return (downloadObject == null) ? null : downloadObject.assetBundle;
        }
    }

    public string url
    {
        get
        {
            return (downloadObject == null) ? string.Empty : downloadObject.url;
        }
    }

    public ThreadPriority threadPriority
    {
        get
        {
            return (downloadObject == null) ? ThreadPriority.Normal : downloadObject.threadPriority;
        }
        set
        {
            if (downloadObject != null)
            {
                downloadObject.threadPriority = value;
            }
        }
    }

    /// <summary>
    /// Exposes the raw WWW so a coroutine can yield on it until the download completes.
    /// </summary>
    public WWW wwwObject
    {
        get
        {
            return (downloadObject == null) ? null : downloadObject.wwwObject;
        }
    }
    #endregion
}
