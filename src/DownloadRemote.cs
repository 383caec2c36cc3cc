using UnityEngine;


public class DownloadRemote : IDownload {

    /// <summary>
    /// Current request. Each Download call replaces it, and Remove only unloads its bundle without
    /// clearing the field.
    /// </summary>
    WWW wwwDownload;
    string name;
    string folder;
    /// <summary>
    /// Starts as the constructor's name and becomes the path once DownloadWithPath receives a
    /// non-empty one.
    /// </summary>
    string _bundleName;

    public DownloadRemote(string name)
    {
	this.name = name;
        _bundleName = name;
	folder = GetRomoteFolder();
    }
    
    public void Download()
    {
        if (name.Length <= 0)
        {
            Debug.LogError("Must provide resource name befor using this method");
            return;
        }
        string url = folder + name;
        Download(url);
        return;
    }

    /// <summary>
    /// A null or empty path falls back to folder plus name. Otherwise the path replaces the name in
    /// both the URL and bundleName.
    /// </summary>
    public void DownloadWithPath(string path)
    {
        if (path == null || path.Length <= 0)
        {
            Download();
            return;
        }
        
        _bundleName = path;

        string url = folder + path;
        Download(url);        
    }

    private void Download(string url)
    {
        if (url.Length <= 0)
        {
            Debug.LogError("DownloadRemote:Download(string) input an empty string!!!");
            return;
        }

        // Creating the WWW starts the request immediately; results are read later through the
        // properties.
        wwwDownload = new WWW(url);
    }

    public void Remove(bool unloadAllLoadedObjects)
    {
        if (wwwDownload != null)
        {
            if (wwwDownload.assetBundle != null)
            {
                wwwDownload.assetBundle.Unload(unloadAllLoadedObjects);
            }
        }

    }

    public WWW wwwObject
    {
        get { return wwwDownload; }
    }


    public DownloadMode downloadMode
    {
        get { return DownloadMode.Remote; }
    }

    public string bundleName
    {
        get { return (_bundleName == null) ? string.Empty : _bundleName; }
    }
    
    /// <summary>
    /// Unlike the properties below, this does not check error, so a failed request still reports
    /// done.
    /// </summary>
    public bool isDone
    {
        get { return (wwwDownload == null) ? false : wwwDownload.isDone; }
    }
    public float progress
    {
        get { return (wwwDownload == null || wwwDownload.error != null) ? 0.0f : wwwDownload.progress; }
    }
    public string text
    {
        get { return (wwwDownload == null || wwwDownload.error != null) ? string.Empty : wwwDownload.text; }
    }
    public byte[] bytes
    {
        get { return (wwwDownload == null || wwwDownload.error != null) ? null : wwwDownload.bytes; }
    }
    public string error
    {
        get { return (wwwDownload == null || wwwDownload.error != null) ? "WWW object unavailable!" : wwwDownload.error; }
    }
    public Texture2D texture
    {
        get { return (wwwDownload == null || wwwDownload.error != null) ? null : wwwDownload.texture; }
    }
    public AudioClip audioClip
    {
        get { return (wwwDownload == null || wwwDownload.error != null) ? null : wwwDownload.audioClip; }
    }
    public AssetBundle assetBundle
    {
        get { return (wwwDownload == null || wwwDownload.error != null) ? null : wwwDownload.assetBundle; }
    }
    public string url
    {
        get { return (wwwDownload == null || wwwDownload.error != null) ? string.Empty : wwwDownload.url; }
    }
    public ThreadPriority threadPriority
    {
        get { return (wwwDownload == null || wwwDownload.error != null) ? ThreadPriority.Normal : wwwDownload.threadPriority; }
        set
        {
            if (wwwDownload != null)
            {
                wwwDownload.threadPriority = value;
            }
        }
    }

    private string GetRomoteFolder() {

	    string folder;
        if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
	    {
		    folder = Application.dataPath+"/";
        }
	    else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
		    folder = "file://" + Application.dataPath + "/../";
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            folder = "file://" + Application.dataPath + "/../../";
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            folder = "file://" + Application.dataPath + "/../";
        }
        else
        {
                folder = string.Empty;
        }

	    return folder;
    }

}
