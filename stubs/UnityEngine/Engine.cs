// Stand-in for the Unity engine's objects and player loop (Host), which cannot run here: only the members
// that the scripts and the example call, behaving as Unity documents them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.Reflection.BindingFlags;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        // Copies the hierarchy with its components, then points references inside the copy at the copy.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(copies);
            copy.name += "(Clone)";
            copy.transform.parent = parent;
            foreach (MonoBehaviour script in copies.Values.OfType<MonoBehaviour>())
            {
                foreach (FieldInfo field in script.GetType().GetFields(Instance | Public | NonPublic))
                {
                    if (field.GetValue(script) is Object value && copies.TryGetValue(value, out Object inCopy))
                    {
                        field.SetValue(script, inCopy);
                    }
                }
            }
            return copy;
        }

        /// <summary>
        /// Only a GameObject can be passed here, while Unity's Destroy takes any Object.
        /// </summary>
        public static void Destroy(GameObject obj) => Host.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.roots.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Host.All().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copies[this] = copy;
            foreach (Component component in components)
            {
                var inCopy = (Component)component.MemberwiseCopy();
                inCopy.gameObject = copy;
                copy.components.Add(inCopy);
                copies[component] = inCopy;
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(copies).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal object MemberwiseCopy() => MemberwiseClone();
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform == null) Host.roots.Remove(gameObject); else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null) Host.roots.Add(gameObject); else value.children.Add(this);
            }
        }

        public Transform Find(string name) => children.FirstOrDefault(child => child.gameObject.name == name);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

        internal void Send(string message)
        {
            GetType().GetMethod(message, Instance | Public | NonPublic)?.Invoke(this, null);
        }
    }

    public static class Host
    {
        public static readonly List<GameObject> roots = new();
        public static readonly Dictionary<string, Action> scenes = new();
        internal static readonly List<GameObject> doomed = new();
        internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new();
        internal static string sceneToLoad;

        // The scene's objects, each before its children.
        public static List<GameObject> All() => roots.ToList().SelectMany(Tree).ToList();

        static IEnumerable<GameObject> Tree(GameObject g) => g.transform.Cast<Transform>().SelectMany(child => Tree(child.gameObject)).Prepend(g);

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            StartScripts();
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.gameObject.activeInHierarchy) script.Send("Update");
            }
            foreach (var call in invokes.Where(call => call.time <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (call.script.gameObject) call.script.Send(call.method);
            }
            doomed.ForEach(Remove);
            doomed.Clear();
            if (sceneToLoad != null)
            {
                roots.ToList().ForEach(Remove);
                invokes.Clear();
                scenes[sceneToLoad]();
                sceneToLoad = null;
            }
            StartScripts();
        }

        static List<MonoBehaviour> Scripts() => All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void StartScripts()
        {
            foreach (MonoBehaviour script in Scripts().Where(script => !script.started))
            {
                script.started = true;
                script.Send("Awake");
                // Awake and Start are sent together for each script, so one script's Start can run
                // before another's Awake, whereas Unity calls every Awake in a loaded scene before
                // any Start.
                script.Send("Start");
            }
        }

        static void Remove(GameObject obj)
        {
            obj.transform.parent = null;
            roots.Remove(obj);
            // Only the GameObjects are marked destroyed, so their components still test true
            // afterwards, unlike Unity, where the components of a destroyed GameObject compare
            // equal to null.
            Tree(obj).ToList().ForEach(g => g.destroyed = true);
        }
    }
}
