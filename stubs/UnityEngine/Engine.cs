// Stand-in for the Unity engine's host side: the frame loop (Awake, Start, Update, Invoke, coroutines),
// scene loading, messages for contacts, and the static services the scripts call (Time, Input,
// Application, SceneManager, PlayerPrefs, Debug, Screen, QualitySettings, Physics, Resources).
// Engine is what the host (example/) calls to build scenes, run frames, tap and declare contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(int frame, Action action)> scheduled = new List<(int, Action)>();
        static bool loading, tapPending;
        static GameObject tapTarget;
        internal static string pendingScene;
        internal static double clock;
        internal static int frame;

        /// <summary>How many scenes have been loaded.</summary>
        public static int Loads { get; private set; }

        /// <summary>The active objects of the loaded scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => scene.Where(go => !go.destroyed && go.activeInHierarchy).ToList();

        internal static List<T> SceneComponents<T>() => Objects.SelectMany(go => go.components.OfType<T>()).ToList();

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Takes an object and its children out of the scene, as a prefab: not updated, not found.</summary>
        public static T Prefab<T>(T go) where T : GameObject
        {
            foreach (GameObject o in go.Tree()) { o.inScene = false; scene.Remove(o); }
            return go;
        }

        internal static void Created(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        /// <summary>Awakes the scripts of an object that came into the scene, or became active there.</summary>
        internal static void Arrive(GameObject go)
        {
            if (loading || !go.inScene) return;
            foreach (GameObject o in go.Tree().Where(o => o.activeInHierarchy).ToList())
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
        }

        /// <summary>Destroys every scene object and builds the named scene; static fields stay.</summary>
        public static void Load(string sceneName)
        {
            pendingScene = null;
            foreach (GameObject go in scene.ToList()) go.DestroyTree();
            scene.Clear();
            invokes.Clear();
            coroutines.Clear();
            loading = true;
            try { builders[sceneName](); }
            finally { loading = false; }
            Loads++;
            foreach (GameObject go in scene.ToList()) Arrive(go);
        }

        /// <summary>A tap on the screen; on a UI object, that object becomes the selected one.</summary>
        public static void Tap(GameObject uiObject)
        {
            tapPending = true;
            tapTarget = uiObject;
        }

        /// <summary>
        /// Two objects touch: where either collider is a trigger both get OnTriggerEnter with the
        /// other's collider, else both get OnCollisionEnter, as Unity sends them.
        /// </summary>
        public static void Touch(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (!ca || !cb) throw new InvalidOperationException("no collider on " + (ca ? b.name : a.name));
            bool trigger = ca.isTrigger || cb.isTrigger;
            Send(a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)cb : new Collision { collider = cb });
            Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)ca : new Collision { collider = ca });
        }

        static void Send(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                Call(mb, message, arg);
        }

        /// <summary>Runs one frame: Start for new scripts, Update, then due Invokes and coroutines.</summary>
        public static void Frame()
        {
            frame++;
            clock += Time.deltaTime;
            scene.RemoveAll(go => go.destroyed);
            Input.mouseDown = tapPending;
            if (tapPending) UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject = tapTarget;
            tapPending = false;
            foreach (MonoBehaviour mb in SceneComponents<MonoBehaviour>().Where(m => m.awoken && !m.started))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in SceneComponents<MonoBehaviour>().Where(m => m.started))
                if (mb && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (var s in scheduled.Where(s => s.frame <= frame).ToList())
            {
                scheduled.Remove(s);
                Guard(s.action);
            }
            Input.mouseDown = false;
            if (pendingScene != null) Load(pendingScene);
        }

        internal static void Schedule(int frames, Action action) => scheduled.Add((frame + frames, action));

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, clock + delay));

        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && i.method == method);

        static void RunInvokes()
        {
            while (invokes.Any(i => i.due <= clock + 1e-6))
            {
                var next = invokes.Where(i => i.due <= clock + 1e-6).OrderBy(i => i.due).First();
                invokes.Remove(next);
                if (next.owner) Call(next.owner, next.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name) =>
            coroutines.RemoveAll(c => c.owner == owner && (name == null || c.methodName == name));

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.startFrame < frame && co.resumeAt <= clock + 1e-6 && !Step(co)) coroutines.Remove(co);
            }
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        static bool Step(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            co.startFrame = frame;
            co.resumeAt = co.routine.Current is WaitForSeconds w ? clock + w.seconds : 0;
            return more;
        }

        static MethodInfo Find(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        /// <summary>Calls a script's method by name, public or private, as Unity's messages do.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = Find(target, method);
            object result = null;
            if (m != null) Guard(() => result = m.Invoke(target, m.GetParameters().Length == 0 ? null : args));
            return result;
        }

        /// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                Console.Error.WriteLine(inner);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60f;
        public static float time => (float)Engine.clock;
    }

    public static class Input
    {
        internal static bool mouseDown;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        public static Object GetBuiltinResource(Type type, string path)
        {
            var o = (Object)Activator.CreateInstance(type);
            o.name = path;
            return o;
        }
    }

    /// <summary>Kept in a file: the setting PLAYERPREFS names it, else playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string file;

        /// <summary>Reads the saved values of the given file, which Save then writes.</summary>
        public static void Open(string path)
        {
            file = path;
            values = File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null) Open(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save()
        {
            Dictionary<string, int> saved = Values;
            File.WriteAllLines(file, saved.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built again at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
