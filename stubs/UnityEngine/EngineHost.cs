// Stand-in for the Unity engine (not the real engine): the host's control (scenes, frame loop, prefabs), Time and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// What a host calls to run the stand-in engine: register scenes, load the first, run frames.
    /// </summary>
    public static class EngineHost
    {
        public static float FrameTime = 1f / 60f;
        public static string PrefsFile = "playerprefs.txt";
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static bool building;
        internal static int sceneIndex = -1, pendingScene = -1;

        /// <summary>
        /// The build index is the registration order.
        /// </summary>
        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>
        /// Loads right now; SceneManager.LoadScene waits for the end of the frame.
        /// </summary>
        public static void LoadScene(string name) => Load(SceneIndex(name));

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static string SceneName(int index) => index < 0 ? null : scenes[index].name;

        /// <summary>
        /// An asset object outside the scene; with a parent, a child of that asset.
        /// </summary>
        public static GameObject CreatePrefab(string name, Transform parent = null)
        {
            var go = new GameObject(name) { asset = parent == null };
            go.transform.SetParent(parent, false);
            return go;
        }

        public static void SendApplicationPause(bool paused) => Send("OnApplicationPause", paused);
        public static void SendApplicationFocus(bool focus) => Send("OnApplicationFocus", focus);

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame of FrameTime: Start for new behaviours, Update, coroutines, due Invokes,
        /// LateUpdate, the engine components' own work, end-of-frame coroutines, 2D physics, then
        /// the deferred destroys and scene load.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += FrameTime;
            Input.NextFrame();

            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.running && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            Send("Update", b => b.started);
            RunRoutines(false);
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(invoke);
                if (invoke.owner && invoke.owner.Send(invoke.method) is System.Collections.IEnumerator routine)
                {
                    invoke.owner.StartCoroutine(routine);
                }
            }
            Send("LateUpdate", b => b.started);
            foreach (Component c in Live<Component>())
            {
                if (!(c is Behaviour b) || b.enabled)
                {
                    c.EngineFrame(Time.deltaTime);
                }
            }
            RunRoutines(true);
            Physics2D.Step(Time.deltaTime);

            Object[] doomed = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in doomed)
            {
                DestroyNow(o);
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        private static void RunRoutines(bool atEndOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (routines.Contains(c) && c.Ready(atEndOfFrame))
                {
                    c.Step();
                }
            }
        }

        /// <summary>
        /// The message to the running behaviours of active scene objects that pass the filter.
        /// </summary>
        private static void Send(string message, Func<MonoBehaviour, bool> filter, params object[] args)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.running && filter(b))
                {
                    b.Send(message, args);
                }
            }
        }

        private static void Send(string message, bool value) => Send(message, b => true, value);

        /// <summary>
        /// Components of the active scene objects, as a snapshot.
        /// </summary>
        internal static T[] Live<T>() => objects.Where(g => !g.destroyed && g.activeInHierarchy && !g.IsAsset).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// Destroys all but the kept objects, builds the scene whole, wakes it, then sends the
        /// scene-loaded message to every behaviour.
        /// </summary>
        private static void Load(int index)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept && !g.asset).ToArray())
            {
                DestroyNow(go);
            }
            sceneIndex = index;
            building = true;
            scenes[index].build();
            building = false;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToArray())
            {
                go.Refresh();
            }
            Send("OnLevelWasLoaded", b => true, index);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o)
            {
                return;
            }
            if (o is GameObject go)
            {
                go.transform.parentT?.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (o is Component c)
            {
                c.Shutdown();
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                c.Shutdown();
            }
            foreach (Transform child in go.transform)
            {
                DestroyTree(child.gameObject);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>
        /// Destroys all objects, as the engine does when play stops (OnDisable and OnDestroy are
        /// sent), and forgets scenes, input, time and the preferences held in memory.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.components.ToList().ForEach(c => c.Shutdown());
                go.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            building = false;
            sceneIndex = pendingScene = -1;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Physics2D.Reset();
            Random.Reset();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        internal static int frameCount { get; set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int index;

        public string name => EngineHost.SceneName(this.index);
        public int buildIndex => this.index;

        /// <summary>
        /// Root objects of the loaded scene, active or not; kept objects and assets are not in it.
        /// </summary>
        public GameObject[] GetRootGameObjects() => EngineHost.objects.Where(g => g.transform.parent == null && !g.kept && !g.asset).ToArray();
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.pendingScene = EngineHost.SceneIndex(sceneName);
        public static Scene GetActiveScene() => new Scene { index = EngineHost.sceneIndex };
    }
}
