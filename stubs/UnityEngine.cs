// Stand-in for the Unity engine's object model and player loop, written for this project from the
// calls its scripts make (not Unity's code). No rendering, no collision detection, no sound output:
// the host (example/) builds the scene, runs the frames and reports contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = EngineHost.Clone(original);
            copy.transform.position = position;
            if (EngineHost.loaded && copy.activeInHierarchy) EngineHost.Activated(copy);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only GameObjects are destroyed here, at once and with their children; Unity also
            // destroys components, and does so at the end of the frame.
            if (obj is GameObject go) EngineHost.DestroyTree(go);
        }

        /// <summary>
        /// Does nothing here, since this host never loads another scene; Unity keeps the object
        /// across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; internal set; }

        internal GameObject(string name, bool bare) { this.name = name; EngineHost.objects.Add(this); }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!EngineHost.loaded) return;
            // Deactivating only drops the coroutines of this object and its children; Unity also
            // calls OnDisable on their scripts.
            if (!was && activeInHierarchy) EngineHost.Activated(this);
            else if (was && !activeInHierarchy) EngineHost.routines.RemoveAll(r => r.owner.transform.IsChildOf(transform));
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                EngineHost.behaviours.Add(b);
                if (EngineHost.loaded && activeInHierarchy) EngineHost.Wake(b);
            }
            return c;
        }

        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// An undefined tag simply finds nothing here; Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => EngineHost.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        // Calls the named method on every script of this object that has it, as Unity does.
        public void SendMessage(string methodName, object value)
        {
            // A message that no script receives is ignored silently; Unity's default SendMessage
            // logs an error when nothing receives it.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) EngineHost.Send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing here; Unity returns a Coroutine handle that StopCoroutine can take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => EngineHost.Step(new EngineHost.Routine { owner = this, body = routine });
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)EngineHost.Method(GetType(), methodName).Invoke(this, null));
        public void StopAllCoroutines() => EngineHost.routines.RemoveAll(r => r.owner == this);

        public void Invoke(string methodName, float time) =>
            EngineHost.invokes.Add(new EngineHost.Routine { owner = this, method = methodName, wakeAt = EngineHost.time + time });
        public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(r => r.owner == this && r.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>The host's side of the engine: loads the scene, runs the frames in Unity's order.</summary>
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f, FixedStep = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Routine> routines = new List<Routine>(), invokes = new List<Routine>();
        internal static bool loaded;
        internal static double time, fixedTime;
        static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public double wakeAt;
            public int frame;
        }

        public static List<GameObject> Objects() => objects.ToList();

        /// <summary>A new launch: everything from the last one (the ad SDK's rewarded video too) is gone and time starts at 0.</summary>
        public static void Reset()
        {
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
            foreach (GameObject o in objects.ToList()) DestroyTree(o);
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear();
            loaded = false; time = fixedTime = 0; frame = 0;
            Time.timeScale = 1; Time.deltaTime = 0;
            Input.mouse = Vector3.zero; Input.held = Input.down = false;
        }

        /// <summary>Scene loaded: Awake and OnEnable for every script on an active object, in creation order.</summary>
        public static void Load()
        {
            loaded = true;
            foreach (MonoBehaviour b in behaviours.ToList()) if (b.gameObject.activeInHierarchy) Wake(b);
        }

        /// <summary>The mouse (or finger) as the next frame sees it.</summary>
        public static void Mouse(Vector3 position, bool held)
        {
            Input.mouse = position;
            Input.down = held && !Input.held;
            Input.held = held;
        }

        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly 1/60 s before scaling, where Unity's frame time varies.
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            RunStarts();
            while (fixedTime + FixedStep <= time + 1e-9)
            {
                fixedTime += FixedStep;
                foreach (MonoBehaviour b in Live()) Send(b, "FixedUpdate");
                // Rigidbodies only move by their velocity here, with no gravity, drag or
                // collisions, unlike Unity's physics.
                foreach (GameObject o in objects.ToList())
                    if (o.activeInHierarchy && o.GetComponent<Rigidbody>() is Rigidbody body)
                        o.transform.position += body.velocity * FixedStep;
            }
            foreach (MonoBehaviour b in Live()) Send(b, "Update");
            foreach (Routine r in invokes.ToList())
                if (time + 1e-9 >= r.wakeAt && invokes.Remove(r) && !r.owner.destroyed) Send(r.owner, r.method);
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && (r.body.Current is WaitForSeconds ? time + 1e-9 >= r.wakeAt : frame > r.frame)) Step(r);
            Input.down = false;
        }

        static IEnumerable<MonoBehaviour> Live() =>
            behaviours.ToList().Where(b => b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy);

        static void RunStarts()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = behaviours.Where(b => !b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy).ToList()).Count > 0)
                foreach (MonoBehaviour b in waiting)
                    if (!b.started) { b.started = true; Send(b, "Start"); }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activated(GameObject root)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.destroyed && b.transform.IsChildOf(root.transform) && b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) return;
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.Log("Exception in " + r.owner.GetType().Name + " coroutine: " + e); return; }
            if (!more) return;
            r.frame = frame;
            if (r.body.Current is WaitForSeconds wait) r.wakeAt = time + wait.seconds;
            routines.Add(r);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        // Unity logs an exception thrown by a script and goes on with the frame; so does this.
        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null || b.destroyed) return;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.Log("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException); }
        }

        internal static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
            behaviours.RemoveAll(b => b.gameObject == go);
            routines.RemoveAll(r => r.owner.gameObject == go);
            invokes.RemoveAll(r => r.owner.gameObject == go);
        }

        internal static GameObject Clone(GameObject source)
        {
            var copy = new GameObject(source.name, true) { tag = source.tag, active = source.active };
            foreach (Component c in source.components)
            {
                // Components are copied field by field, so references to objects inside the
                // original still point at the original; Unity's Instantiate redirects them to the
                // copies.
                var cc = (Component)c.Copy();
                cc.gameObject = copy;
                copy.components.Add(cc);
                if (cc is Transform t) { copy.transform = t; t.parentT = null; t.children = new List<Transform>(); }
                if (cc is MonoBehaviour b) { b.awoken = b.started = false; behaviours.Add(b); }
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject).transform.SetParent(copy.transform);
            return copy;
        }
    }
}
