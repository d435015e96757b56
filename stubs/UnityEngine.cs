// Stand-in for the Unity engine, which is not rebuilt here: only the members of UnityEngine,
// UnityEngine.UI and UnityEngine.SceneManagement that src/ calls, plus Engine, a scene of objects and
// a frame loop for the example and the tests. Scene loads, gizmos and animations print what they do.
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
        public static void Destroy(Object obj)
        {
            // Removes a GameObject from the scene at once and ignores any other object, unlike
            // Unity, which destroys after the current frame's updates and can also remove single
            // components.
            if (obj is GameObject go) Engine.objects.Remove(go);
        }
        /// <summary>
        /// Only prints, while Unity marks the object to survive scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => Debug.Log("DontDestroyOnLoad(" + target.name + ")");
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }
        /// <summary>
        /// Only sets the flag: unlike Unity, activating calls no OnEnable, and a component added
        /// while inactive never gets its Awake.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) Engine.Call(component, "Awake");
            return component;
        }
        // Only active objects are found; "Parent/Child" names the object by its path.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && ("/" + o.path).EndsWith("/" + name));
        string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) received |= Engine.Call(behaviour, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Vector3 eulerAngles;
        /// <summary>
        /// Adds to the Euler angles with % 360, so negative turns stay negative, unlike Unity,
        /// which rotates through a quaternion and reads eulerAngles back between 0 and 360.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public static void print(object message) => Debug.Log(message);
        public void Invoke(string methodName, float time)
        {
            if (GetType().GetMethod(methodName, Engine.Any) == null) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else Engine.invokes.Add((this, methodName, Engine.time + time));
        }
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        public void StartCoroutine(string methodName) => Engine.Step((IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, null));
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Not a Unity type: the engine's part, a scene of objects and its frame loop.
    /// </summary>
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(IEnumerator routine, double due)> coroutines = new List<(IEnumerator, double)>();
        public static double time { get; private set; }

        // One frame of that many seconds: pending Start, Update, then due Invoke calls and coroutine steps.
        public static void Frame(float deltaTime)
        {
            time += deltaTime;
            foreach (MonoBehaviour b in Behaviours(objects).Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours(objects)) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= time + 1e-4).ToList())
            {
                invokes.Remove(i);
                Call(i.target, i.method);
            }
            foreach (var c in coroutines.Where(c => c.due <= time + 1e-4).ToList())
            {
                coroutines.Remove(c);
                Step(c.routine);
            }
        }
        // The editor's selection of an object.
        public static void Select(GameObject go)
        {
            foreach (MonoBehaviour b in Behaviours(new[] { go })) Call(b, "OnDrawGizmosSelected");
        }
        public static void Clear()
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            time = 0;
        }
        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> of) =>
            of.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
        // Calls a method by name, private too, as the engine does; false where the class has none.
        internal static bool Call(object target, string method, object value = null)
        {
            MethodInfo m = target.GetType().GetMethod(method, Any);
            if (m == null) return false;
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            return true;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
        public override string ToString() => "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Prints instead of drawing in the Scene view as Unity does.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) => Debug.Log("Gizmos.DrawSphere(" + center + ", " + radius + ") in " + color);
    }

    public class Animation : Component
    {
        public void Play(string animation) => Debug.Log(gameObject.name + ": Animation.Play(" + animation + ")");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    // Kept in memory; KeepIn (not Unity's) also keeps them in a file, as a device does between starts.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll()
        {
            values.Clear();
            // Unlike Unity, which erases the stored keys, the file is left as it is and stops
            // being written.
            file = null;
        }
        public static void KeepIn(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')))
                values[p[0]] = p[1] == "int" ? int.Parse(p[2]) : p[2];
        }
        static void Set(string key, object value)
        {
            values[key] = value;
            // Rewrites the whole file on every set, where Unity may hold changes until Save or
            // quit.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        /// <summary>
        /// A plain field, while Unity's Slider clamps value to its min and max and raises
        /// onValueChanged.
        /// </summary>
        public float value;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    // No scene files exist: a load prints the scene asked for.
    public static class SceneManager
    {
        /// <summary>
        /// Only prints, while Unity starts loading and returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => Debug.Log("SceneManager.LoadSceneAsync(" + sceneBuildIndex + ")");
        public static void LoadSceneAsync(string sceneName) => Debug.Log("SceneManager.LoadSceneAsync(" + sceneName + ")");
    }
}
