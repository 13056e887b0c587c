// Stand-in for the Unity engine (UnityEngine.dll): Resources, TextAsset, AssetBundle and the views in
// Resources/*.prefab, written in the plain text format of shared/DESIGN.md (Views).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public string text { get { return Encoding.UTF8.GetString(data); } }

        /// <summary>
        /// A fresh copy on every read.
        /// </summary>
        public byte[] bytes { get { return (byte[])data.Clone(); } }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        internal static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            var key = (path, typeof(T));
            if (!cache.TryGetValue(key, out Object asset))
            {
                asset = Assets.Load(Folder, path, typeof(T));
                if (asset != null) cache[key] = asset;
            }
            return asset as T;
        }

        /// <summary>
        /// Unity's UnloadUnusedAssets runs over frames and frees assets that nothing references;
        /// this stub only empties the Load cache and returns an operation that is already done.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            cache.Clear();
            return new AsyncOperation { isDone = true };
        }
    }

    /// <summary>
    /// A bundle here is a folder laid out as Resources is.
    /// </summary>
    public class AssetBundle : Object
    {
        string folder;

        /// <summary>
        /// Unity reads a built bundle file; this stub takes a folder instead and gives null when
        /// that folder does not exist.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            return Directory.Exists(path) ? new AssetBundle { folder = path, name = Path.GetFileName(path) } : null;
        }

        public Object LoadAsset(string name, Type type) { return Assets.Load(folder, name, type); }
    }

    internal static class Assets
    {
        static readonly string[] textExtensions = { ".bytes", ".txt", ".json", ".csv" };

        internal static Object Load(string folder, string path, Type type)
        {
            string file = Path.Combine(folder, path);
            Object asset = null;
            // Only GameObject prefabs, TextAssets and AudioClips are found here and any other type
            // gives null, whereas Unity loads any asset type; the AudioClip made here holds no
            // sound data.
            if (type == typeof(GameObject) && File.Exists(file + ".prefab"))
                asset = Prefab(path, File.ReadAllLines(file + ".prefab"));
            else if (type == typeof(TextAsset))
            {
                string found = textExtensions.Select(e => file + e).FirstOrDefault(File.Exists);
                if (found != null) asset = new TextAsset(File.ReadAllBytes(found));
            }
            else if (type == typeof(AudioClip) && File.Exists(file + ".wav"))
                asset = new AudioClip();
            if (asset != null) asset.name = Path.GetFileName(path);
            return asset;
        }

        /// <summary>
        /// One line an object: its path below the root ('.' for the root), then component type names,
        /// each followed by field=value settings for it. Values with spaces are written in quotes.
        /// </summary>
        static GameObject Prefab(string path, string[] lines)
        {
            GameObject root = null;
            foreach (string raw in lines)
            {
                List<string> tokens = Tokens(raw);
                if (tokens.Count == 0 || tokens[0].StartsWith("#")) continue;
                GameObject go;
                if (tokens[0] == ".") go = root = new GameObject(Path.GetFileName(path), false);
                else
                {
                    string objectPath = tokens[0];
                    int slash = objectPath.LastIndexOf('/');
                    Transform parent = slash < 0 ? root.transform : root.transform.Find(objectPath.Substring(0, slash));
                    go = new GameObject(objectPath.Substring(slash + 1), false);
                    go.transform.Link(parent);
                }
                Component current = null;
                foreach (string token in tokens.Skip(1))
                {
                    int eq = token.IndexOf('=');
                    if (eq < 0)
                    {
                        Type type = FindType(token);
                        current = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                        continue;
                    }
                    Set(current, token.Substring(0, eq), token.Substring(eq + 1));
                }
            }
            return root;
        }

        static List<string> Tokens(string line)
        {
            var tokens = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false;
            foreach (char ch in line.Trim() + " ")
            {
                if (ch == '"') quoted = !quoted;
                else if (ch == ' ' && !quoted)
                {
                    if (sb.Length > 0) tokens.Add(sb.ToString());
                    sb.Clear();
                }
                else sb.Append(ch);
            }
            return tokens;
        }

        static Type FindType(string name)
        {
            Type type = typeof(Assets).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            if (type == null) throw new InvalidDataException("prefab: unknown component " + name);
            return type;
        }

        static void Set(Component target, string member, string text)
        {
            Type type = target.GetType();
            FieldInfo field = type.GetField(member, BindingFlags.Instance | BindingFlags.Public);
            PropertyInfo property = field == null ? type.GetProperty(member, BindingFlags.Instance | BindingFlags.Public) : null;
            Type valueType = field != null ? field.FieldType : property != null ? property.PropertyType : null;
            if (valueType == null) throw new InvalidDataException("prefab: " + type.Name + " has no member " + member);
            object value;
            if (valueType == typeof(Vector3))
            {
                float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                value = new Vector3(v[0], v[1], v[2]);
            }
            else value = valueType.IsEnum ? Enum.Parse(valueType, text) : Convert.ChangeType(text, valueType, CultureInfo.InvariantCulture);
            if (field != null) field.SetValue(target, value);
            else property.SetValue(target, value);
        }
    }
}
