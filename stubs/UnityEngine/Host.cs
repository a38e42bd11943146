// Stand-in for the Unity player that runs a game: the scenes it loads and its player loop. Host is
// the one name here that Unity does not have; the example, which builds the scenes in code and
// hands the player's keys, touches and tilt on, drives the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject obj, double due)> dueDestroys = new List<(GameObject, double)>();
        static string prefs;
        static bool loadedBefore, levelWasLoaded;
        static float fixedTime;
        static double clock;
        static int frameCount;
        internal static int loads;

        internal static string sceneName, pendingScene;

        public static bool quit { get; internal set; }
        public static bool handheld;

        // Once set, PlayerPrefs are read from this file, and Save and Quit write them to it.
        public static string prefsFile
        {
            get => prefs;
            set { prefs = value; PlayerPrefs.Load(); }
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static bool HasScene(string name) => scenes.ContainsKey(name);

        public static void Key(KeyCode key, bool down) => Input.Key(key, down);
        public static void Click(float x, float y) => Input.Click(x, y);
        public static void Tilt(float x, float y) => Input.acceleration = new Vector3(x, y, 0);

        public static void Run(float seconds)
        {
            // wait 1 runs Math.Round(1 / 0.02) = 50 frames whatever timeScale is, whereas in Unity
            // the number of frames in a second depends on the device.
            for (int i = (int)Math.Round(seconds / 0.02f); i > 0 && !quit; i--)
                Frame();
        }

        // One frame of the player loop, 0.02 s of real time.
        public static void Frame()
        {
            frameCount++;
            Input.NextFrame();
            Time.deltaTime = 0.02f * Time.timeScale;
            // Awake, like Start below, runs only at the start of a frame for components added
            // since the last one, including those from AddComponent or Instantiate; Unity calls
            // Awake at once when an active object gets the component.
            foreach (Component component in Components<Component>())
                if (!component.awoken && component.gameObject.activeInHierarchy)
                {
                    component.awoken = true;
                    Send(component, "Awake");
                }
            if (levelWasLoaded)
            {
                levelWasLoaded = false;
                // OnLevelWasLoaded is sent a null argument here, so an int parameter receives 0,
                // where Unity passes the loaded scene's build index.
                foreach (MonoBehaviour script in Components<MonoBehaviour>())
                    Send(script, "OnLevelWasLoaded");
            }
            foreach (MonoBehaviour script in Components<MonoBehaviour>())
                if (script.enabled && !script.started && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Send(script, "Start");
                }

            clock += 0.02 * Time.timeScale;
            fixedTime += 0.02f * Time.timeScale;
            while (fixedTime >= 0.0199f)
            {
                fixedTime -= 0.02f;
                Time.deltaTime = 0.02f;
                Call("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            Call("Update");

            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (routine.body.Current is WaitForSeconds ? clock >= routine.resumeAt - 1e-6 : frameCount > routine.frame)
                    Advance(routine);
            }

            foreach (var destroy in dueDestroys.ToArray())
                if (clock >= destroy.due - 1e-6)
                {
                    Kill(destroy.obj);
                    dueDestroys.Remove(destroy);
                }
            RemoveDestroyed();
            if (pendingScene != null)
                Load();
        }

        // An empty world for the next test.
        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            routines.Clear();
            dueDestroys.Clear();
            sceneName = pendingScene = null;
            prefs = null;
            loadedBefore = levelWasLoaded = quit = handheld = false;
            fixedTime = 0;
            clock = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Physics.Reset();
        }

        static void Load()
        {
            foreach (GameObject obj in objects)
                if (obj.transform.parent == null && !obj.kept)
                    Kill(obj);
            RemoveDestroyed();
            sceneName = pendingScene;
            pendingScene = null;
            scenes[sceneName]();
            loads++;
            levelWasLoaded = loadedBefore;
            loadedBefore = true;
        }

        static void RemoveDestroyed()
        {
            foreach (GameObject obj in objects)
                if (obj.destroyed)
                    obj.transform.parent?.children.Remove(obj.transform);
            objects.RemoveAll(o => o.destroyed);
        }

        internal static void Kill(GameObject obj)
        {
            obj.destroyed = true;
            foreach (Transform child in obj.transform.children)
                Kill(child.gameObject);
        }

        internal static void DestroyLater(GameObject obj, float seconds)
        {
            dueDestroys.Add((obj, clock + seconds));
        }

        // The components of the active objects, in the order the objects were made.
        internal static List<T> Components<T>() where T : Component
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour script in Components<MonoBehaviour>())
                if (script.enabled && script.started)
                    Send(script, message);
        }

        // Calls a message by name, public or private, as Unity does; an error is logged, not thrown.
        internal static void Send(Component component, string message, object argument = null)
        {
            if (!component.gameObject.activeInHierarchy)
                return;
            var key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frameCount;
            if (routine.body.Current is WaitForSeconds wait)
                routine.resumeAt = clock + wait.seconds;
        }
    }
}
