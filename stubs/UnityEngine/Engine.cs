// Stand-in for the Unity engine: the player's frame loop, scenes, messages and coroutines, with
// Time, Application and Debug. The host (stubs/Player) and the tests drive it through Engine.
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
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static bool buildingTemplate;
        internal static int frameCount;
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static double fixedAccumulator;
        static string pendingScene;
        static string[] sceneNames;

        // where the engine's output goes: scene loads, Debug.Log and the exceptions scripts throw
        public static Action<string> Log = Console.WriteLine;
        public static bool QuitRequested { get; internal set; }
        public static string LoadedScene { get; private set; }

        public static string ResourcesFolder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static string[] SceneNames
        {
            get
            {
                if (sceneNames == null)
                {
                    sceneNames = File.ReadAllLines(Path.Combine(ResourcesFolder, "scenes.txt")).Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
                }
                return sceneNames;
            }
        }

        // Starts afresh, as the player does when launched: no objects, settings read from disk,
        // the given scene (else the first one) loaded.
        public static void Start(string scene = null)
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            started.Clear();
            pendingScene = null;
            QuitRequested = false;
            GUI.BeginFrame();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            fixedAccumulator = 0;
            frameCount = 0;
            LoadScene(scene ?? SceneNames[0]);
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            // Unity's deltaTime is the real time the frame took, but here it is always
            // fixedDeltaTime times timeScale. At timeScale 1 each frame adds 0.02 to Time.time and
            // runs exactly one FixedUpdate. At 2 it runs two, and at 0.5 it runs one every other
            // frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            GUI.BeginFrame();

            foreach (MonoBehaviour mb in Live())
            {
                if (mb.enabled && started.Add(mb)) Send(mb, "Start");
            }

            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator > Time.fixedDeltaTime * 0.999)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }

            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.startFrame < frameCount) Step(co);
            }
            Broadcast("LateUpdate");
            // OnGUI is sent once a frame here, whereas Unity calls it once per GUI event, with at
            // least a layout and a repaint pass each frame.
            Broadcast("OnGUI");

            DestroyPending();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            Input.EndFrame();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return behaviours.ToArray().Where(mb => !mb.destroyed);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.enabled && started.Contains(mb)) Send(mb, message);
            }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !c.gameObject.template) Send(mb, "Awake");
        }

        // Calls a message by name on a script, public or not, passing arg where the method takes
        // a parameter; an IEnumerator result runs as a coroutine.
        internal static void Send(Component target, string message, object arg = null)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == message && mi.GetParameters().Length <= 1);
                }
                messages[(type, message)] = m;
            }
            if (m == null || target.destroyed) return;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException.ToString());
            }
        }

        internal static void Step(Coroutine co)
        {
            if (co.owner.destroyed || co.owner.gameObject.destroyed)
            {
                co.done = true;
            }
            if (!co.done && (co.waitUntil == null || co.waitUntil()))
            {
                co.waitUntil = null;
                try
                {
                    if (co.routine.MoveNext())
                    {
                        object y = co.routine.Current;
                        // Only these three kinds of yield make the routine wait, and every other
                        // value resumes it on the next frame after Update. Unity gives its own
                        // timing to yields such as WaitForFixedUpdate and WaitForEndOfFrame.
                        if (y is WaitForSeconds w)
                        {
                            float until = Time.time + w.seconds;
                            int frame = frameCount;
                            co.waitUntil = () => frameCount > frame && Time.time >= until;
                        }
                        else if (y is Coroutine inner)
                        {
                            co.waitUntil = () => inner.done;
                        }
                        else if (y is WWW www)
                        {
                            co.waitUntil = () => www.isDone;
                        }
                    }
                    else
                    {
                        co.done = true;
                    }
                }
                catch (Exception e)
                {
                    Log(e.ToString());
                    co.done = true;
                }
            }
            if (co.done) coroutines.Remove(co);
        }

        static void DestroyPending()
        {
            foreach (Object o in pendingDestroy.ToArray())
            {
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
                else o.destroyed = true;
            }
            pendingDestroy.Clear();
            behaviours.RemoveAll(mb => mb.destroyed);
        }

        static void DestroyNow(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        // Destroys what is not kept, then builds the scene from its name: the main camera and
        // the scene's own script, whose null public component fields get child objects.
        static void LoadScene(string name)
        {
            Type script = FindScript(name);
            if (script == null)
            {
                Log("Scene '" + name + "' couldn't be loaded: it is not in scenes.txt");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            }
            pendingDestroy.Clear();
            behaviours.RemoveAll(mb => mb.destroyed);
            LoadedScene = name;
            Log("Loaded scene " + name);

            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 1, -10);
            cam.AddComponent<Camera>();

            GameObject root = new GameObject(name);
            Component main = root.AddComponentQuietly(script);
            foreach (FieldInfo f in script.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (typeof(Component).IsAssignableFrom(f.FieldType) && f.GetValue(main) == null)
                {
                    GameObject child = new GameObject(f.Name);
                    child.transform.parent = root.transform;
                    f.SetValue(main, child.AddComponent(f.FieldType));
                }
            }
            Awake(main);
        }

        static Type FindScript(string name)
        {
            if (!SceneNames.Contains(name)) return null;
            IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies();
            Type found = assemblies.Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
            return found ?? Assembly.Load("Game").GetType(name);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;

        internal static void Reset()
        {
            time = 0;
            deltaTime = 0;
            timeScale = 1;
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// These values are fixed: the stub always reports the Windows editor, where Unity reports
        /// the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
        public static bool isEditor { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }

        public static int loadedLevel { get { return Array.IndexOf(Engine.SceneNames, Engine.LoadedScene); } }

        public static void LoadLevel(string name)
        {
            Engine.RequestScene(name);
        }

        public static void LoadLevel(int index)
        {
            Engine.RequestScene(Engine.SceneNames[index]);
        }

        public static void Quit()
        {
            // Unity ignores Quit in the editor, but here it is honoured even though isEditor is
            // true: the flag stops RunFrames and Frames, and it ends the host's command loop.
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message == null ? "Null" : message.ToString());
        }
    }
}
