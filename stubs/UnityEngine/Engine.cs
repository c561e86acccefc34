// Stand-in of the Unity engine: the scene's objects, messages, coroutines and frames.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop: keeps the scene's objects and plays them frame by frame.
    /// </summary>
    internal static class Engine
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static bool Loading;
        internal static int Frame;
        internal static Action EndOfFrame;

        private static readonly List<Object> _pending = new List<Object>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        internal static void Reset()
        {
            foreach (GameObject root in Objects.Where(g => g.transform.parent == null).ToList())
            {
                Remove(root);
            }
            _pending.Clear();
            _routines.Clear();
            EndOfFrame = null;
            Frame = 0;
            Time.Reset();
            Input.EndFrame();
            Application._quitting = false;
        }

        /// <summary>
        /// The object and all its children, parents first.
        /// </summary>
        internal static IEnumerable<GameObject> Tree(GameObject pRoot)
        {
            yield return pRoot;
            foreach (Transform child in pRoot.transform._children.ToList())
            {
                foreach (GameObject part in Tree(child.gameObject))
                {
                    yield return part;
                }
            }
        }

        /// <summary>
        /// Runs the code, logging what it throws as the engine does.
        /// </summary>
        internal static void Guard(Action pCode)
        {
            try
            {
                pCode();
            }
            catch (Exception exception)
            {
                Debug.LogError(exception);
            }
        }

        /// <summary>
        /// Calls the message method of that name, found along the class chain whatever its access.
        /// </summary>
        internal static void Send(MonoBehaviour pTarget, string pMessage)
        {
            (Type, string) key = (pTarget.GetType(), pMessage);
            if (!_messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(pMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _messages[key] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(pTarget, BindingFlags.DoNotWrapExceptions, null, null, null));
            }
        }

        /// <summary>
        /// Sends Awake once to each behaviour of the active objects, in order, unless a scene is
        /// being built.
        /// </summary>
        internal static void AwakeAll(IEnumerable<GameObject> pObjects)
        {
            if (Loading)
            {
                return;
            }
            foreach (GameObject gameObject in pObjects.ToList())
            {
                foreach (MonoBehaviour behaviour in gameObject._components.OfType<MonoBehaviour>().ToList())
                {
                    if (!behaviour._awoken && !gameObject._asset && gameObject.activeInHierarchy && behaviour.gameObject != null)
                    {
                        behaviour._awoken = true;
                        Send(behaviour, "Awake");
                    }
                }
            }
        }

        internal static void Destroy(Object pObject)
        {
            if (pObject != null)
            {
                _pending.Add(pObject);
            }
        }

        /// <summary>
        /// Takes the object, or the component, out of the scene at once.
        /// </summary>
        internal static void Remove(Object pObject)
        {
            if (pObject is Component component)
            {
                component._destroyed = true;
                component.gameObject._components.Remove(component);
                return;
            }
            GameObject root = (GameObject)pObject;
            foreach (GameObject part in Tree(root).ToList())
            {
                part._destroyed = true;
                part._components.ForEach(c => c._destroyed = true);
                Objects.Remove(part);
            }
            root.transform.parent = null;
        }

        internal static T Instantiate<T>(T pOriginal) where T : Object
        {
            GameObject source = pOriginal as GameObject ?? ((Component)(Object)pOriginal).gameObject;
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, clones);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                CopyFields(pair.Key, pair.Value, clones);
            }
            AwakeAll(Tree(clone));
            return (T)clones[pOriginal];
        }

        private static GameObject CloneTree(GameObject pSource, Transform pParent, Dictionary<Object, Object> pClones)
        {
            GameObject clone = new GameObject(pSource.name);
            clone._active = pSource._active;
            clone.transform.parent = pParent;
            pClones[pSource] = clone;
            foreach (Component component in pSource._components)
            {
                pClones[component] = component is Transform ? clone.transform : clone.Add(component.GetType());
            }
            foreach (Transform child in pSource.transform._children)
            {
                CloneTree(child.gameObject, clone.transform, pClones);
            }
            return clone;
        }

        /// <summary>
        /// Copies public and [SerializeField] fields; references to parts of the original point at
        /// the clone's own parts.
        /// </summary>
        private static void CopyFields(Object pSource, Object pTarget, Dictionary<Object, Object> pClones)
        {
            for (Type type = pSource.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        object value = field.GetValue(pSource);
                        if (value is Object reference && pClones.TryGetValue(reference, out Object clone))
                        {
                            value = clone;
                        }
                        field.SetValue(pTarget, value);
                    }
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour pOwner, IEnumerator pBody)
        {
            Routine routine = new Routine { Owner = pOwner, Body = pBody };
            if (Resume(routine))
            {
                _routines.Add(routine);
            }
        }

        private static bool Resume(Routine pRoutine)
        {
            bool running = false;
            Guard(() => running = pRoutine.Body.MoveNext());
            pRoutine.Frame = Frame;
            return running;
        }

        private static List<MonoBehaviour> Live()
        {
            return Objects.SelectMany(g => g._components).OfType<MonoBehaviour>().ToList();
        }

        private static bool Runs(MonoBehaviour pBehaviour)
        {
            return pBehaviour.gameObject != null && pBehaviour.enabled && pBehaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// One frame: Start, FixedUpdate, Update, coroutines, scene loads, then destroyed objects
        /// leave.
        /// </summary>
        internal static void RunFrame()
        {
            Frame++;
            Time.Advance();
            foreach (MonoBehaviour behaviour in Live().Where(b => !b._started))
            {
                if (Runs(behaviour))
                {
                    behaviour._started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (string message in Time.timeScale > 0 ? new[] { "FixedUpdate", "Update" } : new[] { "Update" })
            {
                foreach (MonoBehaviour behaviour in Live().Where(b => b._started))
                {
                    if (Runs(behaviour))
                    {
                        Send(behaviour, message);
                    }
                }
            }
            foreach (Routine routine in _routines.ToList())
            {
                bool ready = routine.Body.Current switch
                {
                    AsyncOperation operation => operation.isDone,
                    WaitForEndOfFrame => true,
                    _ => routine.Frame < Frame
                };
                if (routine.Owner == null || (ready && !Resume(routine)))
                {
                    _routines.Remove(routine);
                }
            }
            Action endOfFrame = EndOfFrame;
            EndOfFrame = null;
            endOfFrame?.Invoke();
            _pending.ForEach(Remove);
            _pending.Clear();
            Input.EndFrame();
        }
    }

    /// <summary>
    /// Yielded by a coroutine to resume at the end of the frame.
    /// </summary>
    public class WaitForEndOfFrame
    {
    }
}
