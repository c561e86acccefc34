// Stand-in of the Unity engine: objects, components and transforms, without rendering.
namespace UnityEngine
{
    /// <summary>
    /// Marks a private field that the scene loader fills and Instantiate copies.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

#pragma warning disable CS0660, CS0661
    /// <summary>
    /// Base of every engine object; it compares equal to null once destroyed.
    /// </summary>
    public class Object
    {
        internal bool _destroyed;

        /// <summary>
        /// The object's name.
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// True when both sides are null or destroyed, or when they are the same object.
        /// </summary>
        public static bool operator ==(Object pA, Object pB)
        {
            bool aNull = (object)pA == null || pA._destroyed;
            bool bNull = (object)pB == null || pB._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(pA, pB);
        }

        /// <summary>
        /// The opposite of ==.
        /// </summary>
        public static bool operator !=(Object pA, Object pB)
        {
            return !(pA == pB);
        }

        /// <summary>
        /// Destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object pObject)
        {
            Engine.Destroy(pObject);
        }

        /// <summary>
        /// Clones a prefab or scene object with its children, components and field values.
        /// </summary>
        public static T Instantiate<T>(T pOriginal) where T : Object
        {
            return Engine.Instantiate(pOriginal);
        }

        /// <summary>
        /// Keeps the root object of the target when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object pTarget)
        {
            GameObject target = pTarget as GameObject ?? ((Component)pTarget).gameObject;
            target._keep = true;
        }

        /// <summary>
        /// The first component of the type on an active object of the scene.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<T>().FirstOrDefault();
        }
    }
#pragma warning restore CS0660, CS0661

    /// <summary>
    /// An object of the scene, holding a transform and other components.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true;
        internal bool _keep;
        internal bool _asset;

        /// <summary>
        /// Creates the object in the loaded scene.
        /// </summary>
        public GameObject(string pName = "GameObject")
        {
            name = pName;
            transform = (Transform)Add(typeof(Transform));
            Engine.Objects.Add(this);
        }

        /// <summary>
        /// The object's transform.
        /// </summary>
        public Transform transform { get; }

        /// <summary>
        /// The object's own active flag.
        /// </summary>
        public bool activeSelf
        {
            get { return _active; }
        }

        /// <summary>
        /// True when the object and all its parents are active.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activates or deactivates the object; a first activation wakes its behaviours.
        /// </summary>
        public void SetActive(bool pValue)
        {
            _active = pValue;
            Engine.AwakeAll(Engine.Tree(this));
        }

        /// <summary>
        /// The first component of the type on this object, or null.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Adds a component; outside scene loading it wakes at once.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = (T)Add(typeof(T));
            Engine.AwakeAll(new[] { this });
            return component;
        }

        /// <summary>
        /// Takes this object and its children out of the scene, as a prefab asset.
        /// </summary>
        public void MakePrefab()
        {
            foreach (GameObject part in Engine.Tree(this))
            {
                part._asset = true;
                Engine.Objects.Remove(part);
            }
        }

        internal Component Add(Type pType)
        {
            Component component = (Component)Activator.CreateInstance(pType, true);
            component.gameObject = this;
            _components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        /// <summary>
        /// The object holding this component.
        /// </summary>
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// The holder's transform.
        /// </summary>
        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// The first component of the type on the same object.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        /// <summary>
        /// Whether the component takes part in frames and drawing.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Base of scripts: the engine sends it Awake, Start, FixedUpdate and Update by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        /// <summary>
        /// Runs the routine until its first yield, then resumes it frame by frame.
        /// </summary>
        public void StartCoroutine(System.Collections.IEnumerator pRoutine)
        {
            Engine.StartCoroutine(this, pRoutine);
        }
    }

    /// <summary>
    /// Position, rotation as euler angles, scale and parent of an object.
    /// </summary>
    public class Transform : Component
    {
        [SerializeField]
        private Vector3 _localPosition;
        private Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        /// <summary>
        /// The scale of the object.
        /// </summary>
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// The rotation in degrees about x, y and z.
        /// </summary>
        public Vector3 eulerAngles;

        /// <summary>
        /// The position in the world: the parent's position plus the local one.
        /// </summary>
        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.position + _localPosition; }
            set { _localPosition = _parent == null ? value : value - _parent.position; }
        }

        /// <summary>
        /// The parent; setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                _parent?._children.Remove(this);
                _parent = value;
                _parent?._children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Turns the forward axis towards the point.
        /// </summary>
        public void LookAt(Vector3 pTarget)
        {
            Vector3 direction = pTarget - position;
            if (direction.x == 0 && direction.y == 0 && direction.z == 0)
            {
                return;
            }
            double yaw = Math.Atan2(direction.x, direction.z);
            double pitch = -Math.Atan2(direction.y, Math.Sqrt(direction.x * direction.x + direction.z * direction.z));
            eulerAngles = new Vector3(Degrees(pitch), Degrees(yaw), 0);
        }

        private static float Degrees(double pRadians)
        {
            return (float)((pRadians * 180 / Math.PI + 360) % 360);
        }
    }
}
