// Stand-in for the game engine's core (UnityEngine): objects, components, the scene and the player
// loop. The engine is a host program that is not rebuilt here; this plain stand-in only lets the
// project's scripts run, and the example or a test plays the host's part through PlayerLoop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>Takes effect at the end of the frame, as the engine's does.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) PlayerLoop.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Only a GameObject can be passed here; a component throws InvalidCastException, whereas
        /// Unity clones its object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => ((GameObject)original).Clone();

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) =>
            PlayerLoop.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        /// <summary>
        /// Only this conversion treats a destroyed object as gone. There is no == overload, so a
        /// destroyed object is still not equal to null, unlike in Unity.
        /// </summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag that is not
        /// defined is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject") : this(name, true) { }

        /// <summary>An object outside the scene, such as a loaded prefab, is only a template.</summary>
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = Attach(new Transform());
            if (inScene) PlayerLoop.objects.Add(this);
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string t) => tag == t;

        /// <summary>Awake (the first time) and OnEnable reach the scripts that become active.</summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Deactivating calls no OnDisable here, unlike Unity.
            if (!was && activeInHierarchy) Wake();
        }

        void Wake()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Wake();
            foreach (var child in transform.children.Where(t => t.gameObject.activeInHierarchy).ToList()) child.gameObject.Wake();
        }

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        /// <summary>Calls the method, public or not, on every component of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Every component is tried, and a method that none has is skipped silently. Unity
            // sends only to MonoBehaviours and by default logs an error when there is no receiver.
            foreach (var c in components.ToList()) PlayerLoop.Call(c, methodName, value);
        }

        internal GameObject Clone()
        {
            // Copies this object alone, without its children, and each component shallowly, so
            // arrays and lists are shared with the original. Unity copies the whole hierarchy.
            var copy = new GameObject(name + "(Clone)", false) { tag = tag, active = active };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            PlayerLoop.objects.Add(copy);
            foreach (var c in components.Where(c => !(c is Transform)))
            {
                var clone = c.Copy();
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.Attach(clone);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                bool was = on;
                on = value;
                if (!was && value && this is MonoBehaviour b && gameObject.activeInHierarchy) b.Wake();
            }
        }

        public bool isActiveAndEnabled => on && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                PlayerLoop.Call(this, "Awake");
            }
            if (enabled) PlayerLoop.Call(this, "OnEnable");
        }

        /// <summary>Calls the method after the delay in game time, after that frame's Updates.</summary>
        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.time + time));

        public bool IsInvoking(string methodName) => PlayerLoop.invokes.Exists(i => i.target == this && i.method == methodName);
    }

    /// <summary>
    /// A position and rotation relative to the parent (no scale). SetParent keeps the world pose.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Transform parent { get; private set; }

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

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Vector3 worldPosition)
        {
            var direction = worldPosition - position;
            if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    /// <summary>
    /// The host's part of the engine: runs the frames of the scene that the host built, and clears
    /// it for the next scene.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Each frame: Start once for the scripts that have not started, FixedUpdate and the physics
        /// (not while timeScale is 0), Update, the Invokes that are due, then the Destroys.
        /// </summary>
        public static void Run(int frames, float frameLength)
        {
            for (int f = 0; f < frames; f++)
            {
                Time.deltaTime = frameLength * Time.timeScale;
                Time.time += Time.deltaTime;
                foreach (var b in Live().Where(b => !b.started))
                {
                    if (!b.isActiveAndEnabled) continue;
                    b.started = true;
                    Call(b, "Start");
                }
                if (Time.timeScale != 0)
                {
                    // These run once a frame whatever its length, whereas Unity runs as many fixed
                    // steps as fit into the frame.
                    Each("FixedUpdate");
                    Physics.Step();
                }
                // No LateUpdate is called here, unlike Unity.
                Each("Update");
                RunInvokes();
                Flush();
            }
        }

        /// <summary>Empties the scene: objects, pending Invokes, time and input.</summary>
        public static void Clear()
        {
            objects.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Physics.contacts.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Clear();
            SceneManagement.SceneManager.Loaded(-1);
        }

        static List<MonoBehaviour> Live() => Object.FindObjectsOfType<MonoBehaviour>().ToList();

        static void Each(string method)
        {
            foreach (var b in Live().Where(b => b.started))
            {
                if (b.isActiveAndEnabled) Call(b, method);
            }
        }

        static void RunInvokes()
        {
            while (true)
            {
                var due = invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).FirstOrDefault();
                if (due.target == null) return;
                invokes.Remove(due);
                if (!due.target.destroyed) Call(due.target, due.method);
            }
        }

        static void Flush()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var o in queue)
            {
                if (o is GameObject g)
                {
                    g.transform.SetParent(null);
                    foreach (var gone in objects.Where(x => Below(x, g)).ToList()) Remove(gone);
                    Remove(g);
                }
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            invokes.RemoveAll(i => i.target.destroyed);
        }

        static bool Below(GameObject x, GameObject root) => x.transform.parent != null && (x.transform.parent.gameObject == root || Below(x.transform.parent.gameObject, root));

        static void Remove(GameObject g)
        {
            objects.Remove(g);
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
        }

        /// <summary>
        /// Calls a script's method by name, with the value where it takes one. As in the engine, an
        /// exception in a script is logged and the frame goes on.
        /// </summary>
        internal static bool Call(object target, string name, object value = null)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                methods[key] = m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }
    }
}
