// Stand-in for UnityEngine.Input, KeyCode and Touch: fed by the stand-in player's key/touch/finger/tilt commands.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> s_Queued = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> s_Held = new Dictionary<KeyCode, int>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static readonly Queue<Vector2> s_QueuedTouches = new Queue<Vector2>();
        private static Touch[] s_Touches = new Touch[0];
        private static Vector2? s_Releasing;
        private static Vector3 s_MousePosition;
        // Held fingers by id, and what each does in the frames to come (one step a frame).
        private static readonly SortedDictionary<int, Touch> s_Fingers = new SortedDictionary<int, Touch>();
        private static readonly List<Touch> s_QueuedFingers = new List<Touch>();
        private static Vector3 s_Acceleration = new Vector3(0f, 0f, -1f);

        // Player commands: a key held for N frames, a tap at (x, y) (began this frame, ended the next).
        public static void QueueKey(KeyCode key, int frames)
        {
            s_Queued[key] = Math.Max(1, frames);
        }

        public static void QueueTouch(float x, float y)
        {
            s_QueuedTouches.Enqueue(new Vector2(x, y));
        }

        // A finger that goes down, moves or lifts (Began, Moved, Ended) in a coming frame; it is held in between.
        public static void QueueFinger(int fingerId, TouchPhase phase, Vector2 position)
        {
            Touch t = MakeTouch(position, phase);
            t.fingerId = fingerId;
            s_QueuedFingers.Add(t);
        }

        // The device's tilt, kept until it is changed.
        public static void SetAcceleration(Vector3 value)
        {
            s_Acceleration = value;
        }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (KeyCode k in new List<KeyCode>(s_Held.Keys))
            {
                if (--s_Held[k] <= 0)
                {
                    s_Held.Remove(k);
                    s_Up.Add(k);
                }
            }
            foreach (KeyValuePair<KeyCode, int> q in s_Queued)
            {
                s_Held[q.Key] = q.Value;
                s_Down.Add(q.Key);
            }
            s_Queued.Clear();
            List<Touch> touches = new List<Touch>();
            if (s_Releasing.HasValue)
            {
                touches.Add(MakeTouch(s_Releasing.Value, TouchPhase.Ended));
                s_Up.Add(KeyCode.Mouse0);
                s_Releasing = null;
            }
            else if (s_QueuedTouches.Count > 0)
            {
                Vector2 p = s_QueuedTouches.Dequeue();
                touches.Add(MakeTouch(p, TouchPhase.Began));
                s_Down.Add(KeyCode.Mouse0);
                s_MousePosition = new Vector3(p.x, p.y, 0f);
                s_Releasing = p;
            }
            foreach (int id in new List<int>(s_Fingers.Keys))
            {
                Touch held = s_Fingers[id];
                int next = s_QueuedFingers.FindIndex(q => q.fingerId == id);
                if (next < 0 && held.phase == TouchPhase.Ended)
                {
                    s_Fingers.Remove(id);
                    continue;
                }
                held.deltaPosition = Vector2.zero;
                held.phase = TouchPhase.Stationary;
                if (next >= 0)
                {
                    Touch step = s_QueuedFingers[next];
                    s_QueuedFingers.RemoveAt(next);
                    held.deltaPosition = step.phase == TouchPhase.Ended ? Vector2.zero : step.position - held.position;
                    held.position = step.phase == TouchPhase.Ended ? held.position : step.position;
                    held.phase = step.phase;
                }
                s_Fingers[id] = held;
            }
            foreach (Touch q in s_QueuedFingers.ToArray())
            {
                if (q.phase == TouchPhase.Began && !s_Fingers.ContainsKey(q.fingerId))
                {
                    s_Fingers[q.fingerId] = q;
                    s_QueuedFingers.Remove(q);
                }
            }
            touches.AddRange(s_Fingers.Values);
            s_Touches = touches.ToArray();
        }

        private static Touch MakeTouch(Vector2 p, TouchPhase phase)
        {
            Touch t = new Touch();
            t.position = p;
            t.phase = phase;
            return t;
        }

        internal static void Reset()
        {
            s_Queued.Clear();
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_QueuedTouches.Clear();
            s_Touches = new Touch[0];
            s_Releasing = null;
            s_Fingers.Clear();
            s_QueuedFingers.Clear();
            s_Acceleration = new Vector3(0f, 0f, -1f);
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.ContainsKey(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            // Unity smooths Horizontal and Vertical toward the held direction over several frames.
            // This stub returns -1, 0 or 1 at once from the arrow and WASD keys. When both
            // directions are held, they cancel to 0.
            if (axisName == "Horizontal")
            {
                return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
            }
            if (axisName == "Vertical")
            {
                return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
            }
            // An axis name other than the two above gives 0 in this stub, where Unity throws an
            // ArgumentException for an axis that is not set up.
            return 0f;
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 exists here. It reads as held only from the frame a queued tap begins
            // until the frame it ends. Buttons 1 and 2 always read false, unlike Unity, which
            // reports the real mouse buttons.
            return button == 0 && s_Releasing.HasValue;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_Down.Contains(KeyCode.Mouse0);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_Up.Contains(KeyCode.Mouse0);
        }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static Vector3 acceleration
        {
            get { return s_Acceleration; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])s_Touches.Clone(); }
        }

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }
    }
}
