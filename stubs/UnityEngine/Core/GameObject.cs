// Stand-in for UnityEngine.GameObject: components, activation, lookup and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_KeepOnLoad;
        // A prefab (from Resources.Load) is not in the scene: it only serves Instantiate.
        internal bool m_IsPrefab;
        // An instance of a prefab, or a part made inside one.
        internal bool m_FromPrefab;
        // A blank that fills a scene object's unset field: scene content kept off the frame loop, not prefab art.
        internal bool m_FieldBlank;
        private Transform m_Transform;
        public int layer;
        /// <summary>
        /// This stub accepts any string as a tag. Unity logs an error when the tag is not defined
        /// in its tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            m_IsPrefab = prefab;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Transform.name = name;
            m_Components.Add(m_Transform);
            if (!prefab)
            {
                PlayerLoop.Register(this);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        // Unity 3: an object's activity is its own flag; a parent's does not reach its children.
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf; }
        }

        // Unity 3: active is this object's own flag.
        public bool active
        {
            get { return m_ActiveSelf; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                PlayerLoop.OnActiveChanged(this, now);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.SetActiveRecursively(state);
            }
            SetActive(state);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return PlayerLoop.AddComponent(this, type);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            // Unity's GetComponent returns null when no component matches. Here, a placeholder
            // object instead gains a blank component of the asked type through AddBlank, so later
            // calls find that same component.
            return m_Placeholder ? AddBlank(type) : null;
        }

        // A blank component of the asked type on a placeholder; a base type gets its plainest kind.
        private Component AddBlank(Type type)
        {
            Type make = type == typeof(Collider) ? typeof(BoxCollider) : type == typeof(Renderer) ? typeof(MeshRenderer) : type;
            // Missing prefab art holds engine components; the game adds its scripts itself where they belong.
            if (!typeof(Component).IsAssignableFrom(make) || make.IsAbstract || make.IsInterface
                || (((m_IsPrefab && !m_FieldBlank) || m_FromPrefab) && make.Assembly != typeof(GameObject).Assembly))
            {
                return null;
            }
            return PlayerLoop.AddComponent(this, make, true);
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            foreach (Component c in GetComponentsInChildren(type, false))
            {
                return c;
            }
            return m_Placeholder ? AddBlank(type) : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }

        private void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c) && (includeInactive || m_ActiveSelf))
                {
                    list.Add(c);
                }
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.gameObject.CollectInChildren(type, includeInactive, list);
            }
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = PlayerLoop.SendTo(this, methodName, value, true);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.FindGameObject(name);
        }
    }
}
