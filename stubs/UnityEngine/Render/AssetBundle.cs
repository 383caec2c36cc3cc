// Stand-in for UnityEngine.AssetBundle: a downloaded bundle's main asset; bundles are never fetched here.
namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        public Object mainAsset
        {
            get { return null; }
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
