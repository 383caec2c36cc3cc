/*
 * Static front end over a single ResourceManagerEx, so MonoBehaviours and other callers can start,
 * download and remove resources without holding an instance. Each method forwards to that manager
 * and logs an error only if the field is null. The collection and path map behind it are static in
 * ResourceManagerEx.
 */
using System.Collections;
using System.Xml;

public class UTResourceManager : IUTResourceManager
{
    #region STATIC METHODS

    /// <summary>
    /// Created once when the class is first used, and shared by every static method below.
    /// </summary>
    static ResourceManagerEx resourceManager = new ResourceManagerEx();

    public static void Start()
    {
        if (resourceManager != null)
        {
            resourceManager.Start();
        }
        else
        {
            UnityEngine.Debug.LogError("Failed to create ResourceManagerEx");
        }
    }

    public static void Start(XmlDocument config)
    {
        if (resourceManager != null)
        {
            resourceManager.Start(config);
        }
        else
        {
            UnityEngine.Debug.LogError("Failed to create ResourceManagerEx");
        }
    }

    public static void FixedUpdate()
    {
        if (resourceManager != null)
        {
            resourceManager.FixedUpdate();
        }
        else
        {
            UnityEngine.Debug.LogError("Failed to create ResourceManagerEx");
        }
    }

    public static void Quit()
    {
        if (resourceManager != null)
        {
            resourceManager.Quit();
        }
        else
        {
            UnityEngine.Debug.LogError("Failed to create ResourceManagerEx");
        }
    }

    /// <summary>
    /// The whole request, including the listener call, runs on the first step of this iterator. It
    /// then yields once, so StartCoroutine finishes a frame later without waiting for the download.
    /// </summary>
    public static IEnumerator DownLoadResource(string name, OnDownloadFinished listener)
    {
        if (resourceManager != null)
        {           
            resourceManager.DownLoadResource(name, listener);
        }
        else
        {
            UnityEngine.Debug.LogError("Failed to create ResourceManagerEx");
        }

        yield return 0;
    }

    /// <summary>
    /// Returns the cached or newly started ResourceObject, or null when one could not be created.
    /// </summary>
    public static ResourceObject DownLoadResource(string name)
    {
        if (resourceManager != null)
        {
            return resourceManager.DownLoadResource(name);
        }
        else
        {
            UnityEngine.Debug.LogError("Failed to create ResourceManagerEx");
            return null;
        }
    }

    public static void RemoveAllResources()
    {
        if (resourceManager != null)
        {
            resourceManager.RemoveAllResources();
        }
        else
        {
            UnityEngine.Debug.LogError("Failed to create ResourceManagerEx");
        }
    }

    /// <summary>
    /// True only when the name was present and its entry removed.
    /// </summary>
    public static bool RemoveResource(string name)
    {
        if (resourceManager != null)
        {
            return resourceManager.RemoveResource(name);
        }
        else
        {
            UnityEngine.Debug.LogError("Failed to create ResourceManagerEx");
        }

        return false;
    }

    public static ResourceObject GetResourceObject(string name)
    {
        if (resourceManager != null)
        {
            return resourceManager.GetResourceObject(name);
        }
        else
        {
            UnityEngine.Debug.LogError("Failed to create ResourceManagerEx");
        }
        return null;
    }

    #endregion
}
