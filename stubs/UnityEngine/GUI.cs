// Stand-in for Unity (UnityEngine): the immediate-mode GUI with its origin at the top left. Nothing is
// drawn; buttons, toggles and sliders answer the pointer, laid out as Unity's GUI and GUILayout do.
using System.Linq;

namespace UnityEngine
{
    public class RectOffset
    {
        public int top;
    }

    public class GUIStyle
    {
        public RectOffset margin = new RectOffset();
        public float fixedWidth, fixedHeight;
        /// <summary>
        /// Every style name gives a blank style here, whereas Unity looks the name up in the
        /// current skin.
        /// </summary>
        public static implicit operator GUIStyle(string styleName) => new GUIStyle();
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle(), toggle = new GUIStyle();
    }

    public static class GUI
    {
        static readonly GUISkin defaultSkin = new GUISkin();
        static GUISkin current;
        internal static Vector2 origin;

        /// <summary>Null sets the default skin.</summary>
        public static GUISkin skin { get => current ?? defaultSkin; set => current = value; }

        internal static bool PointerIn(Rect r) => r.Contains(Pointer);
        internal static Vector2 Pointer => new Vector2(Input.mousePosition.x - origin.x, Screen.height - Input.mousePosition.y - origin.y);

        public static void Box(Rect position, string text) { }
        /// <summary>
        /// Only the release point is checked here, whereas Unity's button also needs the press to
        /// have begun over it.
        /// </summary>
        public static bool Button(Rect position, string text) => Input.GetMouseButtonUp(0) && PointerIn(position);
        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);

        public delegate void WindowFunction(int id);
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            var outer = origin;
            origin = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
            func(id);
            origin = outer;
            return clientRect;
        }
    }

    public sealed class GUILayoutOption
    {
        internal bool height;
        internal float value;
    }

    // Elements go left to right in a horizontal group and top to bottom in an area, sized by their options.
    public static class GUILayout
    {
        /// <summary>
        /// Elements take these sizes unless options say otherwise, whereas Unity measures them from
        /// their content and style.
        /// </summary>
        const float DefaultWidth = 100, DefaultHeight = 20;
        static Vector2 outer;
        static float x, y, rowHeight;
        static bool inRow;

        public static void BeginArea(Rect screenRect)
        {
            outer = GUI.origin;
            GUI.origin = new Vector2(outer.x + screenRect.x, outer.y + screenRect.y);
            x = y = 0;
        }
        public static void EndArea() => GUI.origin = outer;

        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options)
        {
            inRow = true;
            x = 0;
            rowHeight = Size(options, true, DefaultHeight);
        }
        public static void EndHorizontal()
        {
            inRow = false;
            y += rowHeight;
        }

        static float Size(GUILayoutOption[] options, bool height, float otherwise) => options.FirstOrDefault(o => o.height == height)?.value ?? otherwise;

        static Rect Next(GUILayoutOption[] options)
        {
            var r = new Rect(x, y, Size(options, false, DefaultWidth), Size(options, true, inRow ? rowHeight : DefaultHeight));
            if (inRow) x += r.width; else y += r.height;
            return r;
        }

        public static void Label(string text, params GUILayoutOption[] options) => Next(options);
        public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options) => Next(options);
        /// <summary>
        /// Takes no space here, whereas Unity's flexible space grows to fill what the group leaves.
        /// </summary>
        public static void FlexibleSpace() { }

        // Follows the pointer while button 0 is held inside it.
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            var r = Next(options);
            return Input.GetMouseButton(0) && GUI.PointerIn(r) ? leftValue + (GUI.Pointer.x - r.x) / r.width * (rightValue - leftValue) : value;
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) =>
            GUI.PointerIn(Next(options)) && Input.GetMouseButtonUp(0) ? !value : value;

        public static GUILayoutOption Width(float width) => new GUILayoutOption { value = width };
        public static GUILayoutOption Height(float height) => new GUILayoutOption { height = true, value = height };
    }
}
