// Stand-in for the Unity engine (UnityEngine.dll): objects, components, transforms and behaviours,
// as far as the game's scripts call them. No renderer, physics or audio output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        internal string mName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.go.mName : mName; }
            set { if (this is Component c) c.go.mName = value; else mName = value; }
        }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Player.Destroy(obj, t); }

        // Scene loads here destroy nothing, so every object already survives them.
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate(original, null, null); }
        /// <summary>
        /// The rotation is ignored because transforms here hold only a position. Unity also sets
        /// the clone's rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, position, null); }
        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, null, parent); }

        static Object Instantiate(Object original, Vector3? position, Transform parent)
        {
            // Only a GameObject or a Component can be cloned here, and any other object fails this
            // cast. Unity can clone any Object.
            GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = source.CloneTree(parent, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map) if (pair.Value is Component c) c.RemapReferences(map);
            if (position.HasValue) clone.transform.position = position.Value;
            if (parent == null) Player.AddRoot(clone);
            clone.Activate();
            return original is Component ? map[original] : clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        private bool mActive = true;
        private Transform mTransform;

        public GameObject(string name) : this(name, true)
        {
            Player.AddRoot(this);
        }

        internal GameObject(string name, bool scene)
        {
            mName = name;
            inScene = scene;
            mTransform = new Transform();
            Attach(mTransform);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActive; } }

        public bool activeInHierarchy
        {
            get { return mActive && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == mActive) return;
            if (value)
            {
                mActive = true;
                Activate();
            }
            else
            {
                Deactivate();
                mActive = false;
            }
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (inScene && activeInHierarchy && c is MonoBehaviour mb) mb.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (var child in mTransform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// Finds an active scene object by name, or by a path of names joined with '/'.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (var root in Player.Roots())
            {
                if (root.mName != parts[0] || !root.activeSelf) continue;
                Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (parts.Length > 1) return null;
            foreach (var go in Player.AllObjects()) if (go.mName == name && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = mTransform; t != null; t = t.parent) any |= t.gameObject.Deliver(methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        bool Deliver(string methodName, object value)
        {
            bool any = false;
            foreach (var c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                MethodInfo m = Messages.FindReceiver(c.GetType(), methodName, value);
                if (m == null) continue;
                any = true;
                Messages.Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            return any;
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var child in mTransform.children.ToArray())
                foreach (var go in child.gameObject.Subtree()) yield return go;
        }

        /// <summary>
        /// Awake and OnEnable for every behaviour now active in the scene, as on activation.
        /// </summary>
        internal void Activate()
        {
            if (!inScene || !activeInHierarchy) return;
            foreach (var go in Subtree())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb && !c.destroyed) mb.Wake();
            }
        }

        internal void Deactivate()
        {
            if (!inScene || !activeInHierarchy) return;
            foreach (var go in Subtree())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) mb.Sleep();
            }
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(mName, true);
            clone.mActive = mActive;
            map[this] = clone;
            map[mTransform] = clone.mTransform;
            clone.mTransform.localPosition = mTransform.localPosition;
            if (parent != null) clone.mTransform.Link(parent);
            foreach (var c in components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = c.Copy();
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in mTransform.children) child.gameObject.CloneTree(clone.mTransform, map);
            return clone;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go.SendMessageUpwards(methodName, value, options); }

        /// <summary>
        /// The widget's value for the `show` command; null for components that have none.
        /// </summary>
        internal virtual string Show() { return null; }

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            if (copy is MonoBehaviour mb) mb.ResetState();
            // The memberwise copy carries over every field of the script's own classes, private
            // ones included. Arrays and generic lists in fields that are not readonly get new
            // containers holding the same items, and all other references stay shared with the
            // original. Unity instead clones only serialized data, and leaves fields it does not
            // serialize as a new instance has them.
            foreach (var f in Fields(GetType()))
            {
                object v = f.GetValue(copy);
                if (v is Array a) f.SetValue(copy, a.Clone());
                else if (v is IList && v.GetType().IsGenericType) f.SetValue(copy, Activator.CreateInstance(v.GetType(), v));
            }
            return copy;
        }

        internal void RemapReferences(Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(GetType()))
                if (f.GetValue(this) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(this, mapped);
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) yield return f;
        }
    }

    public class Transform : Component
    {
        private Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 mLocalPosition;

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            if (value == mParent) return;
            Vector3 world = position;
            bool wasActive = go.activeInHierarchy;
            if (wasActive && value != null && !value.gameObject.activeInHierarchy) go.Deactivate();
            if (mParent != null) mParent.children.Remove(this);
            else Player.RemoveRoot(go);
            mParent = null;
            if (value != null) Link(value);
            else if (go.inScene) Player.AddRoot(go);
            if (worldPositionStays) position = world;
            if (!wasActive) go.Activate();
        }

        internal void Link(Transform value)
        {
            mParent = value;
            value.children.Add(this);
        }

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Vector3 position
        {
            // The world position is the sum of the local positions up the parent chain. Transforms
            // here hold no rotation or scale, so Unity's use of the parents' rotation and scale
            // does not arise.
            get { return mParent == null ? mLocalPosition : mParent.position + mLocalPosition; }
            set { mLocalPosition = mParent == null ? value : value - mParent.position; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Finds a descendant by a path of child names joined with '/', inactive ones included.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (var child in t.children) if (child.name == part && !child.destroyed) { next = child; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledState, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal void ResetState()
        {
            awoken = enabledState = started = false;
            coroutines = new List<Coroutine>();
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Messages.Send(this, "Awake");
                if (destroyed || !go.activeInHierarchy) return;
            }
            if (!enabledState)
            {
                enabledState = true;
                Messages.Send(this, "OnEnable");
            }
        }

        internal void Sleep()
        {
            if (!enabledState) return;
            enabledState = false;
            coroutines.Clear();
            Messages.Send(this, "OnDisable");
        }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This starts the coroutine even on an inactive object and runs it up to its first
            // yield. Unity refuses in that case and logs an error.
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindReceiver(GetType(), methodName, value);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }
    }

    /// <summary>
    /// Finds and calls the engine's messages by name over the whole class chain, private ones included.
    /// </summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindReceiver(Type type, string name, object value)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))))
                        return m;
                }
            return null;
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
            m = null;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            cache[(type, name)] = m;
            return m;
        }

        internal static object Send(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name);
            return m == null ? null : Invoke(mb, m, null);
        }

        /// <summary>
        /// An exception in a script is logged and the frame goes on, as in the engine.
        /// </summary>
        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
