// Stand-in for the Unity 4 engine's player loop: the frame runner that steps the live objects
// (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, destroys, level loads).
// It is the host's part: tests and the start example build a scene's objects here and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A frame runner over a list of live objects. Scene and Clone raise a loading count, so that
    /// Awake and OnEnable reach the scripts only after a whole build exists. Step advances time,
    /// then runs pending answers, Start, FixedUpdate, Update, agents, coroutines, LateUpdate, OnGUI
    /// and end-of-frame coroutines, then a queued level load and any destroys that are due.
    /// Coroutines sit in one list, each with a stack of nested enumerators and a wait state that
    /// Step checks before Advance resumes it.
    /// </summary>
    public static class Host
    {
        public static string[] levels = new string[0];
        // Builds the objects of the level that is loaded (the scenes are not part of the scripts).
        public static Action<string> onLoadLevel;
        public static readonly List<Exception> failures = new List<Exception>();
        // What outside services answer comes in at the start of the next frame, as from the network.
        public static readonly List<Action> answers = new List<Action>();
        public static int frame;
        internal static bool drawing;
        internal static int pendingLevel = -1, prefabDepth;
        static int loading;
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();

        public static void Reset(params string[] levelNames)
        {
            levels = levelNames;
            onLoadLevel = null;
            all.Clear(); routines.Clear(); doomed.Clear(); failures.Clear(); answers.Clear();
            frame = 0; pendingLevel = -1; prefabDepth = 0; loading = 0;
            Time.now = 0; Time.timeScale = 1; Application.level = 0; Application.quit = false;
            PlayerPrefs.values.Clear(); Input.current = new Touch[0]; Input.keys.Clear(); Input.buttons.Clear();
            Debug.errors.Clear(); GUI.drawn.Clear();
        }

        internal static void Register(GameObject g) { if (!g.asset) all.Add(g); }
        internal static IEnumerable<GameObject> Live() { return all.Where(g => !g.destroyed).ToList(); }

        // Builds objects as a scene does: every script of it wakes once all of them exist.
        public static void Scene(Action build)
        {
            loading++;
            try { build(); }
            finally { loading--; }
            if (loading == 0) WakeAll();
        }

        // Builds a prefab: an asset that is never stepped, only cloned by Instantiate.
        public static GameObject Prefab(Func<GameObject> build)
        {
            prefabDepth++;
            try { return build(); }
            finally { prefabDepth--; }
        }

        static void WakeAll()
        {
            foreach (GameObject g in Live())
                if (g.activeInHierarchy) Wake(g);
        }

        static void Wake(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                    if (mb.enabled) Call(mb, "OnEnable");
                }
        }

        internal static void Added(Component c)
        {
            if (loading == 0 && !c.go.asset && c.go.activeInHierarchy) Wake(c.go);
        }

        internal static void ActiveChanged(GameObject g, bool becameActive)
        {
            if (g.asset || loading > 0) return;
            if (becameActive)
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (mb.awoken && mb.enabled) Call(mb, "OnEnable");
                Wake(g);
                return;
            }
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                StopCoroutines(mb, null);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        internal static object Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = Messages.Find(mb.GetType(), method, false);
            if (m == null || m.GetParameters().Length > 0) return null;
            object r = Messages.Invoke(mb, m, null, false);
            if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, method);
            return r;
        }

        internal static void Report(Exception e, MonoBehaviour target, string method)
        {
            failures.Add(e);
            Debug.LogError(e.GetType().Name + " in " + target.GetType().Name + "." + method + ": " + e.Message);
        }

        // Instantiate: a deep copy of the object with its children and components; references
        // inside the copied tree point at the copies, as the engine does.
        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> copies = new List<Component>();
            loading++;
            int depth = prefabDepth;
            prefabDepth = 0;
            try
            {
                foreach (Transform t in source.transform.Tree())
                {
                    GameObject g = t.gameObject, c = new GameObject(g.name);
                    c.tag = g.tag; c.layer = g.layer; c.selfActive = g.selfActive;
                    map[g] = c; map[t] = c.transform;
                    c.transform.localPosition = t.localPosition; c.transform.localRotation = t.localRotation; c.transform.localScale = t.localScale;
                    if (t != source.transform) c.transform.parent = (Transform)map[t.parent];
                    c.transform.localPosition = t.localPosition; c.transform.localRotation = t.localRotation;
                    foreach (Component k in g.components.Skip(1).Where(k => !k.destroyed))
                    {
                        Component n = (Component)k.Copy();
                        n.go = c;
                        MonoBehaviour mb = n as MonoBehaviour;
                        if (mb != null) { mb.awoken = false; mb.started = false; }
                        c.components.Add(n);
                        map[k] = n; copies.Add(n);
                    }
                }
                foreach (Component n in copies) Remap(n, map);
                GameObject root = (GameObject)map[source];
                root.name = source.name + "(Clone)";
                if (place != null) place(root.transform);
            }
            finally { loading--; prefabDepth = depth; }
            if (loading == 0) WakeAll();
            return map[original];
        }

        static void Remap(Component n, Dictionary<Object, Object> map)
        {
            for (Type t = n.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(n);
                    Object o = v as Object;
                    if ((object)o != null && map.ContainsKey(o)) f.SetValue(n, map[o]);
                    else if (v is Array && typeof(Object).IsAssignableFrom(v.GetType().GetElementType()))
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++)
                        {
                            Object e = a.GetValue(i) as Object;
                            if ((object)e != null && map.ContainsKey(e)) a.SetValue(map[e], i);
                        }
                        f.SetValue(n, a);
                    }
                    else if (v is Array) f.SetValue(n, ((Array)v).Clone());
                    else if ((v is IList || v is IDictionary) && !f.FieldType.IsArray)
                        f.SetValue(n, Activator.CreateInstance(v.GetType(), v));
                }
        }

        internal static void Destroy(Object o, float t)
        {
            if ((object)o != null) doomed.Add(new KeyValuePair<Object, double>(o, Time.now + t));
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            if (o is Component) { Remove((Component)o); return; }
            if (g == null) { o.destroyed = true; return; }
            foreach (Transform t in g.transform.Tree().Reverse().ToList())
            {
                foreach (Component c in t.gameObject.components.Skip(1).ToList()) Remove(c);
                t.gameObject.destroyed = true;
                t.destroyed = true;
            }
            g.transform.parent = null;
            all.Remove(g);
            all.RemoveAll(x => x.destroyed);
        }

        static void Remove(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.awoken)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
                StopCoroutines(mb, null);
            }
            c.destroyed = true;
            c.go.components.Remove(c);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { owner = owner, name = name };
            co.stack.Push(routine);
            routines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in routines)
                if (co.owner == (object)owner && (name == null || co.name == name)) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            co.waitFor = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e, co.owner, co.name ?? "coroutine"); co.done = true; return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                Coroutine other = y as Coroutine;
                if (other != null) { if (other.done) continue; co.waitFor = other; return; }
                if (y is WaitForEndOfFrame) { co.endOfFrame = true; return; }
                WaitForSeconds w = y as WaitForSeconds;
                co.resumeAt = w != null ? Time.now + w.seconds : 0;
                co.resumeFrame = frame + 1;
                return;
            }
        }

        static List<MonoBehaviour> Running()
        {
            return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(mb => mb.awoken && mb.enabled && !mb.destroyed).ToList();
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Running())
                if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, method);
        }

        // One frame of dt seconds of game time (scaled by Time.timeScale).
        public static void Step(float dt)
        {
            frame++;
            // deltaTime comes from the dt the caller passes, not from the wall clock as in Unity;
            // at timeScale 1, Run(1) with dt 0.02 steps 50 frames.
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (Action answer in answers.ToList()) { answers.Remove(answer); answer(); }
            foreach (MonoBehaviour mb in Running())
                if (!mb.started) { mb.started = true; Call(mb, "Start"); }
            // FixedUpdate runs exactly once per Step with the frame's scaled delta, whereas Unity
            // runs it zero or more times per frame on its own fixed timestep.
            Each("FixedUpdate");
            Each("Update");
            foreach (NavMeshAgent a in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<NavMeshAgent>()).ToList())
                if (a.enabled) a.Move(Time.deltaTime);
            foreach (Coroutine co in routines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.endOfFrame || (co.waitFor != null && !co.waitFor.done)) continue;
                if (co.waitFor == null && (frame < co.resumeFrame || Time.now + 1e-6 < co.resumeAt)) continue;
                Advance(co);
            }
            routines.RemoveAll(co => co.done);
            Each("LateUpdate");
            Each("OnGUI");
            // the frame is drawn: what waits for its end reads the screen now
            drawing = true;
            foreach (Coroutine co in routines.Where(co => co.endOfFrame).ToList())
                if (!co.done && !co.owner.destroyed && co.owner.gameObject.activeInHierarchy) { co.endOfFrame = false; Advance(co); }
            drawing = false;
            routines.RemoveAll(co => co.done);
            Input.buttons.Clear();
            if (pendingLevel >= 0) LoadPending();
            foreach (KeyValuePair<Object, double> d in doomed.ToList())
                if (d.Value <= Time.now + 1e-6) { doomed.Remove(d); DestroyNow(d.Key); }
        }

        static void LoadPending()
        {
            int index = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
            doomed.RemoveAll(d => d.Key.destroyed);
            Application.level = index;
            Scene(() => { if (onLoadLevel != null) onLoadLevel(levels[index]); });
            foreach (MonoBehaviour mb in Running())
            {
                MethodInfo m = Messages.Find(mb.GetType(), "OnLevelWasLoaded", true);
                if (m != null) Messages.Invoke(mb, m, index, true);
            }
        }

        // Two colliders meet (there is no physics: the host's part says when): each is sent
        // OnTrigger<phase> with the other, or OnCollision<phase> with a Collision when neither is a trigger.
        public static void Meet(Collider a, Collider b, string phase = "Enter")
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Tell(a, b, trigger, phase);
            Tell(b, a, trigger, phase);
        }

        static void Tell(Collider self, Collider other, bool trigger, string phase)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            object what = trigger ? (object)other : new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other, point = other.transform.position } } };
            self.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, what, SendMessageOptions.DontRequireReceiver);
        }

        public static void Frames(int n, float dt = 0.02f) { for (int i = 0; i < n; i++) Step(dt); }
        public static void Run(float seconds, float dt = 0.02f) { for (double end = Time.now + seconds - 1e-6; Time.now < end;) Step(dt); }

        // A finger put down and lifted at a screen point, one frame each.
        public static void Tap(Vector2 position)
        {
            Touch(position, TouchPhase.Began);
            Touch(position, TouchPhase.Ended);
            Input.current = new Touch[0];
        }
        public static void Touch(Vector2 position, TouchPhase phase)
        {
            Input.current = new[] { new Touch { position = position, phase = phase, tapCount = 1 } };
            Step(0.02f);
        }
        // A finger dragged by delta over one frame, then lifted for a frame.
        public static void Swipe(Vector2 position, Vector2 delta)
        {
            Input.current = new[] { new Touch { position = position, deltaPosition = delta, phase = TouchPhase.Moved } };
            Step(0.02f);
            Input.current = new Touch[0];
            Step(0.02f);
        }
        public static void Press(KeyCode key) { Input.keys.Add(key); Step(0.02f); Input.keys.Remove(key); }
        public static void Button(string name) { Input.buttons.Add(name); Step(0.02f); }
    }
}
