// Stand-in for the legacy shortcut properties of UnityEngine.Component (renderer, animation, audio, camera, guiText) and GameObject (renderer, animation, camera).
namespace UnityEngine
{
    public partial class Component
    {
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public GUIText guiText
        {
            get { return GetComponent<GUIText>(); }
        }
    }

    public sealed partial class GameObject
    {
        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }
    }
}
