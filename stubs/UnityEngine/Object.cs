// Stands in for Unity's engine: the object model (objects, game objects, components, behaviours,
// transforms) that src/ calls. Not Unity's code; written from how src/ uses it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Base of every engine object: a name, and false once destroyed.</summary>
    public class Object
    {
        /// <summary>Set when the object's scene is unloaded.</summary>
        internal bool _destroyed;

        /// <summary>The object's name; a component answers with its game object's.</summary>
        public virtual string name { get; set; }

        /// <summary>False for null and for a destroyed object, as in Unity.</summary>
        public static implicit operator bool(Object target) => target is not null && !target._destroyed;

        /// <summary>Keeps the target's game object through the next scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) =>
            ((target as GameObject) ?? ((Component)target).gameObject)._keep = true;
    }

    /// <summary>A named, tagged object of a scene that holds components.</summary>
    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _keep;
        public string tag = "Untagged";
        public int layer;

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Engine._objects.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>Adds a component; a behaviour wakes at once, or when the scene being built is done.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Added(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject FindWithTag(string tag) =>
            Engine._objects.FirstOrDefault(candidate => candidate.activeSelf && candidate.CompareTag(tag));

        /// <summary>Activating wakes or enables the behaviours; deactivating disables them and ends their coroutines.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (!value)
            {
                Engine.StopCoroutines(this);
            }
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                {
                    Engine.Wake(behaviour);
                }
                else
                {
                    Engine.Sleep(behaviour);
                }
            }
        }

        /// <summary>Calls the method of that name, private ones too, on every behaviour of an active object.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeSelf)
            {
                return;
            }
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }
    }

    /// <summary>A part of a game object.</summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    /// <summary>A script: the frame loop finds its lifecycle methods by name.</summary>
    public class MonoBehaviour : Component
    {
        internal bool _awake;
        internal bool _started;
        /// <summary>True between OnEnable and OnDisable: the frame loop updates only these.</summary>
        internal bool _live;
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                if (value)
                {
                    Engine.Wake(this);
                }
                else
                {
                    Engine.Sleep(this);
                }
            }
        }

        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Position, rotation and scale; no parents.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Turns by the angle about the axis in local space.</summary>
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);

        /// <summary>Moves by the translation in local space.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }
}
