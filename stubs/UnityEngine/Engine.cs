// A plain stand-in for the game engine, so that the scripts in src/ run here: the frame loop, time, input,
// the log and scene loading. Engine is the host's side: it builds nothing by itself, a test or the example
// makes the objects and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frameCount;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wakeAt;
        }

        // One frame: Awake, Start, Update, coroutines, LateUpdate, then due Destroys and a pending scene load.
        public static void Frame(float deltaTime = 0.02f)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var script in Live().Where(m => !m.awoken))
            {
                script.awoken = true;
                script.Call("Awake");
            }
            foreach (var script in Live().Where(m => !m.started))
            {
                script.started = true;
                if (script.Call("Start") is IEnumerator routine)
                    script.StartCoroutine(routine);
            }
            foreach (var script in Live())
                script.Call("Update");
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeSelf)
                    routines.Remove(routine);
                else if (routine.frame < frameCount && Time.time >= routine.wakeAt)
                    Step(routine);
            }
            foreach (var script in Live())
                script.Call("LateUpdate");
            foreach (var entry in doomed.Where(d => Time.time >= d.due).ToList())
            {
                doomed.Remove(entry);
                Kill(entry.obj);
            }
            SceneManagement.SceneManager.LoadPending();
        }

        // Frames of deltaTime until that much game time has passed.
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - 0.0001f; t += deltaTime)
                Frame(deltaTime);
        }

        // An empty world at time zero, with no scenes registered and no input.
        public static void Reset()
        {
            DestroyAll();
            doomed.Clear();
            Time.time = 0;
            SceneManagement.SceneManager.scenes.Clear();
            SceneManagement.SceneManager.pending = null;
            Input.mousePosition = default;
            Array.Clear(Input.mouseButtons);
        }

        internal static void DestroyAll()
        {
            foreach (var o in objects.ToList())
                Kill(o);
            routines.Clear();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frameCount;
            routine.wakeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(m => m.enabled).ToList();

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        // Set by the host.
        public static Vector3 mousePosition;
        public static readonly bool[] mouseButtons = new bool[3];

        public static bool GetMouseButton(int button) => mouseButtons[button];
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;

        // The host registers how a scene is built, as the engine reads it from the scene file.
        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName))
                pending = sceneName;
            else
                Debug.Log($"Scene '{sceneName}' couldn't be loaded: it is not registered");
        }

        // At the end of a frame every object is destroyed and the scene is built again.
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            var build = scenes[pending];
            pending = null;
            Engine.DestroyAll();
            build();
        }
    }
}
