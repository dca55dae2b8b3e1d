// Stand-in for the Unity engine's object model and player loop: objects and their components,
// cloning, coroutines and the frames that call Awake, OnEnable, OnDisable, Start and Update.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public string name;

        /// <summary>
        /// The rotation argument is ignored in this stub, while Unity sets the clone's rotation
        /// from it.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(original, map);
            clone.name += "(Clone)";
            clone.transform.position = position;
            // References inside the clone that point into the original are pointed into the clone.
            foreach (var component in map.Values.OfType<Component>())
            {
                foreach (var field in component.GetType().GetFields(Members))
                {
                    if (field.GetValue(component) is Object target && map.TryGetValue(target, out var copy))
                    {
                        field.SetValue(component, copy);
                    }
                }
            }

            return clone;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name);
            clone.SetActive(original.activeSelf);
            clone.transform.position = original.transform.position;
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (var component in original.components.Skip(1))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                {
                    // A clone's Awake, OnEnable and Start wait for the next RunFrame here, while
                    // Unity calls Awake and OnEnable inside Instantiate for an active clone.
                    behaviour.awoken = behaviour.enabledNow = behaviour.started = false;
                }

                clone.components.Add(copy);
                map[component] = copy;
            }

            foreach (var child in original.transform.children.ToList())
            {
                Copy(child.gameObject, map).transform.parent = clone.transform;
            }

            return clone;
        }

        /// <summary>
        /// Only a GameObject can be destroyed here, and it goes at once with no OnDisable or
        /// OnDestroy. Unity also takes components, calls those methods and removes the object at
        /// the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = (GameObject)obj;
            go.transform.parent = null;
            Forget(go);
        }

        private static void Forget(GameObject go)
        {
            GameObject.all.Remove(go);
            go.transform.children.ForEach(child => Forget(child.gameObject));
        }

        internal void Call(string method) => GetType().GetMethod(method, Members)?.Invoke(this, null);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new();
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        internal bool shown => activeSelf && (transform.parent?.gameObject.shown ?? all.Contains(this));

        /// <summary>
        /// OnEnable and OnDisable follow only at the next RunFrame here, while Unity calls them
        /// inside SetActive.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new();
        private Transform parentTransform;
        public Vector3 position;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledNow, started;

        /// <summary>
        /// A coroutine here is not tied to its behaviour and keeps running after the object is
        /// disabled or destroyed, while Unity stops it with the object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Engine.Coroutine();
            coroutine.routines.Push(routine);
            if (coroutine.Step())
            {
                Engine.coroutines.Add(coroutine);
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step here, so Time.time is the frame count times 0.02; Unity measures each
        /// frame.
        /// </summary>
        public static readonly float deltaTime = 0.02f;
        public static float time => Engine.frame * deltaTime;
    }

    /// <summary>
    /// For the host: runs frames as Unity's player loop does, and clears the world for a new start.
    /// </summary>
    public static class Engine
    {
        internal static int frame;
        internal static readonly List<Coroutine> coroutines = new();

        public static List<GameObject> roots => GameObject.all.Where(go => go.transform.parent == null).ToList();

        public static void Reset()
        {
            GameObject.all.Clear();
            coroutines.Clear();
            frame = 0;
            Input.EndFrame();
        }

        public static void RunFrame()
        {
            var behaviours = GameObject.all.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours)
            {
                if (b.gameObject.shown && !b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }

                if (b.gameObject.shown != b.enabledNow)
                {
                    b.enabledNow = !b.enabledNow;
                    b.Call(b.enabledNow ? "OnEnable" : "OnDisable");
                }
            }

            foreach (var b in behaviours.Where(b => b.enabledNow && !b.started && b.gameObject.shown))
            {
                b.started = true;
                b.Call("Start");
            }

            foreach (var b in behaviours.Where(b => b.started && b.enabledNow && b.gameObject.shown))
            {
                b.Call("Update");
            }

            coroutines.RemoveAll(coroutine => !coroutine.Step());
            frame++;
            Input.EndFrame();
        }

        internal class Coroutine
        {
            public readonly Stack<IEnumerator> routines = new();
            private float resumeTime;

            /// <summary>
            /// Runs on until the coroutine waits; false once it has ended. A nested IEnumerator runs
            /// to its end before the one that yielded it goes on.
            /// </summary>
            public bool Step()
            {
                while (routines.Count > 0 && Time.time >= resumeTime)
                {
                    var routine = routines.Peek();
                    if (!routine.MoveNext())
                    {
                        routines.Pop();
                    }
                    else if (routine.Current is IEnumerator nested)
                    {
                        routines.Push(nested);
                    }
                    else
                    {
                        resumeTime = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime);
                        return true;
                    }
                }

                return routines.Count > 0;
            }
        }
    }
}
