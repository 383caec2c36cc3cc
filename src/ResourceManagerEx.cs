/*
 * Keeps one ResourceObject per name in a static collection and starts a download only the first
 * time a name is requested. An optional XML config passed to Start maps names to alternative paths
 * in RemoteFolderMap, and DownLoadResource uses those paths instead of the plain name. Removing a
 * resource clears its bundle before dropping it from the collection.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ResourceManagerEx : IUTResourceManager
{

    #region PUBLIC FIELDS

    #endregion

    #region PRIVATE FIELDS

    /// <summary>
    /// Static, so the name-to-path map is shared by every instance.
    /// </summary>
    static Dictionary<string, string> RemoteFolderMap = new Dictionary<string, string>();
    #endregion

    #region PUBLIC METHODS


    public void Start()
    {
	}
	
	public void Start(XmlDocument xml)
	{
        // Only an empty map is filled, so any later config is ignored once the map holds an entry.
        if (RemoteFolderMap.Count <= 0)
        {
            ParseResourceXml rxml = new ParseResourceXml(xml);
            rxml.GetAllObjectsName(RemoteFolderMap);
            Debug.Log("RemoteFolderMap count : " + RemoteFolderMap.Count);
        }

        Start();
	}

    public void FixedUpdate()
    {

    }

    public void Quit()
    {

    }

    IEnumerator MyWaitForFixedUpdate()
    {
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// The listener runs synchronously inside this call: for a cached resource, and right after a
    /// new request starts. It is not called when the download completes.
    /// </summary>
    public void DownLoadResource(string name, OnDownloadFinished listener)
    {
        ResourceObject resource = ResourceCollection.FindResource(name);

        if (resource != null)
        {            
            //Find the same object in collection, no need to download, callback directly.
            MyWaitForFixedUpdate();
            if (listener != null)
            {
                listener(resource);
            }
        }
        else
        {
            // FindResource skips empty names, so an empty name is added on the first call. On a
            // later call, AddResource finds it, returns null, and the error below is logged.
            resource = ResourceCollection.AddResource(name);
            if (resource != null)
            {
                // A config entry for the name sends the request to the mapped path, which also
                // becomes the bundle name.
                if (RemoteFolderMap.ContainsKey(name))
                {
                    resource.DownloadWithPath(RemoteFolderMap[name]);
                }
                else
                {
                    resource.Download();
                }

                if (listener != null)
                {
                    listener(resource);
                }
            }
            else
            {
                Debug.LogError("Failed to create Download Object!");
            }
        }

    }

	/// <summary>
	/// Same lookup as above without a callback; the caller polls the returned object or yields on
	/// it.
	/// </summary>
	public ResourceObject DownLoadResource(string name)
	{
		ResourceObject resource = ResourceCollection.FindResource(name);
		
		if (resource != null)
		{
			return resource;
        }

        resource = ResourceCollection.AddResource(name);
        if (resource != null)
        {
            if (RemoteFolderMap.ContainsKey(name))
            {
                resource.DownloadWithPath(RemoteFolderMap[name]);
            }
            else
            {
                resource.Download();
            }
            return resource;
        }
		
		Debug.LogError("Failed to create Download Object!");
		return null;
	}

    public void RemoveAllResources()
    {
        ResourceCollection.RemoveAllResources();
    }

    public bool RemoveResource(string name)
    {
        return ResourceCollection.RemoveResource(name);
    }

    /// <summary>
    /// 获取资源对象
    /// </summary>
    /// <returns></returns>
    public ResourceObject GetResourceObject(string name)
    {
        return ResourceCollection.FindResource(name);
    }

    #endregion
    /// <summary>
    /// 下载对象列表
    /// </summary>
    #region STATIC PROPERTIES

    class ResourceCollection
        {
            /// <summary>
            /// Static store keyed by resource name, shared across every ResourceManagerEx.
            /// </summary>
            static Dictionary<string, ResourceObject> resourceObjectList = new Dictionary<string, ResourceObject>();

            public static ResourceObject FindResource(string name)
            {
                if (name.Length > 0 && resourceObjectList.ContainsKey(name))
                {
                    return resourceObjectList[name];
                }
                return null;
            }

            public static ResourceObject AddResource(string name)
            {
                if (!resourceObjectList.ContainsKey(name))
                {
                    ResourceObject resourceObject = new ResourceObject(name);
                    resourceObjectList.Add(name, resourceObject);
                    return resourceObject;
                }
                return null;
            }

            /// <summary>
            /// Clear(false) unloads the bundle but keeps objects already loaded from it, then the
            /// entry is dropped. Returns false for unknown names.
            /// </summary>
            public static bool RemoveResource(string name)
            {
                if (resourceObjectList.ContainsKey(name))
                {
                    ResourceObject resourceObject = resourceObjectList[name];
                    if (resourceObject != null)
                    {
                        resourceObject.Clear(false);
                    }
                    return resourceObjectList.Remove(name);
                }
                return false;
            }
            public static void RemoveAllResources()
            {
                // Each entry's bundle is unloaded before the dictionary loses its references to
                // them.
                foreach (ResourceObject resourceObject in resourceObjectList.Values)
                {
                    resourceObject.Clear(false);
                }
                resourceObjectList.Clear();
            }
        }
    #endregion
}
