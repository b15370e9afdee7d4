// Stand-in for the Unity engine, not the engine itself: GameObjects with their components in one
// scene, frames that the host runs, Input that the host sets, PlayerPrefs in memory. Nothing is
// rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// At once: a component leaves its GameObject, a GameObject leaves its parent and the
        /// scene; each component gone gets OnDestroy.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Component c = obj as Component;
            if (c != null)
            {
                c.gameObject.components.Remove(c);
                c.Call("OnDestroy", null);
                return;
            }
            GameObject g = (GameObject)obj;
            g.transform.parent = null;
            GameObject.scene.Remove(g);
            g.Tree().SelectMany(o => o.components).ToList().ForEach(each => each.Call("OnDestroy", null));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string method, object arg)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// The routines that have yielded; each frame goes on with them.
        /// </summary>
        internal static readonly List<IEnumerator> routines = new List<IEnumerator>();

        /// <summary>
        /// Runs the routine to its first yield.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add(routine);
            }
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The scene's root objects.
        /// </summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Add(c);
            return c;
        }

        /// <summary>
        /// Adds the component and sends it Awake.
        /// </summary>
        internal void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            c.Call("Awake", null);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => Tree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Calls the method, public or not, on each component that has it.
        /// </summary>
        public void SendMessage(string method, object arg = null) => components.ToList().ForEach(c => c.Call(method, arg));

        public static GameObject Find(string name) => All().FirstOrDefault(g => g.name == name);

        internal static IEnumerable<GameObject> All() => scene.ToList().SelectMany(g => g.Tree());

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            for (int i = 0; i < transform.childCount; i++)
            {
                foreach (GameObject g in transform.GetChild(i).gameObject.Tree())
                {
                    yield return g;
                }
            }
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        /// <summary>
        /// Setting it moves the object under another, or to the scene's root when null.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this); else GameObject.scene.Remove(gameObject);
                _parent = value;
                if (value != null) value.children.Add(this); else GameObject.scene.Add(gameObject);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { A, B, C, D, M, N, S, X, Y, Escape, Home, F1, F2, F6 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// The host sets the keys and touches of the coming frame; the frame clears them.
    /// </summary>
    public static class Input
    {
        public static readonly List<KeyCode> keys = new List<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static bool isQuitting;

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void Quit() => isQuitting = true;

        /// <summary>
        /// One frame: Start once on each component of an active object that has not started, then
        /// Update on each component of an object still active, then each yielded routine goes on.
        /// </summary>
        public static void RunFrame()
        {
            List<Component> live = GameObject.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            foreach (Component c in live.Where(c => !c.started))
            {
                c.started = true;
                c.Call("Start", null);
            }
            live.Where(c => c.gameObject.activeInHierarchy).ToList().ForEach(c => c.Call("Update", null));
            MonoBehaviour.routines.ToList().Where(r => !r.MoveNext()).ToList().ForEach(r => MonoBehaviour.routines.Remove(r));
            Input.keys.Clear();
            Input.touches.Clear();
        }
    }

    /// <summary>
    /// Reads a local file, given as a path or a file:// URL.
    /// </summary>
    public class WWW : IDisposable
    {
        public readonly string text;

        public WWW(string url)
        {
            text = File.ReadAllText(url.StartsWith("file://") ? url.Substring(7) : url);
        }

        /// <summary>
        /// Holds nothing to release: the file is read whole.
        /// </summary>
        public void Dispose() { }
    }
}
