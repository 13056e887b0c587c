// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle): nothing is
// drawn; a button answers true when the `gui TEXT` command named its text for this OnGUI pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ImagePosition { ImageLeft = 0, ImageAbove = 1, ImageOnly = 2, TextOnly = 3 }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public ImagePosition imagePosition;
        public RectOffset margin = new RectOffset();
        public GUIStyleState normal = new GUIStyleState();
        public float fixedWidth, fixedHeight;
        public bool stretchHeight;
    }

    public class GUIContent
    {
    }

    public class GUISkin
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle horizontalSlider = new GUIStyle();
        public GUIStyle horizontalSliderThumb = new GUIStyle();

        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out GUIStyle style)) styles[styleName] = style = new GUIStyle();
            return style;
        }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        /// <summary>
        /// The text named by the last `gui` command; it counts for one OnGUI pass.
        /// </summary>
        internal static string pending;
        static string current;

        public static GUISkin skin = new GUISkin();

        internal static void BeginPass() { current = pending; pending = null; }
        internal static void EndPass() { current = null; }

        /// <summary>
        /// True once in a pass, for the first control whose text was named.
        /// </summary>
        internal static bool Hit(string text)
        {
            if (current == null || current != text) return false;
            current = null;
            return true;
        }

        public static bool Button(Rect position, string text) { return Hit(text); }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            func(id);
            return clientRect;
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Hit(text); }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        /// <summary>
        /// The scroll position always comes back unchanged because nothing here can scroll it. In
        /// Unity, the user's scrolling moves it.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        /// <summary>
        /// The value never moves here. Unity returns the value the user drags the thumb to.
        /// </summary>
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
        {
            for (int i = 0; i < texts.Length; i++) if (GUI.Hit(texts[i])) return i;
            return selected;
        }
    }
}
