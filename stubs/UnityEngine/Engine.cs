// Stand-in for the Unity engine (UnityEngine.dll): maths, logging, application, screen, camera,
// PlayerPrefs, audio and renderer values, and the Android bridge, as far as the scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so the result never reaches max here, while Unity's float
        /// Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            // The stack trace handed to the callback is always empty here, where Unity passes one.
            Application.logCallback?.Invoke(text, string.Empty, type);
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Unknown = 42, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback logCallback;

        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Fixed at LinuxPlayer whatever the host, so checks for Android or IPhonePlayer always
        /// fail here, where Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>
        /// A folder beside the running assembly, so the game and the tests keep their own saves.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The device's language, read from the process's UI culture.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only zh and en are told apart: any other language, French included, gives
                // Unknown, and Chinese never comes out as ChineseSimplified or ChineseTraditional,
                // where Unity reports these.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "zh": return SystemLanguage.Chinese;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        /// <summary>
        /// Nothing is rendered here: writes a blank PNG, relative to persistentDataPath.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), blankPng);
        }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadSceneAsync(name); }
        /// <summary>
        /// Only sets a flag on Player, instead of closing the application as Unity's player does.
        /// </summary>
        public static void Quit() { Player.quitRequested = true; }
        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size of 540 by 960 whatever the host, where Unity reports the real
        /// screen.
        /// </summary>
        public static int width { get { return 540; } }
        public static int height { get { return 960; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    public class Camera : Component
    {
        public float aspect = (float)Screen.width / Screen.height;
        public float fieldOfView = 60f;

        /// <summary>
        /// The first active camera in the scene.
        /// </summary>
        public static Camera main
        {
            get
            {
                // Takes the camera of the first active object, ignoring tags and the component's
                // enabled state, unlike Unity, which returns the first enabled camera tagged
                // MainCamera.
                foreach (var go in Player.AllObjects())
                    if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        public int pixelHeight { get { return Screen.height; } }

        /// <summary>
        /// A perspective camera at the origin looking along +z, with screen y growing upwards.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfHeight = p.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
            // Only the camera's position is added and its rotation is ignored, unlike Unity, which
            // applies the whole transform; the screen centre (270, 480, 10) gives nx = ny = 0, so
            // (0, 0, 10) plus the position.
            return new Vector3(nx * halfHeight * aspect, ny * halfHeight, p.z) + transform.position;
        }
    }

    /// <summary>
    /// Kept in a file under persistentDataPath, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] kv = line.Split('\t');
                            if (kv.Length == 2) values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
                        }
                }
                return values;
            }
        }

        static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue("i:" + key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values["i:" + key] = value.ToString(CultureInfo.InvariantCulture);
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue("s:" + key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values["s:" + key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;

        /// <summary>
        /// No sound here: prints the clip's name.
        /// </summary>
        public void Play()
        {
            Console.WriteLine("AudioSource.Play: " + (clip != null ? clip.name : "none"));
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }
        public Material(Material source) { if (source != null) foreach (var kv in source.colors) colors[kv.Key] = kv.Value; }

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class MeshRenderer : Component
    {
        Material mMaterial;
        MeshRenderer mOwner;

        /// <summary>
        /// Each renderer gets its own copy on first use, as in the engine.
        /// </summary>
        public Material material
        {
            get
            {
                if (mMaterial == null || mOwner != this)
                {
                    mMaterial = new Material(mMaterial);
                    mOwner = this;
                }
                return mMaterial;
            }
        }

        internal override string Show()
        {
            return mMaterial == null ? null : string.Format(CultureInfo.InvariantCulture, "alpha {0:F2}", mMaterial.GetColor("_Color").a);
        }
    }

    /// <summary>
    /// No phone here: a call on the Java side is printed.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            // Gives a new object named after the field instead of reading a Java static field as
            // Unity does; any T that is not AndroidJavaObject makes the cast throw
            // InvalidCastException.
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("AndroidJavaObject.Call " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
