// A plain stand-in for the Unity engine, not Unity itself: the scene, its objects and the frame
// that sends trigger messages, Start, Update and moves the agents.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public class SerializeField : System.Attribute { }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
    }

    public class Object
    {
        /// <summary>Copies the original's whole object, children and components, into the scene.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            var source = original.gameObject;
            return (T)Copy(source, parent).components[source.components.IndexOf(original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            var copy = Instantiate(original, null);
            copy.transform.position = position;
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name);
            copy.transform.position = source.transform.position;
            if (parent != null) copy.transform.parent = parent;
            copy.SetActive(source.activeSelf);
            foreach (var component in source.components.Skip(1))
            {
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>
        /// This removes the object from the scene at once and accepts only a GameObject, unlike
        /// Unity, which defers destruction until after the current frame's Update and can also
        /// destroy a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var transform = ((GameObject)obj).transform;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            else Engine.Roots.Remove(transform.gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Active().OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object stands at the scene's root, with a Transform as its first component.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Roots.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];

        /// <summary>
        /// This only flips the flag, unlike Unity, which also sends OnEnable or OnDisable to the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            Tree(false).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        /// <summary>This object and everything under it, depth first; with activeOnly, inactive branches are left out.</summary>
        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            if (activeOnly && !activeSelf) return Enumerable.Empty<GameObject>();
            return new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree(activeOnly)));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>Positions are world positions; a parent only groups its children.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward;
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Transform parent
        {
            get => _parent;
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                else Engine.Roots.Remove(gameObject);
                _parent = value;
                if (value != null) value.children.Add(this);
                else Engine.Roots.Add(gameObject);
            }
        }

        /// <summary>
        /// This sets only forward, unlike Unity's LookAt, which rotates the transform.
        /// </summary>
        public void LookAt(Transform target) => forward = (target.position - position).normalized;
    }

    /// <summary>A sphere around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Material
    {
        readonly Dictionary<string, Color> _colors;

        public Material() => _colors = new Dictionary<string, Color>();
        public Material(Material source) => _colors = new Dictionary<string, Color>(source._colors);

        public void SetColor(string name, Color value) => _colors[name] = value;
        public Color GetColor(string name) => _colors.TryGetValue(name, out var color) ? color : default;
    }

    public class Renderer : Component
    {
        Material _material = new Material();
        bool _ownMaterial;

        public Material sharedMaterial => _material;

        /// <summary>On first use, gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!_ownMaterial) _material = new Material(_material);
                _ownMaterial = true;
                return _material;
            }
        }
    }

    /// <summary>The host's side of the engine: the scene's root objects and the frame.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Roots = new List<GameObject>();
        static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(System.Type, string), MethodInfo> _messages = new Dictionary<(System.Type, string), MethodInfo>();

        public static void Reset()
        {
            Roots.Clear();
            _touching.Clear();
        }

        internal static List<Component> Active() =>
            Roots.ToList().SelectMany(root => root.Tree(true)).SelectMany(o => o.components).ToList();

        public static void Frame()
        {
            var colliders = Active().OfType<Collider>().ToList();
            // Any two overlapping Colliders count here, unlike Unity, which sends trigger messages
            // only when one collider is a trigger and one of them has a Rigidbody.
            var touching = new HashSet<(Collider, Collider)>(
                from a in colliders
                from b in colliders
                where a != b && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius
                select (a, b));
            foreach (var (self, other) in _touching.Except(touching).ToList()) SendAll(self.gameObject, "OnTriggerExit", other);
            foreach (var (self, other) in touching.Except(_touching).ToList()) SendAll(self.gameObject, "OnTriggerEnter", other);
            _touching = touching;

            var active = Active();
            foreach (var script in active.OfType<MonoBehaviour>().Where(s => !s.started).ToList())
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in active.OfType<MonoBehaviour>()) Send(script, "Update");
            foreach (var agent in Active().OfType<NavMeshAgent>()) agent.Move();
        }

        static void SendAll(GameObject target, string message, Collider other)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList()) Send(script, message, other);
        }

        /// <summary>Calls the script's method of that name, private or inherited, as Unity does.</summary>
        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public
                        | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                }
                _messages[key] = method;
            }
            method?.Invoke(script, args);
        }
    }
}
