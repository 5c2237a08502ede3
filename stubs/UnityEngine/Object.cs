// Stand-in for the Unity 4 engine (UnityEngine): objects, game objects, components, the hierarchy,
// messages and coroutines, as the scripts call them. Not the engine: the frame runner is Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in the engine: a destroyed object compares equal to null.
        static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        internal Object Copy() { return (Object)MemberwiseClone(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object o) { Host.Destroy(o, 0); }
        public static void Destroy(Object o, float t) { Host.Destroy(o, t); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
            if (g != null) g.transform.root.gameObject.keepOnLoad = true;
        }
        public static Object Instantiate(Object original) { return Host.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object c = Host.Clone(original, t => { t.position = position; t.rotation = rotation; });
            return c;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true, keepOnLoad, asset;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            asset = Host.prefabDepth > 0;
            Transform t = new Transform();
            t.go = this;
            components.Add(t);
            Host.Register(this);
        }
        public GameObject(string name, params Type[] types) : this(name) { foreach (Type t in types) AddComponent(t); }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            List<GameObject> tree = transform.Tree().Select(x => x.gameObject).ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            selfActive = value;
            for (int i = 0; i < tree.Count; i++)
                if (before[i] != tree[i].activeInHierarchy) Host.ActiveChanged(tree[i], !before[i]);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Host.Added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T[] GetComponents<T>() where T : Component { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
        public Light light { get { return GetComponent<Light>(); } }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives an empty array here (and null from
        /// FindGameObjectWithTag), unlike Unity, which throws for a tag missing from the tag
        /// manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
        /// <summary>
        /// A name with '/' is compared whole here, so a path never matches unless an object's name
        /// holds the slash itself, unlike Unity, where Find walks such a name as a hierarchy path.
        /// </summary>
        public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, SendMessageOptions options) { Messages.Send(new[] { this }, method, null, false, options); }
        public void SendMessage(string method, object value, SendMessageOptions options) { Messages.Send(new[] { this }, method, value, true, options); }
        public void SendMessageUpwards(string method, SendMessageOptions options) { Messages.Send(Upwards(), method, null, false, options); }
        public void SendMessageUpwards(string method, object value, SendMessageOptions options) { Messages.Send(Upwards(), method, value, true, options); }
        public void BroadcastMessage(string method) { BroadcastMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string method, SendMessageOptions options) { Messages.Send(Down(), method, null, false, options); }
        public void BroadcastMessage(string method, object value, SendMessageOptions options) { Messages.Send(Down(), method, value, true, options); }
        IEnumerable<GameObject> Upwards() { for (Transform t = transform; t != null; t = t.parent) yield return t.gameObject; }
        IEnumerable<GameObject> Down() { return transform.Tree().Select(t => t.gameObject); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public bool CompareTag(string t) { return go.tag == t; }

        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Renderer renderer { get { return go.renderer; } }
        public Collider collider { get { return go.collider; } }
        public Camera camera { get { return go.camera; } }
        public AudioSource audio { get { return go.audio; } }
        public GUITexture guiTexture { get { return go.guiTexture; } }
        public GUIText guiText { get { return go.guiText; } }
        public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
        public Light light { get { return go.light; } }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

        public void SendMessage(string method) { go.SendMessage(method); }
        public void SendMessage(string method, object value) { go.SendMessage(method, value); }
        public void SendMessage(string method, SendMessageOptions options) { go.SendMessage(method, options); }
        public void SendMessage(string method, object value, SendMessageOptions options) { go.SendMessage(method, value, options); }
        public void SendMessageUpwards(string method, object value, SendMessageOptions options) { go.SendMessageUpwards(method, value, options); }
        public void BroadcastMessage(string method, SendMessageOptions options) { go.BroadcastMessage(method, options); }
        public void BroadcastMessage(string method, object value, SendMessageOptions options) { go.BroadcastMessage(method, value, options); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled != value) { isEnabled = value; Host.EnabledChanged(this); } }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public bool useGUILayout = true;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }
        public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }
        Coroutine StartCoroutine(string methodName, object value, bool hasValue)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, hasValue);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object r = Messages.Invoke(this, m, value, hasValue);
            return r is IEnumerator ? Host.StartCoroutine(this, (IEnumerator)r, methodName) : null;
        }
        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, null); }
    }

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
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal int resumeFrame;
        internal Coroutine waitFor;
        internal bool done, endOfFrame;
    }

    // SendMessage, SendMessageUpwards and BroadcastMessage: by name, over every script of each active object.
    static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type type, string name, bool hasValue)
        {
            string key = type.FullName + "." + name + hasValue;
            MethodInfo m;
            if (cache.TryGetValue(key, out m)) return m;
            List<MethodInfo> all = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                all.AddRange(t.GetMethods(Flags | BindingFlags.DeclaredOnly).Where(x => x.Name == name && x.GetParameters().Length <= 1));
            m = all.FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0);
            cache[key] = m;
            return m;
        }

        internal static object Invoke(MonoBehaviour target, MethodInfo m, object value, bool hasValue)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Host.Report(e.InnerException, target, m.Name); return null; }
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type);
            return value;
        }

        internal static void Send(IEnumerable<GameObject> targets, string method, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in targets.ToList())
            {
                if (!g.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    MethodInfo m = Find(mb.GetType(), method, hasValue);
                    if (m == null) continue;
                    received = true;
                    object r = Invoke(mb, m, value, hasValue);
                    if (r is IEnumerator) Host.StartCoroutine(mb, (IEnumerator)r, null);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }
}
