// Stand-in for the Unity player's scene and frame loop: live objects, messages, coroutines, level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private class ComponentState
        {
            public bool Awoken;
            public bool Started;
            public bool Enabled;
        }

        private class Routine
        {
            public MonoBehaviour Owner;
            public Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public Coroutine Handle;
            public object Waiting;
            public float WaitUntil;
        }

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly Dictionary<Component, ComponentState> s_States = new Dictionary<Component, ComponentState>();
        private static readonly List<Routine> s_Routines = new List<Routine>();
        private static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        private static readonly List<string> s_Clicks = new List<string>();
        private static readonly List<string> s_ClicksThisFrame = new List<string>();
        private static string s_PendingLevel;
        private static bool s_PendingAdditive;
        private static AsyncOperation s_PendingOperation;
        private static readonly List<string> s_Levels = new List<string>();

        // ---- scene bookkeeping -------------------------------------------------------------

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static List<GameObject> LiveObjects()
        {
            return s_Objects.FindAll(g => !g.m_Destroyed);
        }

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> found = new List<Object>();
            for (int i = 0; i < s_Objects.Count; i++)
            {
                GameObject go = s_Objects[i];
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found;
        }

        // GameObject.Find: a root name, or a path "a/b/c" from a root; only active objects.
        internal static GameObject FindGameObject(string name)
        {
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy || go.name != first)
                {
                    continue;
                }
                if (slash < 0)
                {
                    if (go.transform.parent == null || name.IndexOf('/') < 0)
                    {
                        return go;
                    }
                    continue;
                }
                if (go.transform.parent != null)
                {
                    continue;
                }
                Transform t = go.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        // The game's scripts assembly, loaded before any type is looked up by name.
        internal static Assembly[] Assemblies()
        {
            try
            {
                Assembly.Load("Assembly-CSharp");
            }
            catch (System.IO.IOException)
            {
            }
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            return AddComponent(go, type, false);
        }

        // A blank component of missing scene content gets its public fields wired with placeholders first.
        internal static Component AddComponent(GameObject go, Type type, bool blank)
        {
            if (type == null)
            {
                return null;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            c.name = go.name;
            go.m_Components.Add(c);
            s_States[c] = new ComponentState();
            if (blank)
            {
                ScenePlayer.FillPlaceholders(c, new HashSet<string>());
            }
            Physics.Created(c);
            if (!go.m_IsPrefab && go.activeInHierarchy)
            {
                Wake(c);
            }
            return c;
        }

        private static ComponentState StateOf(Component c)
        {
            ComponentState s;
            if (!s_States.TryGetValue(c, out s))
            {
                s = new ComponentState();
                s_States[c] = s;
            }
            return s;
        }

        private static bool IsEnabled(Component c)
        {
            Behaviour b = c as Behaviour;
            return b == null || b.enabled;
        }

        private static void Wake(Component c)
        {
            ComponentState s = StateOf(c);
            if (!s.Awoken)
            {
                s.Awoken = true;
                Call(c, "Awake", null);
            }
            if (!c.m_Destroyed && IsEnabled(c) && !s.Enabled && c.gameObject.activeInHierarchy)
            {
                s.Enabled = true;
                Call(c, "OnEnable", null);
            }
        }

        internal static void OnActiveChanged(GameObject go, bool active)
        {
            if (go.m_IsPrefab)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed)
                {
                    continue;
                }
                if (active)
                {
                    Wake(c);
                }
                else
                {
                    ComponentState s = StateOf(c);
                    if (s.Enabled)
                    {
                        s.Enabled = false;
                        Call(c, "OnDisable", null);
                    }
                    StopCoroutines(c as MonoBehaviour);
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour b, bool enabled)
        {
            if (b.m_GameObject == null || b.m_GameObject.m_IsPrefab || !b.m_GameObject.activeInHierarchy)
            {
                return;
            }
            ComponentState s = StateOf(b);
            if (!s.Awoken)
            {
                return;
            }
            if (enabled && !s.Enabled)
            {
                s.Enabled = true;
                Call(b, "OnEnable", null);
            }
            else if (!enabled && s.Enabled)
            {
                s.Enabled = false;
                Call(b, "OnDisable", null);
            }
        }

        // ---- messages ----------------------------------------------------------------------

        private static MethodInfo FindMethod(Type type, string name, object arg, bool withArg)
        {
            string key = type.FullName + ":" + name + ":" + withArg;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name)
                    {
                        continue;
                    }
                    int n = m.GetParameters().Length;
                    if (n == 0 || (n == 1 && withArg))
                    {
                        if (found == null || n == 1)
                        {
                            found = m;
                        }
                    }
                }
            }
            s_Methods[key] = found;
            return found;
        }

        // Calls a message on one component; an exception is logged and the frame goes on.
        internal static bool Call(Component c, string name, object arg)
        {
            return Call(c, name, arg, false);
        }

        private static bool Call(Component c, string name, object arg, bool withArg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, arg, withArg || arg != null);
            if (m == null)
            {
                return false;
            }
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object result = m.Invoke(c, ps.Length == 0 ? null : new object[] { ConvertArg(arg, ps[0].ParameterType) });
                // Here, any message whose method returns an IEnumerator starts a coroutine, Update
                // and Awake included. Unity accepts a coroutine only for some messages, such as
                // Start, and reports an error for an Update written as one.
                if (result is IEnumerator && c is MonoBehaviour)
                {
                    StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        private static object ConvertArg(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg))
            {
                return arg == null && type.IsValueType ? Activator.CreateInstance(type) : arg;
            }
            if (arg is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                return type.IsEnum ? Enum.ToObject(type, arg) : Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            return arg;
        }

        // SendMessage: every live, enabled-or-not script on the object that has the method.
        internal static bool SendTo(GameObject go, string name, object arg, bool withArg)
        {
            bool received = false;
            if (go == null || go.m_Destroyed)
            {
                return false;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!c.m_Destroyed && c is MonoBehaviour)
                {
                    received |= Call(c, name, arg, withArg);
                }
            }
            return received;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour owner, string name, object arg)
        {
            MethodInfo m = FindMethod(owner.GetType(), name, arg, arg != null);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                return m.Invoke(owner, ps.Length == 0 ? null : new object[] { ConvertArg(arg, ps[0].ParameterType) }) as IEnumerator;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // ---- coroutines ---------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine();
            r.Owner = owner;
            r.Handle = new Coroutine();
            r.Stack.Push(routine);
            Step(r);
            if (!r.Handle.m_Done)
            {
                s_Routines.Add(r);
            }
            return r.Handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            if (owner == null)
            {
                return;
            }
            foreach (Routine r in s_Routines)
            {
                if (r.Owner == owner)
                {
                    r.Handle.m_Stopped = true;
                }
            }
        }

        private static bool Ready(Routine r, bool fixedStep)
        {
            object w = r.Waiting;
            if (w == null)
            {
                return !fixedStep;
            }
            if (w is WaitForFixedUpdate)
            {
                return fixedStep;
            }
            if (fixedStep)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= r.WaitUntil;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).m_Done || ((Coroutine)w).m_Stopped;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            if (w is WWW)
            {
                return ((WWW)w).isDone;
            }
            return true;
        }

        // Runs a coroutine to its next yield; nested IEnumerators run inside it.
        private static void Step(Routine r)
        {
            while (r.Stack.Count > 0)
            {
                IEnumerator top = r.Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    r.Handle.m_Done = true;
                    return;
                }
                if (!more)
                {
                    r.Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    r.Stack.Push((IEnumerator)y);
                    continue;
                }
                r.Waiting = y;
                if (y is WaitForSeconds)
                {
                    r.WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
                }
                return;
            }
            r.Handle.m_Done = true;
        }

        private static void RunRoutines(bool fixedStep)
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (r.Handle.m_Done || r.Handle.m_Stopped)
                {
                    continue;
                }
                if (r.Owner == null || !r.Owner.gameObject.activeInHierarchy)
                {
                    r.Handle.m_Stopped = true;
                    continue;
                }
                if (Ready(r, fixedStep))
                {
                    Step(r);
                }
            }
            s_Routines.RemoveAll(r => r.Handle.m_Done || r.Handle.m_Stopped);
        }

        // ---- destruction and cloning -------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_Children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.m_Destroyed = true;
                if (go.transform.m_Parent != null)
                {
                    go.transform.m_Parent.m_Children.Remove(go.transform);
                }
                s_Objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform)
            {
                DestroyNow(comp.gameObject);
            }
            else if (comp != null)
            {
                DestroyComponent(comp);
                comp.gameObject.m_Components.Remove(comp);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            ComponentState s = StateOf(c);
            if (s.Enabled)
            {
                s.Enabled = false;
                Call(c, "OnDisable", null);
            }
            if (s.Awoken)
            {
                Call(c, "OnDestroy", null);
            }
            StopCoroutines(c as MonoBehaviour);
            c.m_Destroyed = true;
            s_States.Remove(c);
        }

        private static void RunDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> p in s_DestroyQueue.ToArray())
            {
                if (Time.time >= p.Value)
                {
                    s_DestroyQueue.Remove(p);
                    DestroyNow(p.Key);
                }
            }
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                // An object that is neither a GameObject nor a Component is copied member by
                // member here, so its reference fields stay shared with the original. Unity makes
                // an independent copy of such an asset.
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CopyHierarchy(source, null, map);
            clone.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
            }
            if (rotation.HasValue)
            {
                clone.transform.rotation = rotation.Value;
            }
            foreach (Object o in map.Values)
            {
                if (o is Component && !(o is Transform))
                {
                    Remap(o, map);
                }
            }
            WakeHierarchy(clone);
            return original is GameObject ? (Object)clone : map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_Placeholder = source.m_Placeholder;
            copy.m_FromPrefab = source.m_IsPrefab || source.m_FromPrefab;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component cc = CopyComponent(c);
                cc.m_GameObject = copy;
                copy.m_Components.Add(cc);
                s_States[cc] = new ComponentState();
                Physics.Created(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.m_Children)
            {
                CopyHierarchy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // As Unity serializes a component: the engine's own state whole; a script's public fields,
        // while its other fields keep what its constructor gives.
        private static Component CopyComponent(Component c)
        {
            Type type = c.GetType();
            if (type.Assembly == typeof(Component).Assembly)
            {
                return (Component)c.CloneShallow();
            }
            Component cc = (Component)Activator.CreateInstance(type, true);
            cc.name = c.name;
            cc.m_Placeholder = c.m_Placeholder;
            for (Type t = type; t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Component).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, this stub leaves private fields marked SerializeField at their
                    // constructor values. A List or nested serializable class stays shared with
                    // the original instead of being copied, and only arrays are cloned, one level
                    // deep.
                    if ((engine || f.IsPublic) && !f.IsNotSerialized && !f.IsInitOnly)
                    {
                        object v = f.GetValue(c);
                        f.SetValue(cc, v is Array ? ((Array)v).Clone() : v);
                    }
                }
            }
            return cc;
        }

        private static void Remap(Object o, Dictionary<Object, Object> map)
        {
            for (Type t = o.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(o);
                    Object uo = v as Object;
                    Object mapped;
                    if ((object)uo != null && map.TryGetValue(uo, out mapped))
                    {
                        f.SetValue(o, mapped);
                    }
                    else if (v is Object[])
                    {
                        Object[] arr = (Object[])((Object[])v).Clone();
                        for (int i = 0; i < arr.Length; i++)
                        {
                            if ((object)arr[i] != null && map.TryGetValue(arr[i], out mapped))
                            {
                                arr[i] = mapped;
                            }
                        }
                        f.SetValue(o, arr);
                    }
                }
            }
        }

        private static void WakeHierarchy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!c.m_Destroyed && go.m_ActiveSelf)
                {
                    Wake(c);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                WakeHierarchy(child.gameObject);
            }
        }

        // ---- levels --------------------------------------------------------------------------

        internal static int LevelIndex(string name)
        {
            // Level numbers here follow the order in which names are first asked for, starting at
            // 0. A name never seen gets the next number. Unity takes a level's number from its
            // place in the build settings.
            int i = s_Levels.IndexOf(name);
            if (i < 0)
            {
                s_Levels.Add(name);
                i = s_Levels.Count - 1;
            }
            return i;
        }

        internal static AsyncOperation RequestLevel(string name, bool additive)
        {
            s_PendingLevel = name;
            s_PendingAdditive = additive;
            s_PendingOperation = new AsyncOperation();
            return s_PendingOperation;
        }

        private static void RunLevelLoad()
        {
            if (s_PendingLevel == null)
            {
                return;
            }
            string name = s_PendingLevel;
            bool additive = s_PendingAdditive;
            AsyncOperation op = s_PendingOperation;
            s_PendingLevel = null;
            if (!additive)
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.transform.parent == null && !go.m_KeepOnLoad)
                    {
                        DestroyNow(go);
                    }
                }
                s_DestroyQueue.RemoveAll(p => p.Key.m_Destroyed);
                Time.s_LevelLoadTime = Time.time;
            }
            Application.s_LoadedLevelName = name;
            Application.s_LoadedLevel = LevelIndex(name);
            op.m_Done = true;
            Debug.Log("level loaded: " + name);
            foreach (GameObject go in LiveObjects())
            {
                if (go.activeInHierarchy)
                {
                    SendTo(go, "OnLevelWasLoaded", Application.s_LoadedLevel, true);
                }
            }
        }

        // ---- the frame ---------------------------------------------------------------------

        internal static bool ConsumeClick(string label)
        {
            if (label != null && s_ClicksThisFrame.Contains(label))
            {
                s_ClicksThisFrame.Remove(label);
                return true;
            }
            return false;
        }

        public static void QueueClick(string label)
        {
            s_Clicks.Add(label);
        }

        private static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_Destroyed && mb.enabled)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in Scripts())
            {
                ComponentState s = StateOf(mb);
                if (s.Awoken && !s.Started && !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    s.Started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        private static void RunMessage(string name)
        {
            RunStarts();
            foreach (MonoBehaviour mb in Scripts())
            {
                if (!mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy && StateOf(mb).Started)
                {
                    Call(mb, name, null);
                }
            }
        }

        // One frame: FixedUpdate and physics (one fixed step), Update, coroutines, LateUpdate, OnGUI.
        public static void RunFrame()
        {
            Input.BeginFrame();
            s_ClicksThisFrame.Clear();
            s_ClicksThisFrame.AddRange(s_Clicks);
            s_Clicks.Clear();
            Time.BeginFrame();
            // Each frame runs exactly one FixedUpdate and one physics step of fixedDeltaTime
            // whenever timeScale is above zero. Unity runs as many fixed steps as the frame's
            // elapsed game time calls for, which may be none or several.
            if (Time.timeScale > 0f)
            {
                RunMessage("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                RunRoutines(true);
            }
            RunMessage("Update");
            RunRoutines(false);
            RunMessage("LateUpdate");
            // OnGUI is called once a frame here. Unity calls it several times a frame, once for
            // each GUI event, such as layout and repaint.
            RunMessage("OnGUI");
            RunDestroyQueue();
            RunLevelLoad();
            foreach (string label in s_ClicksThisFrame)
            {
                Debug.Log("click: no button '" + label + "' on screen");
            }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        // Frames at Unity's pace: one for each fixed step of wall time, for that many seconds, so sockets can answer.
        public static void RunSeconds(float seconds)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            int count = Mathf.RoundToInt(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < count; i++)
            {
                RunFrame();
                long ahead = (long)((i + 1) * Time.fixedDeltaTime * 1000f) - clock.ElapsedMilliseconds;
                if (ahead > 0)
                {
                    System.Threading.Thread.Sleep((int)ahead);
                }
            }
        }

        // Empties the scene, the clock and the loaded assets (tests start each from a clean player).
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_Objects.Clear();
            s_States.Clear();
            s_Routines.Clear();
            s_DestroyQueue.Clear();
            s_Clicks.Clear();
            s_PendingLevel = null;
            Time.Reset();
            Input.Reset();
            Resources.s_Loaded.Clear();
        }

        // Sends OnApplicationQuit to every live script.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Scripts())
            {
                Call(mb, "OnApplicationQuit", null);
            }
        }
    }
}
