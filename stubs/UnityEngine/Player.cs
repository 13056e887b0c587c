// Stand-in for the Unity player: the scene, the frame loop, coroutines and the line commands that
// take the place of the phone's screen, keys and native side (see shared/DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Player
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();

        /// <summary>
        /// The object that `click` and `show` look under; set by the start scene.
        /// </summary>
        public static GameObject uiRoot;
        public static bool quitRequested;
        public static int frameCount;

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static List<GameObject> Roots() { return new List<GameObject>(roots); }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (var root in Roots())
                foreach (var go in root.Subtree()) yield return go;
        }

        internal static void Destroy(Object obj, float t)
        {
            pendingDestroy.Add((obj, Time.time + t));
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in AllObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is MonoBehaviour mb && mb.enabledState && !mb.destroyed) list.Add(mb);
            return list;
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabledState && mb.go.activeInHierarchy; }

        /// <summary>
        /// One frame of 1/60 s: Start, Update, coroutines, OnGUI, end-of-frame coroutines, then the
        /// destroys that are due.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            // Each frame advances a fixed 1/60 s whatever the real time. In Unity, deltaTime
            // follows the real frame time.
            Time.Advance(1f / 60f);
            Input.BeginFrame();
            var behaviours = ActiveBehaviours();
            foreach (var mb in behaviours)
            {
                if (mb.started || !Alive(mb)) continue;
                mb.started = true;
                if (Messages.Send(mb, "Start") is IEnumerator routine && Alive(mb)) mb.StartCoroutine(routine);
            }
            // No FixedUpdate or LateUpdate is ever sent, while Unity sends both.
            foreach (var mb in behaviours) if (Alive(mb)) Messages.Send(mb, "Update");
            StepCoroutines(false);
            GUI.BeginPass();
            // OnGUI runs once a frame here, so a pass sees at most one `gui` command. Unity calls
            // OnGUI for each GUI event, layout and repaint included.
            foreach (var mb in ActiveBehaviours()) if (Alive(mb)) Messages.Send(mb, "OnGUI");
            GUI.EndPass();
            StepCoroutines(true);
            foreach (var item in pendingDestroy.ToArray())
            {
                if (item.due > Time.time) continue;
                pendingDestroy.Remove(item);
                DestroyNow(item.obj);
            }
            Input.EndFrame();
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var go in AllObjects())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && Alive(mb))
                        foreach (var co in mb.coroutines.ToArray())
                            if (co.endOfFrame == endOfFrame && co.Ready()) co.Step();
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // A Transform falls to the last branch below, which only marks it destroyed and leaves
            // it attached to its object. Unity refuses to destroy a Transform and logs an error.
            if (obj is GameObject go)
            {
                go.Deactivate();
                foreach (var g in go.Subtree())
                {
                    foreach (var c in g.components.ToArray()) Finish(c);
                    g.destroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else RemoveRoot(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) mb.Sleep();
                Finish(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Finish(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.coroutines.Clear();
                if (mb.awoken) Messages.Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>
        /// OnApplicationQuit for every behaviour in the scene.
        /// </summary>
        public static void Quit()
        {
            foreach (var go in AllObjects())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken) Messages.Send(mb, "OnApplicationQuit");
        }

        /// <summary>
        /// Reads commands until `quit`, Application.Quit or the end of input, then quits.
        /// </summary>
        public static void Run(TextReader input)
        {
            string line;
            while (!quitRequested && (line = input.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                Command(line);
            }
            Quit();
        }

        /// <summary>
        /// Runs one command line (see shared/DESIGN.md, The player loop and its input).
        /// </summary>
        public static void Command(string line)
        {
            string[] parts = line.Trim().Split(' ', 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            switch (parts[0])
            {
                case "":
                    break;
                case "frames":
                    for (int n = int.Parse(arg); n > 0 && !quitRequested; n--) Frame();
                    break;
                case "press":
                    string[] xy = arg.Split(' ');
                    Input.Press(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                    break;
                case "release":
                    Input.Release();
                    break;
                case "key":
                    Input.QueueKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                    break;
                case "click":
                    GameObject target = FindUnder(arg);
                    if (target == null) Console.WriteLine("click: no active object " + arg);
                    else target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                    break;
                case "gui":
                    GUI.pending = arg;
                    break;
                case "send":
                    string[] s = arg.Split(' ', 3);
                    GameObject receiver = GameObject.Find(s[0]);
                    if (receiver == null) Console.WriteLine("send: no object " + s[0]);
                    else if (s.Length > 2) receiver.SendMessage(s[1], s[2]);
                    else receiver.SendMessage(s[1]);
                    break;
                case "show":
                    GameObject top = arg.Length == 0 ? uiRoot : GameObject.Find(arg);
                    if (top == null) Console.WriteLine("show: no object " + arg);
                    else Console.Write(Show(top));
                    break;
                case "quit":
                    quitRequested = true;
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }

        static GameObject FindUnder(string path)
        {
            GameObject top = uiRoot;
            var scope = top != null ? top.Subtree() : AllObjects();
            foreach (var go in scope)
            {
                if (!go.activeInHierarchy) continue;
                if (PathOf(go).EndsWith("/" + path.Trim('/'))) return go;
            }
            return null;
        }

        static string PathOf(GameObject go)
        {
            string path = "/" + go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = "/" + t.name + path;
            return path;
        }

        /// <summary>
        /// The active hierarchy under top: one line an object, its local position and widget values.
        /// </summary>
        public static string Show(GameObject top)
        {
            var sb = new StringBuilder();
            ShowTree(top, 0, sb);
            return sb.ToString();
        }

        static void ShowTree(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeSelf) return;
            sb.Append(' ', depth * 2).Append(go.name).Append(' ').Append(go.transform.localPosition);
            foreach (var c in go.components)
            {
                string value = c.Show();
                if (value != null) sb.Append(" [").Append(c.GetType().Name).Append(": ").Append(value).Append(']');
            }
            sb.Append('\n');
            foreach (var child in go.transform.children) ShowTree(child.gameObject, depth + 1, sb);
        }

        /// <summary>
        /// Destroys the whole scene and puts time, input and the loop back to their start.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in Roots()) DestroyNow(go);
            roots.Clear();
            pendingDestroy.Clear();
            uiRoot = null;
            quitRequested = false;
            frameCount = 0;
            Time.timeScale = 1f;
            Time.Advance(0f);
            Input.Release();
            Input.EndFrame();
            Resources.UnloadUnusedAssets();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        object wait;
        int yieldFrame;
        float waitUntilTime;
        internal bool endOfFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            if (endOfFrame) return true;
            if (Player.frameCount <= yieldFrame) return false;
            if (wait is WaitUntil until) return until.predicate();
            if (wait is WaitForSeconds) return Time.time >= waitUntilTime;
            if (wait is AsyncOperation op) return op.isDone;
            if (wait is Coroutine other) return other.done;
            return true;
        }

        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                owner.coroutines.Remove(this);
                return;
            }
            wait = routine.Current;
            yieldFrame = Player.frameCount;
            endOfFrame = wait is WaitForEndOfFrame;
            if (wait is WaitForSeconds w) waitUntilTime = Time.time + w.seconds;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        static float mTime, mUnscaledTime, mDelta, mUnscaledDelta;
        public static float timeScale = 1f;

        public static float time { get { return mTime; } }
        public static float deltaTime { get { return mDelta; } }
        public static float unscaledTime { get { return mUnscaledTime; } }
        public static float unscaledDeltaTime { get { return mUnscaledDelta; } }

        internal static void Advance(float frame)
        {
            if (frame == 0f) mTime = mUnscaledTime = 0f;
            mUnscaledDelta = frame;
            mDelta = frame * timeScale;
            mTime += mDelta;
            mUnscaledTime += frame;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Home = 278, Menu = 319, Mouse0 = 323,
    }

    public static class Input
    {
        static bool held, heldLastFrame, resetThisFrame;
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool simulateMouseWithTouches;
        public static Vector3 mousePosition;

        internal static void Press(float x, float y) { held = true; mousePosition = new Vector3(x, y, 0f); }
        internal static void Release() { held = false; }
        internal static void QueueKey(KeyCode key) { queued.Add(key); }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(queued);
            queued.Clear();
            if (held && !heldLastFrame) down.Add(KeyCode.Mouse0);
        }

        internal static void EndFrame()
        {
            heldLastFrame = held;
            resetThisFrame = false;
            down.Clear();
        }

        public static bool anyKey { get { return !resetThisFrame && (held || down.Count > 0); } }
        public static bool anyKeyDown { get { return !resetThisFrame && down.Count > 0; } }
        public static bool GetKeyDown(KeyCode key) { return !resetThisFrame && down.Contains(key); }

        /// <summary>
        /// No key or touch counts for the rest of this frame.
        /// </summary>
        public static void ResetInputAxes() { resetThisFrame = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Scenes are not built here: a load records the name, and the start scene serves every level.
        /// </summary>
        public static string loadedScene;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            loadedScene = sceneName;
            // The operation is done at once and no objects are unloaded. In Unity it finishes over
            // later frames, and the previous scene's objects are destroyed unless
            // DontDestroyOnLoad kept them.
            return new AsyncOperation { isDone = true };
        }
    }
}
