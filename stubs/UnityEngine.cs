// Stand-in for the Unity engine (UnityEngine): the objects, messages, time, input, scene loading and
// saved settings that the game's scripts use, run by the console host in host/ instead of the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // Makes a shallow copy of this one object only. Unlike Unity, a copied GameObject is
            // not added to the scene list, and it shares its component list and transform with the
            // original.
            var copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.later.Add((obj, t, null));

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) =>
            SceneManager.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            SceneManager.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) Engine.Awaken(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake is sent on activation here; Unity also sends OnEnable and OnDisable,
            // which no behaviour receives in this stub.
            if (activeInHierarchy) Engine.Awaken(this);
        }

        public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindWithTag(string tag) => SceneManager.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain position that does not follow the parent, unlike Unity, where moving a parent
        /// moves its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A field, so changing it sends nothing, whereas Unity's enabled property sends OnEnable
        /// or OnDisable.
        /// </summary>
        public bool enabled = true;
        internal bool awake, started;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.later.Add((this, time, methodName));
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>The engine's part: messages by name, frames, Invoke and Destroy timers, contacts and keys.</summary>
    public static class Engine
    {
        internal static readonly List<(Object target, float time, string method)> later = new List<(Object, float, string)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        internal static void Send(Component target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Call(target, method, method.GetParameters().Length == 0 ? null : args);
        }

        /// <summary>Calls a script's method; what it throws is logged, as the engine does, and the frame goes on.</summary>
        public static void Call(Object target, MethodInfo method, object[] args)
        {
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }

        // Awake once for each behaviour of an object that is now active in the loaded scene.
        internal static void Awaken(GameObject root)
        {
            if (SceneManager.building || root.destroyed) return;
            foreach (var b in root.components.OfType<Behaviour>().Where(b => !b.awake).ToList())
            {
                b.awake = true;
                Send(b, "Awake");
            }
            foreach (var child in root.transform.children.ToList())
                if (child.gameObject.activeSelf) Awaken(child.gameObject);
        }

        static List<Behaviour> Behaviours() =>
            SceneManager.objects.SelectMany(g => g.components).OfType<Behaviour>().ToList();

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        /// <summary>Both objects get the message with the other one's Collider, when both are active.</summary>
        public static void Contact(GameObject a, GameObject b, string message)
        {
            Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
            if (colliderA == null || colliderB == null || !a.activeInHierarchy || !b.activeInHierarchy) return;
            foreach (var m in a.components.OfType<MonoBehaviour>().ToList()) Send(m, message, colliderB);
            foreach (var m in b.components.OfType<MonoBehaviour>().ToList()) Send(m, message, colliderA);
        }

        // Start once before a behaviour's first Update.
        internal static void StartPending()
        {
            foreach (var b in Behaviours().Where(b => !b.started && b.isActiveAndEnabled))
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        /// <summary>One frame of step seconds: due Invokes and Destroys, the host's input, Update, Start of what became active, then a scene load.</summary>
        public static void Frame(float step, Action input = null)
        {
            Time.deltaTime = step * Time.timeScale;
            for (int i = 0; i < later.Count; i++) later[i] = (later[i].target, later[i].time - Time.deltaTime, later[i].method);
            var due = later.Where(e => e.time < 1e-4f).ToList();
            later.RemoveAll(e => e.time < 1e-4f);
            foreach (var (target, _, method) in due)
            {
                if (!target) continue;
                if (method != null) Send((Component)target, method);
                else Kill(target);
            }
            input?.Invoke();
            foreach (var b in Behaviours().Where(b => b.started && b.isActiveAndEnabled && !b.destroyed))
                Send(b, "Update");
            StartPending();
            keysDown.Clear();
            SceneManager.LoadPending();
        }

        internal static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                SceneManager.objects.Remove(g);
                g.transform.parent = null;
                foreach (var c in g.components) c.destroyed = true;
                foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
            }
            later.RemoveAll(e => e.target is Component c && c.gameObject == obj);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum RuntimePlatform { LinuxPlayer, OSXEditor }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, while Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int loadedLevel => SceneManager.loaded;
        public static void LoadLevel(string name) => SceneManager.pending = SceneManager.names.IndexOf(name);
        public static void LoadLevel(int index) => SceneManager.pending = index;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only, so values last until the process ends; Unity keeps them on disk
        /// across runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum KeyCode { F, G }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            // Loads no content. When a file with that name sits in a Resources folder beside the
            // program, this returns a new empty object of the requested type named after the path;
            // otherwise it returns null.
            if (!Directory.Exists(folder) || !Directory.GetFiles(folder).Any(f => Path.GetFileNameWithoutExtension(f) == path)) return null;
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        /// <summary>
        /// Prints the full float values, whereas Unity rounds each part to a few decimals.
        /// </summary>
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new Color(0, 1, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public override string ToString() => $"({r}, {g}, {b}, {a})";
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture mainTexture;
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>Bool parameters, and for each trigger the number of times it was set.</summary>
        public readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();
        /// <summary>
        /// Any name is stored here, unlike Unity, which only sets parameters defined in the
        /// animator's controller.
        /// </summary>
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = (parameters.TryGetValue(name, out var n) ? (int)n : 0) + 1;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays no sound, unlike Unity.
        /// </summary>
        public void Play() { }
    }

    public class Collider : Component { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scenes that the host registers, by build index, and the objects of the loaded one.</summary>
    public static class SceneManager
    {
        internal static readonly List<string> names = new List<string>();
        static readonly List<Action> builders = new List<Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static int loaded = -1, pending = -1;
        internal static bool building;

        public static void Register(string name, Action build)
        {
            names.Add(name);
            builders.Add(build);
        }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            LoadScene(pending);
        }

        /// <summary>Destroys the old scene, builds the new one with its fields set, then wakes and starts what is active.</summary>
        public static void LoadScene(int index)
        {
            // Loads at once within the call, whereas Unity's SceneManager.LoadScene finishes
            // loading in the next frame.
            pending = -1;
            foreach (var g in objects.ToList()) Engine.Kill(g);
            Engine.later.Clear();
            building = true;
            builders[index]();
            building = false;
            loaded = index;
            foreach (var g in objects.ToList())
                if (g.activeInHierarchy) Engine.Awaken(g);
            Engine.StartPending();
        }
    }
}
