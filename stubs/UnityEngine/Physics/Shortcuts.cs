// Stand-in for the legacy physics shortcuts of UnityEngine.Component and GameObject (rigidbody, collider).
namespace UnityEngine
{
    public partial class Component
    {
        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }
    }

    public sealed partial class GameObject
    {
        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }
    }
}
