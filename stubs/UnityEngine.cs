// Stand-in for the Unity engine (UnityEngine.dll), which no registry serves. It is not an engine:
// it holds the objects, time, screen, cursor and input state that the plug-in reads, and
// UnityHost runs the frames (Start, Update, LateUpdate, OnGUI per event) that Unity would run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52, HideAndDontSave = 61 }
    public enum CursorLockMode { None, Locked, Confined }
    public enum SystemLanguage { English = 10, French = 14, German = 15, Japanese = 22, Unknown = 42 }
    public enum TextureFormat { RGBA32 = 4 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum FilterMode { Point, Bilinear }

    /// <summary>
    /// Unlike Unity's Object, this class does not override ==, so a destroyed object still compares
    /// unequal to null. Check IsDestroyed instead.
    /// </summary>
    public class Object
    {
        public string name = "";
        public HideFlags hideFlags;
        public bool IsDestroyed { get; private set; }
        /// <summary>
        /// Does nothing here, since this stub has no scene loads to survive.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
        /// <summary>
        /// Destruction runs at once, with OnDisable and OnDestroy called inside this call, while
        /// Unity defers the actual destroy until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null || obj.IsDestroyed) return;
            obj.IsDestroyed = true;
            if (obj is GameObject go) { UnityHost.Objects.Remove(go); foreach (var c in go.Components.ToList()) Destroy(c); }
            else if (obj is Component comp)
            {
                if (comp is Behaviour b && b.enabled) UnityHost.Call(comp, "OnDisable");
                UnityHost.Call(comp, "OnDestroy");
                comp.gameObject.Components.Remove(comp);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        public GameObject(string name) { this.name = name; UnityHost.Objects.Add(this); }
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            Components.Add(c);
            UnityHost.Call(c, "Awake");
            if (c is Behaviour b && b.enabled) UnityHost.Call(c, "OnEnable");
            return c;
        }
        public T GetComponent<T>() where T : Component => Components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object { public GameObject gameObject { get; internal set; } }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; if (gameObject != null) UnityHost.Call(this, value ? "OnEnable" : "OnDisable"); }
        }
    }

    public class MonoBehaviour : Behaviour { internal bool Started; internal List<GUI.RecordedWindow> Windows = new List<GUI.RecordedWindow>(); }

    public class AudioSource : Behaviour { public float pitch = 1f; }

    public static class Time
    {
        /// <summary>
        /// Never follows the clock here because only RunFrame changes it, and timeScale affects
        /// nothing in this stub.
        /// </summary>
        public static float unscaledTime;
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// Plain settable fields that start at 1920 by 1080, unlike Unity, where these report the
        /// actual window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application { public static SystemLanguage systemLanguage = SystemLanguage.English; }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
        public static bool GetKey(KeyCode key) => Held.Contains(key) || Down.Contains(key);
    }

    public static class Random
    {
        public static System.Random Source = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : Source.Next(minInclusive, maxExclusive);
    }

    public class Font : Object
    {
        public static List<string> InstalledFontNames = new List<string>();
        public string[] fontNames = new string[0];
        public int fontSize;
        public static string[] GetOSInstalledFontNames() => InstalledFontNames.ToArray();
        public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size)
        {
            var found = fontnames.Where(n => InstalledFontNames.Contains(n)).ToArray();
            return new Font { fontNames = found, fontSize = size, name = found.FirstOrDefault() ?? "Arial" };
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public readonly int width, height;
        public TextureWrapMode wrapMode;
        public FilterMode filterMode;
        private readonly Color[] _pixels;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; _pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color color) => _pixels[y * width + x] = color;
        public void SetPixels(Color[] colors) => Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length));
        public Color GetPixel(int x, int y) => _pixels[y * width + x];
        /// <summary>
        /// Does nothing, unlike Unity, which uploads the changed pixels to the GPU. Pixels set here
        /// can be read back at once anyway.
        /// </summary>
        public void Apply() { }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color Lerp(Color a, Color b, float t) { t = Mathf.Clamp01(t); return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }
        public static Color operator *(Color c, float f) => new Color(c.r * f, c.g * f, c.b * f, c.a * f);
        /// <summary>
        /// Compares each channel exactly, whereas Unity's Color == tolerates a tiny difference, so
        /// colours built by arithmetic can differ here where Unity finds them equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object o) => o is Color c && c == this;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})");
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
    }

    public struct Quaternion { public static Quaternion identity => new Quaternion(); }

    /// <summary>
    /// Only the two scale entries exist, and TRS drops position and rotation, unlike Unity's full
    /// 4x4 matrix, so GUI scaling is all it can express.
    /// </summary>
    public struct Matrix4x4
    {
        public float m00, m11;
        public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1 };
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { m00 = s.x, m11 = s.y };
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public static Rect zero => new Rect(0, 0, 0, 0);
        public float xMin => x;
        public float yMin => y;
        public float xMax => x + width;
        public float yMax => y + height;
        public Vector2 position => new Vector2(x, y);
        public Vector2 size => new Vector2(width, height);
        public bool Contains(Vector2 p) => p.x >= x && p.x < xMax && p.y >= y && p.y < yMax;
        public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
        public static bool operator !=(Rect a, Rect b) => !(a == b);
        public override bool Equals(object o) => o is Rect r && r == this;
        public override int GetHashCode() => HashCode.Combine(x, y, width, height);
        public override string ToString() => FormattableString.Invariant($"(x:{x:0.##}, y:{y:0.##}, width:{width:0.##}, height:{height:0.##})");
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0f, 1f);
        public static int RoundToInt(float v) => (int)Math.Round(v, MidpointRounding.ToEven);
        public static float Round(float v) => (float)Math.Round(v, MidpointRounding.ToEven);
        public static float Abs(float v) => Math.Abs(v);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float InverseLerp(float a, float b, float v) => a == b ? 0f : Clamp01((v - a) / (b - a));
        public static float Sqrt(float v) => (float)Math.Sqrt(v);
        public static float Sin(float v) => (float)Math.Sin(v);
    }

    /// <summary>
    /// Runs the frames that Unity runs: Start once, Update, LateUpdate, then OnGUI for a layout
    /// pass, each queued input event and a repaint pass. Time.unscaledTime moves on 1/60 s a frame.
    /// </summary>
    public static class UnityHost
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<Event> _queued = new List<Event>();
        private static readonly List<KeyCode> _keys = new List<KeyCode>();
        public static Vector2 MousePosition;

        internal static void Call(object target, string method)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            m?.Invoke(target, null);
        }

        public static void PressKey(KeyCode key) { _keys.Add(key); _queued.Add(new Event { type = EventType.KeyDown, keyCode = key }); }

        public static void Mouse(EventType type, float x, float y)
        {
            var delta = new Vector2(x, y) - MousePosition;
            MousePosition = new Vector2(x, y);
            _queued.Add(new Event { type = type, rawMouse = MousePosition, delta = delta });
        }

        /// <summary>Queues a click (mouse-up) that presses the nth control whose text holds the words.</summary>
        public static void Press(string words, int occurrence = 1) { GUI.PressText = words; GUI.PressOccurrence = occurrence; _queued.Add(new Event { type = EventType.MouseUp, rawMouse = new Vector2(-1, -1) }); }

        /// <summary>Queues a change of the slider drawn after the label that holds the words.</summary>
        public static void SetSlider(string label, float value) { GUI.SliderLabel = label; GUI.SliderValue = value; _queued.Add(new Event { type = EventType.MouseUp, rawMouse = new Vector2(-1, -1) }); }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) RunFrame(); }

        public static void RunFrame()
        {
            Input.Down.Clear();
            foreach (var k in _keys) Input.Down.Add(k);
            _keys.Clear();
            var events = new List<Event>(_queued); _queued.Clear();
            var behaviours = Objects.ToList().SelectMany(o => o.Components.ToList()).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours) if (b.enabled && !b.IsDestroyed && !b.Started) { b.Started = true; Call(b, "Start"); }
            foreach (var b in behaviours) if (b.enabled && !b.IsDestroyed) Call(b, "Update");
            foreach (var b in behaviours) if (b.enabled && !b.IsDestroyed) Call(b, "LateUpdate");
            var passes = new List<Event> { new Event { type = EventType.Layout } };
            passes.AddRange(events);
            passes.Add(new Event { type = EventType.Repaint });
            foreach (var ev in passes)
            {
                if (ev.type == EventType.Repaint) GUI.Drawn.Clear();
                GUI.PressSeen = 0;
                // An input event reaches the windows a component recorded in its last pass before
                // its OnGUI; the layout and repaint passes draw the windows after it.
                bool input = ev.type != EventType.Layout && ev.type != EventType.Repaint;
                foreach (var b in behaviours)
                {
                    if (!b.enabled || b.IsDestroyed) continue;
                    Event.current = ev; GUI.tooltip = ""; GUI.color = Color.white; GUI.enabled = true;
                    if (input) foreach (var w in b.Windows) GUI.CallWindow(w);
                    GUI.matrix = Matrix4x4.identity; GUI.Recording = b.Windows = new List<GUI.RecordedWindow>();
                    Call(b, "OnGUI");
                    if (!input) foreach (var w in b.Windows) GUI.CallWindow(w);
                }
                if (ev.type == EventType.MouseUp && ev.rawMouse.x < 0) { GUI.PressText = null; GUI.SliderLabel = null; }
            }
            Event.current = null;
            Time.unscaledTime += 1f / 60f;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { public static EventSystem current; }
}
