// Stands in for Unity's player loop, time, input, PlayerPrefs and scenes. The class Host is not
// Unity's: it is the host side that the example and the tests use to run frames, give touches and
// reset the stand-in. Written for this project.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] pending = new Touch[0];
        internal static Touch[] current = new Touch[0];
        static readonly HashSet<string> keys = new HashSet<string>();

        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        public static Vector3 acceleration { get; set; }
        public static bool GetKey(string name) => keys.Contains(name);

        /// <summary>Host side: the touches of the next frame only.</summary>
        public static void SetTouches(params Touch[] touches) => pending = touches;

        /// <summary>Host side: holds a key down or lets it go.</summary>
        public static void SetKey(string name, bool down)
        {
            if (down) keys.Add(name); else keys.Remove(name);
        }

        internal static void NextFrame()
        {
            current = pending;
            pending = new Touch[0];
        }

        internal static void Reset()
        {
            pending = current = new Touch[0];
            keys.Clear();
            acceleration = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float deltaTime => Host.Step;
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void Save() { }
    }

    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static double time;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The length of a frame in seconds, which Time.deltaTime gives.</summary>
        public static float Step { get; set; } = 0.02f;

        /// <summary>The scene names by build index, for SceneManager.LoadScene(int).</summary>
        public static string[] BuildScenes { get; set; } = new string[0];

        /// <summary>Runs that many frames: Start, FixedUpdate, Update, then the coroutines, then the due destroys.</summary>
        public static void Frame(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                Input.NextFrame();
                time += Step;
                foreach (Behaviour b in Live())
                    if (b.Live && !b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                foreach (string callback in new[] { "FixedUpdate", "Update" })
                    foreach (Behaviour b in Live())
                        if (b.Live && b.started)
                            Call(b, callback);
                foreach (Coroutine c in coroutines.ToArray())
                    if (coroutines.Contains(c) && c.Ready)
                        c.Step();
                foreach (var d in destroyQueue.ToArray())
                    if (time >= d.at - 1e-6)
                    {
                        destroyQueue.Remove(d);
                        d.obj.DestroyNow();
                    }
                Input.current = new Touch[0];
            }
        }

        /// <summary>Runs frames until that much game time has passed.</summary>
        public static void Run(float seconds) => Frame((int)Math.Ceiling(seconds / Step - 1e-4));

        /// <summary>Drops every object, coroutine, PlayerPrefs value and input, and sets scene, time, screen and volume back.</summary>
        public static void Reset()
        {
            DropAll();
            PlayerPrefs.values.Clear();
            Input.Reset();
            SceneManager.active = new Scene("Level", 0);
            BuildScenes = new string[0];
            time = 0;
            Step = 0.02f;
            Screen.width = 1280;
            Screen.height = 720;
            AudioListener.volume = 1;
        }

        internal static void DropAll()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
        }

        static Behaviour[] Live() => objects.ToArray().SelectMany(go => go.components.OfType<Behaviour>()).Where(b => b.Live).ToArray();

        internal static Bounds BoundsOf(Transform t, Vector3 size)
        {
            Vector3 s = Vector3.Scale(t.lossyScale, size);
            return new Bounds(t.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>An instance method of that name and parameter count, public or private, on the type or a base.</summary>
        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                methods[(type, name, parameters)] = found;
            }
            return found;
        }

        internal static void Call(Behaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name, 0);
            if (m != null && b is MonoBehaviour)
                Invoke(b, m, new object[0]);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene("Level", 0);

        public static Scene GetActiveScene() => active;

        /// <summary>Drops the current objects and makes the named scene the active one; the host builds what it holds.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.DropAll();
            active = new Scene(sceneName, Array.IndexOf(Host.BuildScenes, sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.DropAll();
            active = new Scene(Host.BuildScenes[sceneBuildIndex], sceneBuildIndex);
        }
    }
}
