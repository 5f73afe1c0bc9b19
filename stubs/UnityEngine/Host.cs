// Stands in for the Unity engine, which is the host and isn't rebuilt here: the frame loop, Invoke
// by name, scene loading, time, input, prefs and the other engine services that the scripts call.
// Host is the small host-facing part: the example and the tests register the scene builders, load
// the first scene, set the input and step the frames through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Host
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
        }

        /// <summary>
        /// A frame is this long unless Step is given another length, and so is each physics step:
        /// a frame runs as many FixedUpdates as the steps that fall due in it, perhaps none.
        /// </summary>
        public const float frame = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static int? sceneToLoad;
        internal static int sceneIndex;
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;

        /// <summary>
        /// Seconds since the first scene was loaded.
        /// </summary>
        public static double now { get; private set; }

        static double physicsTime;

        /// <summary>
        /// Set by Application.Quit; the host's loop ends on it.
        /// </summary>
        public static bool quit { get; internal set; }

        /// <summary>
        /// The live objects of the scene and those kept through loads, in creation order.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        public static void RegisterScene(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        /// <summary>
        /// Takes the object and its children out of the scene: a prefab, which gets no messages.
        /// </summary>
        public static void MakePrefab(GameObject root)
        {
            root.Tree().ForEach(part => objects.Remove(part));
        }

        /// <summary>
        /// Starts afresh: every object, kept ones too, is destroyed, the clock and input are reset,
        /// and the scene is loaded.
        /// </summary>
        public static void Start(int buildIndex)
        {
            objects.ToList().ForEach(Object.Destroy);
            invokes.Clear();
            Input.held.Clear();
            Input.before.Clear();
            now = 0;
            physicsTime = 0;
            quit = false;
            sceneToLoad = null;
            Load(buildIndex);
        }

        /// <summary>
        /// Presses or releases a button ("Fire1", "Fire2") or a key ("Return") until it is set again.
        /// </summary>
        public static void SetInput(string name, bool down)
        {
            if (down)
            {
                Input.held.Add(name);
            }
            else
            {
                Input.held.Remove(name);
            }
        }

        /// <summary>
        /// One frame of that many seconds: the physics steps that are due, each a FixedUpdate, then
        /// Update, for every active, enabled behaviour, then the Invokes that are due, then a scene
        /// load that was asked for.
        /// </summary>
        public static void Step(float seconds = frame)
        {
            now += seconds;
            List<MonoBehaviour> behaviours = objects.Where(gameObject => gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().ToList();
            void SendAll(string message)
            {
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    {
                        Send(behaviour, message);
                    }
                }
            }
            Time.deltaTime = frame;
            for (; physicsTime + frame <= now + 1e-6; physicsTime += frame)
            {
                SendAll("FixedUpdate");
            }
            Time.deltaTime = seconds;
            SendAll("Update");
            for (Call call; (call = invokes.Where(due => due.due <= now + 1e-6).OrderBy(due => due.due).FirstOrDefault()) != null;)
            {
                bool live = call.target && call.target.gameObject.activeInHierarchy;
                if (live && call.repeat > 0)
                {
                    call.due += call.repeat;
                }
                else
                {
                    invokes.Remove(call);
                }
                if (live)
                {
                    Send(call.target, call.method);
                }
            }
            Input.before = new HashSet<string>(Input.held);
            if (sceneToLoad is int next)
            {
                sceneToLoad = null;
                Load(next);
            }
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new Call { target = target, method = method, due = now + delay, repeat = repeat });
        }

        /// <summary>
        /// Awake, once, for each behaviour of these objects that is active in the hierarchy; while
        /// a scene is built it waits until the builder has set the scene's fields.
        /// </summary>
        internal static void Awake(List<GameObject> gameObjects)
        {
            if (building)
            {
                return;
            }
            foreach (GameObject gameObject in gameObjects)
            {
                foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>().ToList())
                {
                    if (!behaviour.awoken && !behaviour.destroyed && gameObject.activeInHierarchy)
                    {
                        behaviour.awoken = true;
                        Send(behaviour, "Awake");
                    }
                }
            }
        }

        static void Load(int buildIndex)
        {
            objects.Where(gameObject => gameObject.transform.parent == null && !gameObject.keep).ToList().ForEach(Object.Destroy);
            invokes.RemoveAll(call => !call.target);
            sceneIndex = buildIndex;
            building = true;
            builders[buildIndex]();
            building = false;
            Awake(objects.ToList());
        }

        static void Send(Behaviour behaviour, string name)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Return = 13
    }

    /// <summary>
    /// As the host sets it; a Down or Up is true only in the frame of the change.
    /// </summary>
    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> before = new HashSet<string>();

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return held.Contains(buttonName) && !before.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return !held.Contains(buttonName) && before.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetButtonDown(key.ToString());
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int width { get; } = 1920;
        public static int height { get; } = 1080;
    }

    public static class Application
    {
        /// <summary>
        /// A folder that the host sets.
        /// </summary>
        public static string persistentDataPath { get; set; }

        public static void Quit()
        {
            Host.quit = true;
        }
    }

    /// <summary>
    /// Kept in a file under persistentDataPath, so the values survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, int> ReadAll()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ReadAll().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> all = ReadAll();
            all[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// LoadScene takes effect at the end of the frame: the scene's objects are destroyed but the
    /// kept ones, and the host's builder makes the new scene.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.sceneToLoad = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Host.sceneIndex };
        }
    }
}
