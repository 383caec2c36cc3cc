// Stand-in for UnityEngine.GameObject (part): which objects come from a prefab.
namespace UnityEngine
{
    public sealed partial class GameObject
    {
        // An instance of a prefab, or a part made inside one (the prefab itself is m_IsPrefab).
        internal bool m_FromPrefab;
    }
}
