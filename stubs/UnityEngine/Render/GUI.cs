// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIUtility, Event, Graphics, Gizmos, GUIText): nothing drawn; a button answers the player's `click LABEL`.
namespace UnityEngine
{
    // The game's own global EventType hides this one where both are in scope.
    public enum EventType
    {
        Repaint = 7
    }

    public sealed class Event
    {
        // The player runs OnGUI once a frame, as its repaint pass.
        private static readonly Event s_Current = new Event();
        public EventType type = EventType.Repaint;

        public static Event current
        {
            get { return s_Current; }
        }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState active = new GUIStyleState();
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;

        // True when the player has a pending click for this label.
        internal static bool Clicked(string label)
        {
            return PlayerLoop.ConsumeClick(label);
        }

        // A picture button answers to its texture's name.
        private static string LabelOf(Texture image)
        {
            return image == null ? null : image.name;
        }

        public static void Label(Rect position, string text)
        {
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        public static void Box(Rect position, string text)
        {
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static bool Button(Rect position, string text)
        {
            return Clicked(text);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Clicked(LabelOf(image));
        }

        // A click on the toggle's label flips it.
        public static bool Toggle(Rect position, bool value, string text)
        {
            return Clicked(text) ? !value : value;
        }

        // A click on one of the labels selects it.
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                if (Clicked(texts[i]))
                {
                    return i;
                }
            }
            return selected;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.Clicked(text);
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }
    }

    public static class GUIUtility
    {
        // Scales GUI.matrix by `scale` about the screen point `pivotPoint`.
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
            Matrix4x4 m = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1f))
                * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one);
            GUI.matrix = m * GUI.matrix;
        }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class GUIElement : Behaviour
    {
    }

    public sealed class GUIText : GUIElement
    {
        public string text = "";
    }
}
