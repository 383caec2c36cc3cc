// Stand-in for UnityEngine.AssetBundle: a downloaded bundle's main asset; bundles are never fetched here.
namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private Object m_MainAsset;

        internal AssetBundle(Object mainAsset)
        {
            m_MainAsset = mainAsset;
        }

        public Object mainAsset
        {
            get { return m_MainAsset; }
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_MainAsset = null;
        }
    }
}
