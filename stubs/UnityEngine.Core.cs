// Stand-in for the game engine's core (UnityEngine): objects, game objects, components, transforms, the script
// lifecycle (Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy), coroutines, Invoke, SendMessage,
// Instantiate/Destroy, scenes and prefabs, and the frame loop (EngineLoop) that the host and the tests drive.
// Also Time, Input (simulated), Debug, Application, Resources and TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public enum Space { World = 0, Self = 1 }

    /// <summary>
    /// Only a subset of the engine's key codes is declared. The ones present carry Unity's numeric
    /// values, and no other key can be named here.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        LeftShift = 304, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    // ------------------------------------------------------------------ Object

    public class Object
    {
        static int nextId;
        int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed, dying;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return instanceId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && destroyed;
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        internal Object CopyBare()
        {
            var o = (Object)MemberwiseClone();
            o.instanceId = ++nextId;
            o.destroyed = o.dying = false;
            return o;
        }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        { return Cloner.Instantiate(original, parent, instantiateInWorldSpace, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        { return Cloner.Instantiate(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        { return Cloner.Instantiate(original, parent, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldSpace) where T : Object
        { return (T)Instantiate((Object)original, parent, worldSpace); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        { return (T)Instantiate((Object)original, position, rotation, parent); }

        // Destroy happens at the end of the current frame (or of the next one when called between frames), or once t
        // seconds of game time have passed.
        public static void Destroy(Object obj) { EngineLoop.ScheduleDestroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineLoop.ScheduleDestroy(obj, t); }
        /// <summary>
        /// Nothing here checks whether the object was built with CreateAsset, so assets are
        /// destroyed like scene objects by both Destroy and DestroyImmediate. Unity refuses to
        /// destroy assets through Destroy, and through DestroyImmediate unless its
        /// allowDestroyingAssets argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g == null) return;
            if (g.transform.parent != null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects; keeping the root of '" + g.name + "'");
            g.transform.root.gameObject.persistent = true;
        }

        // As the engine: only objects active in the scene (not prefabs); includeInactive widens it.
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T), false); }
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object { return (T)FindObjectOfType(typeof(T), includeInactive); }
        public static Object FindObjectOfType(Type type) { return FindObjectOfType(type, false); }
        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            foreach (var o in EngineLoop.FindAll(type, includeInactive)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return EngineLoop.FindAll(typeof(T), false).Cast<T>().ToArray(); }
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        { return EngineLoop.FindAll(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type) { return EngineLoop.FindAll(type, false).ToArray(); }
    }

    // ------------------------------------------------------------------ GameObject

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform tr;
        internal bool active = true, isAsset, persistent;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object", true) { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool active)
        {
            this.name = name;
            this.active = active;
            isAsset = EngineLoop.assetMode;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            EngineLoop.Register(this);
            if (!isAsset) EngineLoop.RegisterComponent(tr);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return tr; } }
        /// <summary>
        /// Any string is accepted as a tag, and null becomes "Untagged". Unity throws a
        /// UnityException when the tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }
        /// <summary>
        /// Any integer is stored, whereas Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        public bool CompareTag(string tag) { return tagName == tag; }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (tr.parentT == null || tr.parentT.go.activeInHierarchy); } }
        // Active in the running scene: lifecycle calls, updates and coroutines happen only then.
        internal bool Live { get { return !destroyed && !isAsset && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = Live;
            active = value;
            bool now = Live;
            if (!was && now) EngineLoop.Activated(this);
            else if (was && !now) EngineLoop.Deactivated(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        /// <summary>
        /// No DisallowMultipleComponent check is made, so a second instance of such a type is
        /// always added. Unity refuses it and returns null instead.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add '" + type + "' to '" + name + "'");
                return null;
            }
            foreach (var attr in type.GetCustomAttributes(true))
            {
                if (attr.GetType().Name != "RequireComponent") continue;
                foreach (var f in attr.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.FieldType == typeof(Type) && f.GetValue(attr) is Type req && GetComponent(req) == null) AddComponent(req);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Live) EngineLoop.Awaken(c);
            return c;
        }
        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (!isAsset) EngineLoop.RegisterComponent(c);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var c in InChildren(includeInactive)) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            foreach (var c in InChildren(includeInactive)) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return InChildren(includeInactive).OfType<T>().ToArray(); }
        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (var t = tr; t != null; t = t.parentT)
            {
                if (!includeInactive && !t.go.activeInHierarchy) continue;
                foreach (var c in t.go.components) if (c is T r) return r;
            }
            return default(T);
        }
        IEnumerable<Component> InChildren(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in components.ToArray()) yield return c;
            foreach (var ch in tr.children.ToArray())
                foreach (var c in ch.go.InChildren(includeInactive)) yield return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (Live)
                foreach (var c in components.ToArray())
                    if (!(c is Transform) && !c.destroyed && EngineLoop.CallByName(c, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (object '" + name + "'" + (Live ? "" : ", inactive") + ")");
        }

        // As the engine: an active object by name, or by path "a/b/c" (a leading "/" anchors it at a root).
        public static GameObject Find(string name) { return EngineLoop.FindObject(name, true); }
    }

    // ------------------------------------------------------------------ Component, Behaviour, MonoBehaviour

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, enableCalled, started, startQueued;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.tr; } }
        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string tag) { return go != null && go.CompareTag(tag); }
        internal bool EnabledFlag { get { return !(this is Behaviour b) || b.enabledFlag; } }

        public T GetComponent<T>() { return go != null ? go.GetComponent<T>() : default(T); }
        public Component GetComponent(Type type) { return go?.GetComponent(type); }
        public Component GetComponent(string type) { return go?.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(false); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (go == null || !go.Live || destroyed) return;
                if (value) EngineLoop.Awaken(this); else EngineLoop.Disable(this);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.Live; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? EngineLoop.FindMethod(GetType(), methodName, 1 - (value == null ? 0 : 1));
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such coroutine method on " + GetType().Name);
                return null;
            }
            if (go == null || !go.Live) return EngineLoop.StartRoutine(this, null, methodName);
            var e = EngineLoop.Call(this, m, EngineLoop.Args(m, value)) as IEnumerator;
            return e == null ? null : EngineLoop.StartRoutine(this, e, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in routines.ToArray()) if (c.root == routine) EngineLoop.Stop(c); }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) EngineLoop.Stop(routine); }
        public void StopCoroutine(string methodName) { foreach (var c in routines.ToArray()) if (c.methodName == methodName) EngineLoop.Stop(c); }
        public void StopAllCoroutines() { foreach (var c in routines.ToArray()) EngineLoop.Stop(c); }

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
        /// <summary>
        /// A repeatRate of zero or less turns this into a single Invoke, because RunInvokes
        /// reschedules only when repeat is above zero. Unity throws a UnityException for a repeat
        /// rate that small.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineLoop.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvokes(this, methodName); }
        public bool IsInvoking() { return EngineLoop.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    // ------------------------------------------------------------------ Transform

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lpos = Vector3.zero, lscale = Vector3.one, leuler;
        Quaternion lrot = Quaternion.identity;
        bool eulerKnown = true;   // leuler holds the angles last set (kept as given, like the engine's inspector hint)

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p != null && p.destroyed) p = null;
            if (ReferenceEquals(p, parentT)) return;
            for (var t = p; t != null; t = t.parentT)
                if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: '" + name + "' cannot become a child of its own child"); return; }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = go.Live;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = p == null ? ws : Div(ws, p.lossyScale);
            }
            bool now = go.Live;
            if (!was && now) EngineLoop.Activated(go);
            else if (was && !now) EngineLoop.Deactivated(go);
        }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Max(0, Math.Min(index, parentT.children.Count)), this);
        }
        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null, true); }
        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parentT) if (ReferenceEquals(t, p)) return true;
            return false;
        }

        // Child by name or "a/b/c" path, inactive children included.
        public Transform Find(string path)
        {
            if (path == null) return null;
            return FindPath(path.Split('/'), 0);
        }
        public Transform FindChild(string path) { return Find(path); }
        Transform FindPath(string[] parts, int i)
        {
            if (i == parts.Length) return this;
            foreach (var c in children)
                if (c.go.name == parts[i] && !c.destroyed) { var r = c.FindPath(parts, i + 1); if (r != null) return r; }
            return null;
        }

        internal void CopyLocal(Transform s)
        {
            lpos = s.lpos; lrot = s.lrot; lscale = s.lscale; leuler = s.leuler; eulerKnown = s.eulerKnown;
        }

        public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
        public Quaternion localRotation { get { return lrot; } set { lrot = value; eulerKnown = false; } }
        public Vector3 localScale { get { return lscale; } set { lscale = value; } }
        public Vector3 localEulerAngles
        {
            get { return eulerKnown ? leuler : lrot.eulerAngles; }
            set { leuler = value; lrot = Quaternion.Euler(value); eulerKnown = true; }
        }
        public Vector3 position
        {
            get { return parentT == null ? lpos : parentT.TransformPoint(lpos); }
            set { lpos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? lrot : parentT.rotation * lrot; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles
        {
            get { return parentT == null ? localEulerAngles : rotation.eulerAngles; }
            set { if (parentT == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
        }
        public Vector3 lossyScale { get { return parentT == null ? lscale : Vector3.Scale(parentT.lossyScale, lscale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lrot * Vector3.Scale(lscale, p) + lpos;
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lrot) * (v - lpos), lscale);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.Self ? TransformDirection(translation) : translation);
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = lrot * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    // ------------------------------------------------------------------ Coroutines and yield instructions

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, waitEnd;
        internal int lastFrame = -1;
        internal double waitUntil = double.MinValue;
        internal Coroutine waitFor;
    }

    // ------------------------------------------------------------------ Instantiate

    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if ((object)parent != null && parent.destroyed) parent = null;
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // A non-GameObject object is copied with MemberwiseClone. Every field, private or
                // not, is carried over, and referenced objects, lists and arrays are shared with
                // the original. Unity copies only serialized fields, so unserialized ones keep the
                // values a fresh instance is constructed with, and serialized arrays, lists and
                // nested serializable objects get their own copies.
                var copy = original.CopyBare();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(src, map, pairs, true);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);

            Transform rt = root.tr;
            if (parent == null)
            {
                rt.position = src.tr.position;
                rt.rotation = src.tr.rotation;
                rt.localScale = src.tr.lossyScale;
            }
            else if (worldSpace)
            {
                rt.position = src.tr.position;
                rt.rotation = src.tr.rotation;
                rt.localScale = src.tr.lossyScale;
                rt.SetParent(parent, true);
            }
            else rt.SetParent(parent, false);
            if (pos.HasValue) rt.position = pos.Value;
            if (rot.HasValue) rt.rotation = rot.Value;
            root.SetActive(src.active);   // Awake/OnEnable now, when it lands active in the scene
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs, bool isRoot)
        {
            var g = new GameObject(isRoot ? src.name + "(Clone)" : src.name, isRoot ? false : src.active);
            g.tag = src.tag;
            g.layer = src.layer;
            g.tr.CopyLocal(src.tr);
            map[src] = g;
            map[src.tr] = g.tr;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)d).enabledFlag = b.enabledFlag;
                g.Attach(d);
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (var ch in src.tr.children)
            {
                if (ch.go.destroyed) continue;
                var cg = CopyTree(ch.go, map, pairs, false);
                cg.tr.parentT = g.tr;
                g.tr.children.Add(cg.tr);
            }
            return g;
        }

        // Every instance field of the component's own classes (not the core base classes' bookkeeping); references
        // into the cloned tree point at the clones; arrays, lists, sets and dictionaries are copied into new ones.
        // Delegates are not copied (the engine does not serialize them), so a clone never calls back into the original.
        static void CopyFields(Component s, Component d, Dictionary<object, object> map)
        {
            foreach (var f in Fields(s.GetType()))
                f.SetValue(d, Remap(f.GetValue(s), map));
        }

        /// <summary>
        /// All instance fields are collected, serialized or not, so private and NonSerialized state
        /// is cloned too. Unity's Instantiate copies only serialized fields (public, or marked
        /// SerializeField) and leaves the rest as a new instance constructs them.
        /// </summary>
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && !EngineLoop.IsCoreType(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static object RemapRef(object v, Dictionary<object, object> map)
        {
            return v is Object o && map.TryGetValue(o, out var m) ? m : v;
        }

        /// <summary>
        /// Only arrays, List, HashSet and Dictionary get fresh containers, and only one level deep.
        /// Any other reference, such as a plain class instance or the elements of a list of them,
        /// is shared between original and clone. Unity gives the clone its own copy of nested
        /// serializable objects, and it does not copy HashSet or Dictionary fields at all, since it
        /// does not serialize them.
        /// </summary>
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object) return RemapRef(v, map);
            Type t = v.GetType();
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                if (!t.GetElementType().IsValueType)
                    for (int i = 0; i < n.Length; i++) n.SetValue(RemapRef(n.GetValue(i), map), i);
                return n;
            }
            if (!t.IsGenericType) return v;
            Type def = t.GetGenericTypeDefinition();
            if (def == typeof(List<>) || def == typeof(HashSet<>))
            {
                object n = Activator.CreateInstance(t);
                MethodInfo add = t.GetMethod("Add");
                foreach (var x in (IEnumerable)v) add.Invoke(n, new[] { RemapRef(x, map) });
                return n;
            }
            if (def == typeof(Dictionary<,>))
            {
                var n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) n[RemapRef(e.Key, map)] = RemapRef(e.Value, map);
                return n;
            }
            return v;
        }
    }

    // ------------------------------------------------------------------ EngineLoop: the frame loop and scene bookkeeping

    public static class EngineLoop
    {
        public const float FixedStep = 1f / 30f;
        public static event Action OnFrame;
        public static bool QuitRequested;
        public static List<string> OpenedUrls = new List<string>();

        internal static bool assetMode, inFrame;
        internal static string loadedLevelName = "";
        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<GameObject> assetObjects = new List<GameObject>();
        static readonly List<Component> sceneComponents = new List<Component>();
        static readonly List<Component> startQueue = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static string pendingScene;
        static bool dirty;

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double at, repeat;
            public bool dead;
        }

        sealed class Hooks
        {
            public MethodInfo Awake, OnEnable, OnDisable, Start, Update, LateUpdate, FixedUpdate, OnDestroy;
        }
        static readonly Dictionary<Type, Hooks> hooks = new Dictionary<Type, Hooks>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        // ---- host API

        public static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("EngineLoop.Frame called from inside a frame");
            inFrame = true;
            try
            {
                Time.Advance(FixedStep);
                RunStarts();
                // FixedUpdate runs exactly once per frame, with the same step as Update, whatever
                // timeScale or Time.fixedDeltaTime are. Unity calls it zero or more times per
                // frame on a fixedDeltaTime clock, and not at all while timeScale is 0.
                CallAll(h => h.FixedUpdate);
                CallAll(h => h.Update);
                RunInvokes();
                RunCoroutines(false);
                if (OnFrame != null)
                    foreach (Action a in OnFrame.GetInvocationList()) Guard(a, "OnFrame");
                CallAll(h => h.LateUpdate);
                // Physics is stepped once per frame by the scaled frame time, after LateUpdate. In
                // Unity the physics step follows FixedUpdate on the fixed clock and comes before
                // Update, so scripts here that read physics results in Update see the previous
                // frame's step.
                Guard(() => Physics.Simulate(Time.deltaTime), "Physics.Simulate");
                RunCoroutines(true);
                RunDestroys();
            }
            finally { inFrame = false; }
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                DoLoad(s);
            }
            Compact();
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Ceiling(seconds / FixedStep - 1e-3));
            for (int i = 0; i < n; i++) Frame();
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static GameObject CreateAsset(Func<GameObject> build)
        {
            bool prev = assetMode;
            assetMode = true;
            try { return build(); }
            finally { assetMode = prev; }
        }

        public static void RegisterPrefab(string path, Object asset) { prefabs[path] = asset; }

        public static IEnumerable<GameObject> SceneRoots()
        {
            return sceneObjects.Where(g => !g.destroyed && g.tr.parentT == null).ToList();
        }

        public static GameObject FindAny(string nameOrPath) { return FindObject(nameOrPath, false); }

        public static void Reset()
        {
            foreach (var g in sceneObjects.Concat(assetObjects).ToArray())
                if (!g.destroyed && g.tr.parentT == null) DestroyNow(g);
            sceneObjects.Clear(); assetObjects.Clear(); sceneComponents.Clear(); startQueue.Clear();
            coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); prefabs.Clear();
            Resources.ClearCache();
            pendingScene = null;
            loadedLevelName = "";
            assetMode = inFrame = false;
            QuitRequested = false;
            OpenedUrls.Clear();
            Time.ResetClock();
            Input.Reset();
            Physics.ResetState();
        }

        // ---- scenes

        internal static void LoadScene(string name)
        {
            if (name == null || !scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' is not built"); return; }
            if (inFrame) pendingScene = name;
            else DoLoad(name);
        }

        static void DoLoad(string name)
        {
            foreach (var g in sceneObjects.ToArray())
                if (!g.destroyed && g.tr.parentT == null && !g.persistent) DestroyNow(g);
            Compact();
            loadedLevelName = name;
            Time.levelLoad = Time.now;
            Guard(scenes[name], "scene " + name);
        }

        // ---- registry

        internal static void Register(GameObject g)
        {
            if (g.isAsset) assetObjects.Add(g); else sceneObjects.Add(g);
        }
        internal static void RegisterComponent(Component c) { sceneComponents.Add(c); }

        static void Compact()
        {
            if (!dirty) return;
            dirty = false;
            sceneObjects.RemoveAll(g => g.destroyed);
            assetObjects.RemoveAll(g => g.destroyed);
            sceneComponents.RemoveAll(c => c.destroyed);
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject))
                return sceneObjects.Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy)).Cast<Object>().ToList();
            return sceneComponents.Where(c => !c.destroyed && type.IsInstanceOfType(c) && (includeInactive || c.go.activeInHierarchy))
                .Cast<Object>().ToList();
        }

        internal static GameObject FindObject(string path, bool activeOnly)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            string last = parts[parts.Length - 1];
            foreach (var g in sceneObjects)
            {
                if (g.destroyed || g.name != last || (activeOnly && !g.activeInHierarchy)) continue;
                Transform t = g.tr;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parentT;
                    ok = t != null && t.go.name == parts[i];
                }
                if (ok && (!rooted || t.parentT == null)) return g;
            }
            return null;
        }

        internal static bool IsCoreType(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        // ---- reflection helpers

        // A method by name declared on the type or any of its classes (private ones too), with that many parameters.
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + argCount;
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && !IsCoreType(t); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == argCount) { m = mi; break; }
            return methodCache[key] = m;
        }

        static Hooks HooksOf(Type t)
        {
            if (hooks.TryGetValue(t, out var h)) return h;
            h = new Hooks
            {
                Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), OnDisable = FindMethod(t, "OnDisable", 0),
                Start = FindMethod(t, "Start", 0), Update = FindMethod(t, "Update", 0), LateUpdate = FindMethod(t, "LateUpdate", 0),
                FixedUpdate = FindMethod(t, "FixedUpdate", 0), OnDestroy = FindMethod(t, "OnDestroy", 0)
            };
            return hooks[t] = h;
        }

        internal static object[] Args(MethodInfo m, object value)
        {
            var ps = m.GetParameters();
            if (ps.Length == 0) return null;
            Type pt = ps[0].ParameterType;
            if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
            return new[] { value };
        }

        // Calls game code; an exception is logged (as the engine does) and the caller goes on.
        internal static object Call(object target, MethodInfo m, object[] args = null)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e, target, m.Name); }
            catch (Exception e) { LogException(e, target, m.Name); }
            return null;
        }

        static void Guard(Action a, string what)
        {
            try { a(); } catch (Exception e) { LogException(e, null, what); }
        }

        static void LogException(Exception e, object target, string where)
        {
            string at = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
            string who = target is Object o ? o.GetType().Name + "." + where + " on '" + o.name + "'" : where;
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + who + ")\n  " + at);
        }

        // SendMessage: calls methodName (0 or 1 parameter) on the component if it has it; true if it had.
        internal static bool CallByName(Component c, string methodName, object value)
        {
            Type t = c.GetType();
            MethodInfo m = value != null
                ? FindMethod(t, methodName, 1) ?? FindMethod(t, methodName, 0)
                : FindMethod(t, methodName, 0) ?? FindMethod(t, methodName, 1);
            if (m == null) return false;
            Call(c, m, Args(m, value));
            return true;
        }

        // ---- lifecycle

        // The component's object is (now) live: Awake once, OnEnable if enabled, Start queued for the next frame.
        internal static void Awaken(Component c)
        {
            if (c.destroyed || c.go == null || !c.go.Live || c is Transform) return;
            Hooks h = HooksOf(c.GetType());
            if (!c.awoken)
            {
                c.awoken = true;
                if (h.Awake != null) Call(c, h.Awake);
            }
            if (!c.destroyed && c.go.Live && c.EnabledFlag && !c.enableCalled)
            {
                c.enableCalled = true;
                if (h.OnEnable != null) Call(c, h.OnEnable);
            }
            if (c.enableCalled && !c.started && !c.startQueued)
            {
                c.startQueued = true;
                startQueue.Add(c);
            }
        }

        internal static void Disable(Component c)
        {
            if (!c.enableCalled) return;
            c.enableCalled = false;
            Hooks h = HooksOf(c.GetType());
            if (h.OnDisable != null) Call(c, h.OnDisable);
        }

        internal static void Activated(GameObject g)
        {
            foreach (var c in g.components.ToArray()) if (g.Live) Awaken(c);
            foreach (var ch in g.tr.children.ToArray()) if (ch.go.active && g.Live) Activated(ch.go);
        }

        // g and its active children left the running scene: OnDisable, and their coroutines stop (as the engine does).
        internal static void Deactivated(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
            foreach (var ch in g.tr.children.ToArray()) if (ch.go.active) Deactivated(ch.go);
        }

        static void RunStarts()
        {
            for (int round = 0; startQueue.Count > 0 && round < 100; round++)
            {
                var batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (var c in batch)
                {
                    c.startQueued = false;
                    if (c.destroyed || c.started || !c.enableCalled || !c.go.Live) continue;
                    c.started = true;
                    Hooks h = HooksOf(c.GetType());
                    if (h.Start == null) continue;
                    if (typeof(IEnumerator).IsAssignableFrom(h.Start.ReturnType) && c is MonoBehaviour mb)
                    {
                        if (Call(c, h.Start) is IEnumerator e) StartRoutine(mb, e, "Start");
                    }
                    else Call(c, h.Start);
                }
            }
        }

        static void CallAll(Func<Hooks, MethodInfo> pick)
        {
            int n = sceneComponents.Count;
            for (int i = 0; i < n; i++)
            {
                Component c = sceneComponents[i];
                if (c.destroyed || !c.started || !c.enableCalled || !c.go.Live) continue;
                MethodInfo m = pick(HooksOf(c.GetType()));
                if (m != null) Call(c, m);
            }
        }

        // ---- destroy

        internal static void ScheduleDestroy(Object o, float t)
        {
            if ((object)o == null || o.destroyed) return;
            pendingDestroy.Add(new KeyValuePair<Object, double>(o, Time.now + Math.Max(0f, t)));
        }

        static void RunDestroys()
        {
            for (int i = 0; i < pendingDestroy.Count;)
            {
                var p = pendingDestroy[i];
                if (p.Value <= Time.now + 1e-6) { pendingDestroy.RemoveAt(i); DestroyNow(p.Key); }
                else i++;
            }
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed || o.dying) return;
            dirty = true;
            if (o is GameObject g)
            {
                DestroyTree(g);
                g.tr.parentT?.children.Remove(g.tr);
            }
            else if (o is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.go?.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject g)
        {
            g.dying = true;
            foreach (var ch in g.tr.children.ToArray()) if (!ch.go.destroyed && !ch.go.dying) DestroyTree(ch.go);
            foreach (var c in g.components.ToArray()) DestroyComponent(c);
            g.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed || c.dying) return;
            c.dying = true;
            Disable(c);
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                CancelInvokes(mb, null);
            }
            if (c.awoken)
            {
                Hooks h = HooksOf(c.GetType());
                if (h.OnDestroy != null) Call(c, h.OnDestroy);
            }
            c.destroyed = true;
        }

        // ---- coroutines

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
        {
            if (owner.go == null || !owner.go.Live || owner.destroyed)
            {
                Debug.LogError("Coroutine '" + (name ?? e?.GetType().Name) + "' couldn't be started because the game object '"
                    + owner.name + "' is inactive!");
                return null;
            }
            if (e == null) throw new NullReferenceException("routine is null");
            var co = new Coroutine { owner = owner, root = e, methodName = name };
            co.stack.Push(e);
            owner.routines.Add(co);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            if (co.done) return;
            co.done = true;
            co.stack.Clear();
            co.owner.routines.Remove(co);
        }

        // Runs the coroutine up to its next yield and notes what it waits for.
        static void Step(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            co.waitFor = null;
            co.waitEnd = false;
            co.waitUntil = double.MinValue;
            while (!co.done)
            {
                if (co.stack.Count == 0) { Stop(co); return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { LogException(ex, co.owner, "coroutine " + (co.methodName ?? co.root.GetType().Name)); Stop(co); return; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is Coroutine other) { if (other.done) continue; co.waitFor = other; return; }
                if (y is WaitForSeconds w) { co.waitUntil = Time.now + w.seconds; return; }
                if (y is WaitForEndOfFrame) { co.waitEnd = true; return; }
                return;   // null or anything else: the next frame
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (endOfFrame)
                {
                    if (co.waitEnd) Step(co);
                    continue;
                }
                if (co.waitEnd || co.lastFrame >= Time.frameCount) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (co.waitUntil > Time.now + 1e-6) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Invoke

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            if (mb.destroyed) return;
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new InvokeEntry { owner = mb, method = m, at = Time.now + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string name)
        {
            foreach (var e in invokes) if (ReferenceEquals(e.owner, mb) && (name == null || e.method.Name == name)) e.dead = true;
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            return invokes.Any(e => !e.dead && ReferenceEquals(e.owner, mb) && (name == null || e.method.Name == name));
        }

        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                if (e.dead) continue;
                if (e.owner.destroyed) { e.dead = true; continue; }
                if (e.at > Time.now + 1e-6) continue;
                if (e.repeat > 0) e.at += e.repeat; else e.dead = true;
                Call(e.owner, e.method);
            }
            invokes.RemoveAll(e => e.dead);
        }
    }

    // ------------------------------------------------------------------ Time, Input, Debug, Application, Resources

    public static class Time
    {
        internal static double now, unscaledNow, levelLoad;
        /// <summary>
        /// deltaTime is never measured: every frame is exactly FixedStep (1/30 s) times timeScale,
        /// so Run(1f) gives 30 frames and Time.time grows by 1.0 at timeScale 1. Unity measures the
        /// real length of each frame.
        /// </summary>
        public static float deltaTime { get; private set; } = EngineLoop.FixedStep;
        public static float unscaledDeltaTime { get; private set; } = EngineLoop.FixedStep;
        /// <summary>
        /// No smoothing is done here; this returns deltaTime, unlike Unity's smoothed value.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// The value is stored and reset to 0.02, but nothing in the loop reads it, since the loop
        /// uses FixedStep. In Unity, setting it changes how often FixedUpdate and physics run.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get { return (float)now; } }
        public static float unscaledTime { get { return (float)unscaledNow; } }
        /// <summary>
        /// This is simulated unscaled time, advanced only by Frame and reset to zero by
        /// EngineLoop.Reset, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaledNow; } }
        public static float timeSinceLevelLoad { get { return (float)(now - levelLoad); } }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            now += deltaTime;
            unscaledNow += step;
        }

        internal static void ResetClock()
        {
            now = unscaledNow = levelLoad = 0;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            deltaTime = unscaledDeltaTime = EngineLoop.FixedStep;
        }
    }

    // Input is simulated: the host or a test sets it for the next frame; key and button flags clear after the frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp, mouseHeld;

        public static Vector3 mousePosition { get; private set; }

        public static void SimulateKeyDown(KeyCode key) { keysDown.Add(key); }
        public static void SimulateMouse(Vector3 position, bool buttonDown, bool buttonUp)
        {
            mousePosition = position;
            if (buttonDown) { mouseDown = true; mouseHeld = true; }
            if (buttonUp) mouseUp = true;
        }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// This reads the same set as GetKeyDown, so a simulated key counts as held only for the
        /// one frame it was set. Unity reports true on every frame the key stays down.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// Only button 0 is simulated; buttons 1 and 2 always read false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetMouseButton(int button) { return button == 0 && (mouseHeld || mouseDown); }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = false;
            if (mouseUp) { mouseUp = false; mouseHeld = false; }
        }

        internal static void Reset()
        {
            EndFrame();
            mouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    // Messages go to standard error. Quiet hides Log and LogWarning, never LogError.
    public static class Debug
    {
        public static bool Quiet;

        public static void Log(object message) { if (!Quiet) Write("[log] ", message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { if (!Quiet) Write("[warn] ", message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write("[error] ", message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { LogError(exception); }

        static void Write(string prefix, object message) { Console.Error.WriteLine(prefix + (message ?? "Null")); }
    }

    public static class Application
    {
        /// <summary>
        /// This is always true, unlike Unity, which gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// The value is stored but read by nothing; frames run only when the host calls Frame or
        /// Run.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get { return EngineLoop.loadedLevelName; } }

        // GAME_DATA_DIR if set, else ~/.endless-runner-save; created when missing.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".endless-runner-save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// This only sets a flag for the host to read. Unlike Unity, nothing stops, and frames go
        /// on if the host keeps calling Frame.
        /// </summary>
        public static void Quit() { EngineLoop.QuitRequested = true; }
        /// <summary>
        /// This only records the URL in OpenedUrls, and nothing is opened, unlike Unity, which
        /// hands it to the system.
        /// </summary>
        public static void OpenURL(string url) { EngineLoop.OpenedUrls.Add(url); }
        // Inside a frame the load happens at the end of that frame; between frames at once.
        public static void LoadLevel(string name) { EngineLoop.LoadScene(name); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        string textCache;

        public TextAsset() : this("") { }
        public TextAsset(string text) { textCache = text ?? ""; data = System.Text.Encoding.UTF8.GetBytes(textCache); }
        internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }

        public string text
        {
            get
            {
                if (textCache == null)
                    using (var r = new StreamReader(new MemoryStream(data), System.Text.Encoding.UTF8, true)) textCache = r.ReadToEnd();
                return textCache;
            }
        }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // 1) a registered prefab, 2) a file under <app>/Resources/ (as a TextAsset), 3) a blank placeholder when a
        // kind of art is asked for by type (sprite, texture, clip, material...); otherwise null.
        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            if (type == null) type = typeof(Object);
            if (EngineLoop.prefabs.TryGetValue(path, out var p) && p != null)
            {
                if (type.IsInstanceOfType(p)) return p;
                if (p is GameObject pg && typeof(Component).IsAssignableFrom(type)) return pg.GetComponent(type);
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var ta = LoadText(path);
                if (ta != null) return ta;
            }
            // A missing asset of an art type yields a cached blank instance named after the last
            // path segment. There is one per type and path, so repeat loads give the same object.
            // Unity returns null for anything not found in a Resources folder.
            if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || type.IsAbstract
                || typeof(Component).IsAssignableFrom(type) || !typeof(Object).IsAssignableFrom(type))
                return null;
            string key = type.FullName + "|" + path;
            if (!placeholders.TryGetValue(key, out var ph))
            {
                ph = (Object)Activator.CreateInstance(type, true);
                ph.name = path.Substring(path.LastIndexOf('/') + 1);
                placeholders[key] = ph;
            }
            return ph;
        }

        static TextAsset LoadText(string path)
        {
            if (texts.TryGetValue(path, out var ta)) return ta;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta"));
            if (file == null) return null;
            return texts[path] = new TextAsset(stem, File.ReadAllBytes(file));
        }

        internal static void ClearCache() { texts.Clear(); placeholders.Clear(); }
    }
}
