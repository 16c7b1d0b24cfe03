// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, Event ...). It draws nothing:
// on the repaint pass it records each control's text in GUI.Drawn, so a frame can be printed, and
// on a synthetic click it lets a caller press a control or set a slider by its text.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Delete = 127,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, RightCommand = 309, LeftCommand = 310
    }

    public class Event
    {
        public static Event current;
        public EventType type;
        public KeyCode keyCode;
        public int button;
        internal Vector2 rawMouse;
        internal Vector2 rawDelta;
        public Vector2 delta { get => Scaled(rawDelta, false); set => rawDelta = value; }
        public Vector2 mousePosition => Scaled(rawMouse, true);
        private static Vector2 Scaled(Vector2 v, bool local)
        {
            float sx = GUI.matrix.m00 == 0 ? 1 : GUI.matrix.m00, sy = GUI.matrix.m11 == 0 ? 1 : GUI.matrix.m11;
            var p = new Vector2(v.x / sx, v.y / sy);
            return local ? p - GUI.WindowOrigin : p;
        }
        public void Use() => type = EventType.Used;
    }

    public class GUIContent
    {
        /// <summary>
        /// Each read builds a new empty content here, while Unity keeps one shared static instance,
        /// so changing its text here affects no other caller.
        /// </summary>
        public static GUIContent none => new GUIContent("");
        public string text;
        public string tooltip;
        public GUIContent() : this("") { }
        public GUIContent(string text) : this(text, "") { }
        public GUIContent(string text, string tooltip) { this.text = text ?? ""; this.tooltip = tooltip ?? ""; }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public class GUIStyleState { public Texture2D background; public Color textColor = Color.white; }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap, richText;
        public RectOffset padding = new RectOffset(), margin = new RectOffset(), border = new RectOffset(), overflow = new RectOffset();
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
        public GUIStyle() { }
        /// <summary>
        /// The copy shares the source's RectOffset and GUIStyleState objects, so changing the
        /// copy's padding or text colour also changes the source, whereas in Unity the copy gets
        /// its own.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText;
            padding = other.padding; margin = other.margin; border = other.border; overflow = other.overflow;
            normal = other.normal; hover = other.hover; active = other.active; focused = other.focused;
            onNormal = other.onNormal; onHover = other.onHover; onActive = other.onActive; onFocused = other.onFocused;
        }
        /// <summary>An estimate: 0.6 of the font size per character, plus padding.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            int size = fontSize > 0 ? fontSize : 13;
            return new Vector2(content.text.Length * size * 0.6f + padding.left + padding.right, size * 1.4f + padding.top + padding.bottom);
        }
    }

    public class GUISkin
    {
        public Font font;
        public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), toggle = new GUIStyle(), textField = new GUIStyle(), window = new GUIStyle();
    }

    public class GUILayoutOption { }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
        public static int depth;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static bool enabled = true;
        public static string tooltip = "";
        /// <summary>What the last repaint pass drew, in order.</summary>
        public static readonly List<string> Drawn = new List<string>();
        public static string HoverText;
        internal static string PressText, SliderLabel, LastLabel = "";
        internal static int PressOccurrence = 1, PressSeen;
        internal static float SliderValue;
        internal static Vector2 WindowOrigin;
        private static int _draggingWindow = -1, _drawingWindow;
        private static Vector2 _dragMoved;

        internal static bool IsRepaint => Event.current != null && Event.current.type == EventType.Repaint;
        internal static void Record(string line) { if (IsRepaint) Drawn.Add(line); }

        internal static void Show(GUIContent content)
        {
            if (!string.IsNullOrEmpty(HoverText) && !string.IsNullOrEmpty(content.tooltip) && content.text.Contains(HoverText)) tooltip = content.tooltip;
        }

        internal static bool Pressed(GUIContent content)
        {
            Show(content);
            var ev = Event.current;
            if (ev == null || ev.type != EventType.MouseUp || PressText == null || !content.text.Contains(PressText)) return false;
            if (++PressSeen != PressOccurrence || !enabled) return false;
            PressText = null; ev.Use(); return true;
        }

        public static void Label(Rect position, string text, GUIStyle style) => Label(position, new GUIContent(text), style);
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Show(content); Record("[Label] " + content.text); }
        public static void Box(Rect position, string text, GUIStyle style) => Box(position, new GUIContent(text), style);
        public static void Box(Rect position, GUIContent content, GUIStyle style) { Show(content); Record("[Box] " + content.text); }
        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, new GUIContent(text), style);
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { Record("[Button] " + content.text); return Pressed(content); }
        public static void DrawTexture(Rect position, Texture image) => DrawTexture(position, image, ScaleMode.StretchToFill);
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            // Nothing is drawn and the texture is ignored. A line is recorded only when GUI.color
            // is not pure white, so a printed frame shows tinted textures alone.
            if (color != Color.white) Record(string.Format(CultureInfo.InvariantCulture, "[Texture {0:0.##},{1:0.##},{2:0.##},{3:0.##}]", color.r, color.g, color.b, color.a));
        }

        public delegate void WindowFunction(int id);

        /// <summary>A window that a component's OnGUI asked for, with the matrix of that moment.</summary>
        internal sealed class RecordedWindow { internal int Id; internal Rect Rect; internal WindowFunction Func; internal Matrix4x4 Matrix; }
        /// <summary>The list that GUI.Window adds to: that of the component whose OnGUI runs.</summary>
        internal static List<RecordedWindow> Recording = new List<RecordedWindow>();

        /// <summary>Records the window; UnityHost calls its function around the component's OnGUI.</summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content, GUIStyle style)
        {
            if (id == _draggingWindow) { clientRect.x += _dragMoved.x; clientRect.y += _dragMoved.y; _dragMoved = Vector2.zero; }
            if (Event.current != null && Event.current.type == EventType.MouseUp) _draggingWindow = -1;
            Recording.Add(new RecordedWindow { Id = id, Rect = clientRect, Func = func, Matrix = matrix });
            return clientRect;
        }

        internal static void CallWindow(RecordedWindow window)
        {
            matrix = window.Matrix; WindowOrigin = window.Rect.position; _drawingWindow = window.Id;
            Record(string.Format(CultureInfo.InvariantCulture, "[Window {0:0.#},{1:0.#},{2:0.#},{3:0.#}]", window.Rect.x, window.Rect.y, window.Rect.width, window.Rect.height));
            try { window.Func(window.Id); } finally { WindowOrigin = Vector2.zero; }
        }

        public static void DragWindow(Rect position)
        {
            var ev = Event.current;
            if (ev == null) return;
            if (ev.type == EventType.MouseDown && position.Contains(ev.mousePosition)) { _draggingWindow = _drawingWindow; ev.Use(); }
            else if (ev.type == EventType.MouseDrag && _draggingWindow == _drawingWindow) { _dragMoved += ev.delta; ev.Use(); }
        }
    }

    public static class GUILayout
    {
        private static GUIContent C(string text) => new GUIContent(text);
        /// <summary>
        /// These options ignore their argument and carry no size, so nothing here depends on them,
        /// unlike Unity, where they fix or bound a control's size.
        /// </summary>
        public static GUILayoutOption Width(float w) => new GUILayoutOption();
        public static GUILayoutOption Height(float h) => new GUILayoutOption();
        public static GUILayoutOption MinHeight(float h) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption();
        public static GUILayoutOption ExpandHeight(bool e) => new GUILayoutOption();

        public static void Label(string text, params GUILayoutOption[] options) => Label(C(text), GUI.skin.label, options);
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => Label(C(text), style, options);
        public static void Label(GUIContent content, params GUILayoutOption[] options) => Label(content, GUI.skin.label, options);
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Show(content); GUI.LastLabel = content.text; GUI.Record("[Label] " + content.text);
        }

        public static bool Button(string text, params GUILayoutOption[] options) => Button(C(text), GUI.skin.button, options);
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => Button(C(text), style, options);
        public static bool Button(GUIContent content, params GUILayoutOption[] options) => Button(content, GUI.skin.button, options);
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Record("[Button] " + content.text + (GUI.enabled ? "" : " (disabled)")); return GUI.Pressed(content);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => Toggle(value, C(text), GUI.skin.toggle, options);
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) => Toggle(value, C(text), style, options);
        public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options) => Toggle(value, content, GUI.skin.toggle, options);
        public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Record("[Toggle " + (value ? "on" : "off") + "] " + content.text); return GUI.Pressed(content) ? !value : value;
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            GUI.Record(string.Format(CultureInfo.InvariantCulture, "[Slider] {0}={1:0.###}", GUI.LastLabel, value));
            var ev = Event.current;
            if (ev == null || ev.type != EventType.MouseUp || GUI.SliderLabel == null || !GUI.LastLabel.Contains(GUI.SliderLabel) || !GUI.enabled) return value;
            GUI.SliderLabel = null; ev.Use();
            return Mathf.Clamp(GUI.SliderValue, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
        }

        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        /// <summary>
        /// Groups do nothing here, unlike Unity, which arranges the enclosed controls. Controls are
        /// only recorded in call order.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        /// <summary>
        /// The scroll position comes back unchanged because no scrolling happens here, while Unity
        /// returns the position after any drag or wheel input.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
    }

    public static class GUILayoutUtility
    {
        /// <summary>
        /// Always placed at the origin with the requested size and no layout, whereas Unity
        /// reserves space in the current group and returns where it landed.
        /// </summary>
        public static Rect GetRect(float width, float height, params GUILayoutOption[] options) => new Rect(0, 0, width, height);
        /// <summary>
        /// Always Rect.zero here, while Unity gives the rect of the last layout control.
        /// </summary>
        public static Rect GetLastRect() => Rect.zero;
    }
}
