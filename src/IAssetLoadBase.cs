/*
 * MonoBehaviour bridge that starts asset-bundle downloads through UTResourceManager and places the
 * bundle's main asset in the scene under this object. Start and FixedUpdate forward to the static
 * manager. The asynchronous path runs the manager's coroutine, which hands the ResourceObject to
 * OnDownloadFinishedHandler.
 */
using System.Collections;
using UnityEngine;

public class IAssetLoadBase : MonoBehaviour
{

    private ResourceObject remoteResource;

    /// <summary>
    /// 下载资源文件
    /// </summary>
    /// <param name="assetName">Asset bundle name.</param>
    public virtual IEnumerator DownloadAssetBundle(string assetName)
    {
        remoteResource = UTResourceManager.DownLoadResource(assetName);
        // Yielding the WWW suspends the coroutine until that request completes.
        yield return remoteResource.wwwObject;//等待下载
    }

    public virtual void DownloadAssetBundleAsyn(string assetName)
    {
        StartCoroutine(StartDownloadAsyn(assetName));
    }

    /// <summary>
    /// 下载完成，并Instantiate下载的game object
    /// </summary>
    /// <param name="resource">Resource.</param>
    public virtual void OnDownloadFinishedHandler(ResourceObject resource)
    {
        // ResourceManagerEx calls this right after starting the request, so the download may not
        // be finished when the resource arrives here.
        if (resource != null)
        {
            AssetBundle ab = resource.assetBundle;
            if (ab != null)
            {
                Object mc = ab.mainAsset;
                GameObject instance = (GameObject)Instantiate(mc) as GameObject;
                if (instance != null)
                {
                    instance.transform.parent = this.transform;
                    // After parenting, the instance keeps its prefab position offset by this
                    // object's world position.
                    instance.transform.position += this.transform.position;
                }
            }
            else
            {
                Debug.LogError("downloadObject.assetBundle return NULL");
            }
        }
        else
        {
            Debug.LogError("UTResourceManager.DownLoadResource() return NULL");
        }
    }


    public virtual IEnumerator StartDownloadAsyn(string assetName)
    {
        StartCoroutine(UTResourceManager.DownLoadResource(assetName, OnDownloadFinishedHandler));
        yield return 0;
    }

    public virtual void Start()
    {
        UTResourceManager.Start();
    }

    public virtual void FixedUpdate()
    {
        UTResourceManager.FixedUpdate();
    }
}
