// Stand-in of the Unity engine: UI components, events, the event system and scene loading.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    /// <summary>
    /// A listener without arguments.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// A list of listeners called together.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        /// <summary>
        /// Adds a listener.
        /// </summary>
        public void AddListener(UnityAction pCall)
        {
            _listeners.Add(pCall);
        }

        /// <summary>
        /// Removes every listener.
        /// </summary>
        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        /// <summary>
        /// Calls the listeners in the order added.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction listener in _listeners.ToList())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A label.
    /// </summary>
    public class Text : Behaviour
    {
        /// <summary>
        /// What it reads.
        /// </summary>
        public string text = "";
    }

    /// <summary>
    /// A picture in the UI.
    /// </summary>
    public class Image : Behaviour
    {
        /// <summary>
        /// The picture shown.
        /// </summary>
        public Sprite sprite;
    }

    /// <summary>
    /// A button; clicking it calls onClick.
    /// </summary>
    public class Button : Behaviour
    {
        /// <summary>
        /// Called on each click.
        /// </summary>
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    /// <summary>
    /// A field the player types into.
    /// </summary>
    public class InputField : Behaviour
    {
        /// <summary>
        /// What was typed.
        /// </summary>
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Keeps the selected UI object; the Return key clicks the selected button.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// The event system of the loaded scene.
        /// </summary>
        public static EventSystem current { get; private set; }

        /// <summary>
        /// The selected object, or null.
        /// </summary>
        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>
        /// Selects the object, or nothing.
        /// </summary>
        public void SetSelectedGameObject(GameObject pSelected)
        {
            currentSelectedGameObject = pSelected;
        }

        private void Awake()
        {
            current = this;
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Return) && currentSelectedGameObject != null && currentSelectedGameObject.activeInHierarchy)
            {
                currentSelectedGameObject.GetComponent<Button>()?.onClick.Invoke();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded scene.
    /// </summary>
    public struct Scene
    {
        /// <summary>
        /// The scene's name.
        /// </summary>
        public string name;
    }

    /// <summary>
    /// Loads the scenes whose building code the start registers.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static string _loaded;

        /// <summary>
        /// Registers the code that builds the scene's objects.
        /// </summary>
        public static void Register(string pName, Action pBuild)
        {
            _scenes[pName] = pBuild;
        }

        /// <summary>
        /// How many scenes are loaded.
        /// </summary>
        public static int sceneCount
        {
            get { return _loaded == null ? 0 : 1; }
        }

        /// <summary>
        /// The loaded scene at the index.
        /// </summary>
        public static Scene GetSceneAt(int pIndex)
        {
            return new Scene { name = _loaded };
        }

        /// <summary>
        /// Replaces the loaded scene with the named one at the end of the frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string pName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.EndOfFrame += () =>
            {
                Load(pName);
                operation.isDone = true;
            };
            return operation;
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene, sets its fields,
        /// then wakes its objects in creation order.
        /// </summary>
        internal static void Load(string pName)
        {
            if (!_scenes.TryGetValue(pName, out Action build))
            {
                Debug.LogError("Scene '" + pName + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null && !g._keep).ToList())
            {
                Engine.Remove(root);
            }
            _loaded = pName;
            int first = Engine.Objects.Count;
            Engine.Loading = true;
            try
            {
                build();
            }
            finally
            {
                Engine.Loading = false;
            }
            Engine.AwakeAll(Engine.Objects.Skip(first));
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// A scene load in progress.
    /// </summary>
    public class AsyncOperation
    {
        /// <summary>
        /// True once the load has finished.
        /// </summary>
        public bool isDone { get; internal set; }
    }
}
