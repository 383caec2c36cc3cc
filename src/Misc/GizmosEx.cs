using UnityEngine;

namespace Misc
{
    /// <summary>
    /// Gizmo drawing on the ground plane. A Vector2 (x, y) is drawn at world (x, height, y); the
    /// height comes from a Vector3 argument when there is one, else it is 0. Text needs the
    /// editor's labels, so it shows in the editor only.
    /// </summary>
    public static class GizmosEx
    {
        private const int CircleSegments = 24;
        private const float TextLineHeight = 1f;

        public static void DrawLine(Vector2 from, Vector2 to)
        {
            Gizmos.DrawLine(Vector2Ex.To3D(from, 0f), Vector2Ex.To3D(to, 0f));
        }

        public static void DrawLine(Vector3 from, Vector2 to)
        {
            Gizmos.DrawLine(from, Vector2Ex.To3D(to, from.y));
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Gizmos.DrawLine(from, to);
        }

        public static void DrawCircle(Vector2 center, float radius)
        {
            DrawCircle(Vector2Ex.To3D(center, 0f), radius);
        }

        /// <summary>
        /// A horizontal circle around center.
        /// </summary>
        public static void DrawCircle(Vector3 center, float radius)
        {
            Vector3 last = center + new Vector3(radius, 0f, 0f);
            for (int i = 1; i <= CircleSegments; ++i)
            {
                float radian = 2f * Mathf.PI * i / CircleSegments;
                Vector3 next = center + new Vector3(radius * Mathf.Cos(radian), 0f, radius * Mathf.Sin(radian));
                Gizmos.DrawLine(last, next);
                last = next;
            }
        }

        /// <summary>
        /// A square of half size halfSize around center.
        /// </summary>
        public static void DrawRect(Vector2 center, float halfSize)
        {
            DrawRect(center.y + halfSize, center.y - halfSize, center.x - halfSize, center.x + halfSize);
        }

        public static void DrawRect(float top, float bottom, float left, float right)
        {
            DrawQuadrangle(new Vector2(left, top), new Vector2(right, top),
                new Vector2(right, bottom), new Vector2(left, bottom), 0f);
        }

        public static void DrawQuadrangle(Vector2 a, Vector2 b, Vector2 c, Vector2 d, float height)
        {
            Vector3 a3 = Vector2Ex.To3D(a, height);
            Vector3 b3 = Vector2Ex.To3D(b, height);
            Vector3 c3 = Vector2Ex.To3D(c, height);
            Vector3 d3 = Vector2Ex.To3D(d, height);
            Gizmos.DrawLine(a3, b3);
            Gizmos.DrawLine(b3, c3);
            Gizmos.DrawLine(c3, d3);
            Gizmos.DrawLine(d3, a3);
        }

        public static void DrawText(Vector2 position, string text)
        {
            DrawText(Vector2Ex.To3D(position, 0f), 0, text);
        }

        public static void DrawText(Vector3 position, string text)
        {
            DrawText(position, 0, text);
        }

        /// <summary>
        /// Text on the given line above position, so several texts on one object do not overlap.
        /// </summary>
        public static void DrawText(Vector3 position, int line, string text)
        {
#if UNITY_EDITOR
            UnityEditor.Handles.Label(position + new Vector3(0f, line * TextLineHeight, 0f), text);
#endif
        }
    }
}
