// Stand-in for the Unity engine (Unity 4 API), which can't be had here: its object world and lifecycle.
// Only the members that the game's scripts, the host and the tests call. Awake runs when an object is first
// active, then OnEnable; Start before the first Update; each Engine.Frame() is a frame of 0.1 s that calls
// Update and steps coroutines. Views (Resources/UI/*.prefab) are read by Resources.Load and built by Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroy acts at once in this stub: it removes the object and its children from the
        /// world, or drops the component, within this call. Unity instead defers destruction to the
        /// end of the current frame. No OnDisable or OnDestroy is called here.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject) Engine.Remove((GameObject)obj);
            else if (obj is Component) ((Component)obj).gameObject.components.Remove((Component)obj);
        }

        /// <summary>
        /// Only a GameObject loaded by Resources.Load, which carries a view, can be cloned here;
        /// any other original throws. Unity instead copies any object.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Engine.Build((GameObject)original);
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which keeps the target alive across scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string[] view;
        internal bool destroyed;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; }

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        public Animation animation { get { return GetComponent<Animation>(); } }

        internal bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Deactivation in this stub only clears the coroutines of the object and its active
        /// children, and calls no OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type required in require.types)
                    if (GetComponent(required) == null) AddComponent(required);
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component is MonoBehaviour ? component.GetType().GetMethod(methodName, Engine.Flags) : null;
                if (method == null) continue;
                received = true;
                Engine.Call(component, method, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Matches the name alone among active objects, unlike Unity, which also treats a name
        /// containing '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Engine.Collect(transform, found);
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it calls neither OnEnable nor OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        internal readonly List<KeyValuePair<IEnumerator, double>> routines = new List<KeyValuePair<IEnumerator, double>>();

        public void StartCoroutine(string methodName, object value = null)
        {
            IEnumerator routine = (IEnumerator)Engine.Call(this, GetType().GetMethod(methodName, Engine.Flags), value);
            if (routine != null) Engine.Step(this, routine);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            Transform found = this;
            foreach (string part in name.Split('/'))
                if ((found = found.children.FirstOrDefault(c => c.gameObject.name == part)) == null) return null;
            return found;
        }
    }

    /// <summary>The stand-in's own controls for the host and the tests: a frame, and a clear world.</summary>
    public static class Engine
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double now;
        internal static KeyCode key;

        /// <summary>Runs one frame of 0.1 s: Start where due, Update, then coroutines; key is down in it.</summary>
        public static void Frame(KeyCode down = KeyCode.None)
        {
            now = Math.Round(now + 0.1, 1);
            key = down;
            foreach (MonoBehaviour behaviour in Running())
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, behaviour.GetType().GetMethod("Start", Flags), null);
                }
            foreach (MonoBehaviour behaviour in Running())
                if (Runs(behaviour)) Call(behaviour, behaviour.GetType().GetMethod("Update", Flags), null);
            foreach (MonoBehaviour behaviour in Running())
                foreach (KeyValuePair<IEnumerator, double> routine in behaviour.routines.ToArray())
                    if (Runs(behaviour) && now + 1e-4 >= routine.Value && behaviour.routines.Remove(routine)) Step(behaviour, routine.Key);
            key = KeyCode.None;
        }

        /// <summary>Empties the world, the time, the saved prefs and the Java side.</summary>
        public static void Clear()
        {
            objects.Clear();
            now = 0;
            PlayerPrefs.DeleteAll();
            AndroidJavaObject.calls.Clear();
            AndroidJavaObject.answers.Clear();
        }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(t => t != null);
        }

        static MonoBehaviour[] Running()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.gameObject.components.Contains(behaviour);
        }

        internal static object Call(object target, MethodInfo method, object value)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static void Step(MonoBehaviour behaviour, IEnumerator routine)
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            behaviour.routines.Add(new KeyValuePair<IEnumerator, double>(routine, now + (wait != null ? wait.seconds : 0.1)));
        }

        internal static void Wake(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null) return;
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                Call(behaviour, behaviour.GetType().GetMethod("Awake", Flags), null);
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Call(behaviour, behaviour.GetType().GetMethod("OnEnable", Flags), null);
        }

        internal static void Activate(GameObject go, bool on)
        {
            foreach (Component component in go.components.ToArray())
                if (on) Wake(component);
                else if (component is MonoBehaviour) ((MonoBehaviour)component).routines.Clear();
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        internal static void Remove(GameObject go)
        {
            go.transform.parent = null;
            Activate(go, false);
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            objects.Remove(go);
            go.destroyed = true;
        }

        internal static void Collect<T>(Transform transform, List<T> found) where T : Component
        {
            if (!transform.gameObject.activeInHierarchy) return;
            found.AddRange(transform.gameObject.components.OfType<T>());
            foreach (Transform child in transform.children) Collect(child, found);
        }

        /// <summary>Builds a fresh object tree from a view, one line an object: "path [Component…] [field=value…]".</summary>
        internal static GameObject Build(GameObject view)
        {
            GameObject root = new GameObject(view.name + "(Clone)");
            root.SetActive(false);
            string[][] lines = view.view.Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0).ToArray();
            foreach (string[] words in lines)
            {
                string path = words[0].TrimStart('!');
                GameObject go = root;
                if (path != ".")
                {
                    go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                    go.transform.parent = path.Contains("/") ? root.transform.FindChild(path.Substring(0, path.LastIndexOf('/'))) : root.transform;
                }
                if (words[0].StartsWith("!")) go.SetActive(false);
                foreach (string word in words.Skip(1).Where(w => !w.Contains("="))) go.AddComponent(FindType(word));
            }
            foreach (string[] words in lines)
            {
                GameObject go = At(root, words[0].TrimStart('!')).gameObject;
                foreach (string[] pair in words.Skip(1).Where(w => w.Contains("=")).Select(w => w.Split('=')))
                    foreach (Component component in go.components)
                    {
                        FieldInfo field = component.GetType().GetField(pair[0], Flags);
                        if (field != null) field.SetValue(component, Value(root, pair[1], field.FieldType));
                    }
            }
            root.SetActive(true);
            return root;
        }

        static Transform At(GameObject root, string path)
        {
            return path == "." ? root.transform : root.transform.FindChild(path);
        }

        static object Value(GameObject root, string text, Type type)
        {
            if (type.IsArray)
            {
                string[] items = text.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Value(root, items[i], type.GetElementType()), i);
                return array;
            }
            if (type == typeof(GameObject)) return At(root, text).gameObject;
            if (typeof(Component).IsAssignableFrom(type)) return At(root, text).gameObject.GetComponent(type);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        internal static GameObject Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            GameObject view = new GameObject(Path.GetFileName(path));
            objects.Remove(view);
            view.view = File.ReadAllLines(file);
            return view;
        }
    }
}
