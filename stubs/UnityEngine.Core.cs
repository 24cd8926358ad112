// Stand-in for the Unity engine (UnityEngine): objects, components, the hierarchy and the frame loop.
// Unity itself can't run here; this runs the game's scripts as Unity would, in its plainest form:
// no rendering, no real audio, no physics solver. See README.md.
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

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Instantiate(original, position, rotation, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Engine.Copy(original as GameObject ?? ((Component)(Object)original).gameObject, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                Engine.CopyFields((Component)pair.Key, (Component)pair.Value, map);
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awake(copy);
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, awoken, dying;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, unlike Unity, where only UI objects have
            // one and others have a plain Transform.
            transform = AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => Engine.SetActive(this, value);

        public T AddComponent<T>() where T : Component, new()
        {
            // AddComponent here only attaches the component. Unity also runs Awake and OnEnable at
            // once on an active object, while here Awake waits for scene load, SetActive or
            // Instantiate.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// Matches the name only; Unity's Find also treats a name containing '/' as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!gameObject.activeInHierarchy) return default;
            if (GetComponent<T>() is T found) return found;
            foreach (Transform child in transform.children)
                if (child.GetComponentInChildren<T>() is T inChild) return inChild;
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float due;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Here anchoredPosition is just the local position, with z set to 0 on assignment and no
        /// anchors or pivot as in Unity.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
    }

    /// <summary>The host's side of the stand-in: the frame loop, prefabs, and the count of script exceptions.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static int Errors;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>(ReferenceEqualityComparer.Instance);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        /// <summary>The active objects of the scene, in the order they were made.</summary>
        public static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        /// <summary>Takes an object and its children out of the scene: a prefab gets no messages and no Find sees it.</summary>
        public static GameObject KeepAsPrefab(GameObject prefab)
        {
            foreach (GameObject g in Hierarchy(prefab)) objects.Remove(g);
            return prefab;
        }

        public static void Frame()
        {
            frame++;
            // One fixed step runs per frame, at the frame's time, unlike Unity, where FixedUpdate
            // runs on its own fixed timestep apart from the frame rate.
            Time.now += (double)FrameTime * Time.timeScale;
            if (UnityEngine.SceneManagement.SceneManager.TakePending() is Action build) Load(build);
            foreach (MonoBehaviour b in Behaviours().Where(b => started.Add(b))) Send(b, "Start");
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
                Physics();
            }
            SendAll("Update");
            foreach (var call in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (call.owner.enabled && call.owner.gameObject.activeInHierarchy && !call.owner.destroyed) Send(call.owner, call.method);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame < frame && c.due <= Time.time) Step(c);
            foreach (Animator a in Live().SelectMany(g => g.components).OfType<Animator>().Where(a => a.enabled).ToList()) a.Run();
            SendAll("LateUpdate");
            for (List<(GameObject target, float due)> due; (due = destroys.Where(d => d.due <= Time.time).ToList()).Count > 0;)
                foreach (var d in due)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
        }

        static void Load(Action build)
        {
            while (objects.FirstOrDefault(g => g.transform.parent == null) is GameObject root) DestroyNow(root);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            touching.Clear();
            build();
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Awake(g);
        }

        static IEnumerable<GameObject> Hierarchy(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Hierarchy(c.gameObject)));

        static List<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, message);
        }

        /// <summary>Sends a message to every enabled behaviour of an active object, as Unity's SendMessage does.</summary>
        internal static void Send(GameObject target, string message, params object[] args)
        {
            if (!target.activeInHierarchy) return;
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) Send(b, message, args);
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException, b.GetType().Name + "." + message);
            }
        }

        internal static void Guard(Action action, object script, string message)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Error(e, script.GetType().Name + "." + message);
            }
        }

        static void Error(Exception e, string where)
        {
            Errors++;
            Console.WriteLine($"error: {e.GetType().Name} in {where}: {e.Message} {e.StackTrace?.Split('\n')[0].Trim()}");
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                c.frame = frame;
                if (!c.routine.MoveNext()) coroutines.Remove(c);
                else c.due = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            }
            catch (Exception e)
            {
                coroutines.Remove(c);
                Error(e, c.owner.GetType().Name + " coroutine");
            }
        }

        internal static void Awake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            if (!g.awoken)
            {
                g.awoken = true;
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Send(b, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList()) Awake(child.gameObject);
        }

        internal static void SetActive(GameObject g, bool value)
        {
            // No OnEnable is ever sent here, unlike Unity, which sends it when an object is
            // activated.
            if (g.active == value) return;
            if (!value && g.activeInHierarchy)
                foreach (GameObject h in Hierarchy(g).Where(h => h.activeInHierarchy && h.awoken).ToList()) Send(h, "OnDisable");
            g.active = value;
            if (value && objects.Contains(g)) Awake(g);
        }

        internal static void Destroy(Object obj, float t)
        {
            // A component is removed at once, with no OnDisable or OnDestroy and the delay
            // ignored. Unity removes it at the end of the frame or after t and calls both.
            if (obj is GameObject g) destroys.Add((g, Time.time + t));
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }

        static void DestroyNow(GameObject g)
        {
            if (g.dying) return;
            List<GameObject> all = Hierarchy(g).ToList();
            all.ForEach(h => h.dying = true);
            foreach (GameObject h in all.Where(h => h.activeInHierarchy)) Send(h, "OnDisable");
            foreach (GameObject h in all.Where(h => h.awoken))
                foreach (MonoBehaviour b in h.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnDestroy");
            g.transform.parent?.children.Remove(g.transform);
            foreach (GameObject h in all)
            {
                h.destroyed = true;
                h.components.ForEach(c => c.destroyed = true);
                objects.Remove(h);
            }
        }

        /// <summary>
        /// Only BoxCollider2D overlaps count, ignoring rotation, offset and isTrigger, and only
        /// entering is reported. Unity also needs a trigger and a Rigidbody2D and sends stay, exit
        /// and collision messages. Rigidbody2D here moves by velocity alone, with no gravity.
        /// </summary>
        static void Physics()
        {
            foreach (Rigidbody2D rb in Live().SelectMany(g => g.components).OfType<Rigidbody2D>())
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            List<BoxCollider2D> colliders = Live().SelectMany(g => g.components).OfType<BoxCollider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if (Math.Abs(d.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(d.y) >= (a.size.y + b.size.y) / 2) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Send(a.gameObject, "OnTriggerEnter2D", b);
                Send(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        internal static GameObject Copy(GameObject source, Dictionary<object, object> map)
        {
            // The copy keeps the source's name, while Unity's Instantiate appends "(Clone)".
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var k = (Component)Activator.CreateInstance(c.GetType());
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = Copy(child.gameObject, map).transform;
                t.parent = copy.transform;
                t.localPosition = child.localPosition;
                t.localRotation = child.localRotation;
            }
            return copy;
        }

        internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            // Every instance field is copied here, private and non-serialized ones too; Unity
            // copies only serialized fields.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(to, Map(f.GetValue(from), map));
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }
    }
}
