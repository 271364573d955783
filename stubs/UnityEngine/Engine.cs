// Stand-in for the Unity engine: the player loop. Scenes are built by builders registered by name;
// each frame runs Start, Update, coroutines and, at its end, a pending scene load.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float deltaTime = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> loadedScenes = new List<string>();
        public static bool quitted;
        internal static int frameCount;
        internal static double clock;
        internal static bool building;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / deltaTime); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frameCount++;
            // Each frame adds a fixed 0.02 seconds times Time.timeScale, unlike Unity's frame
            // time, which varies.
            clock += deltaTime * Time.timeScale;
            foreach (MonoBehaviour m in pendingStart.ToArray())
            {
                if (m.enabledNow && !m.started)
                {
                    pendingStart.Remove(m);
                    m.started = true;
                    m.Send("Start");
                }
            }
            foreach (MonoBehaviour m in Behaviours())
            {
                if (m.started && m.enabledNow)
                {
                    m.Send("Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Due)
                {
                    c.Step();
                }
            }
            // Keys clear before end-of-frame coroutines resume, so those see no key down; Unity's
            // GetKeyDown holds until the frame ends.
            keys.Clear();
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.endOfFrame && !c.done)
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            if (pendingScene == null && pendingOperation != null && pendingOperation.progress < 0.9f)
            {
                pendingOperation.progress += 0.3f;
            }
            else if (pendingScene != null || pendingOperation != null)
            {
                Load(pendingScene ?? pendingOperation.scene);
            }
        }

        public static void Reset()
        {
            Unload();
            loadedScenes.Clear();
            pendingScene = null;
            quitted = false;
            Time.timeScale = 1;
        }

        internal static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>());
        }

        static void Unload()
        {
            // Every root object is destroyed; nothing can outlive a load the way DontDestroyOnLoad
            // objects do in Unity.
            foreach (GameObject g in objects.ToArray())
            {
                if (g.transform.parent == null)
                {
                    g.Destroy();
                }
            }
            coroutines.Clear();
            pendingStart.Clear();
            keys.Clear();
            pendingOperation = null;
        }

        static void Load(string name)
        {
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                pendingOperation = null;
                Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            Unload();
            building = true;
            build();
            building = false;
            loadedScenes.Add(name);
            if (operation != null)
            {
                operation.progress = 1;
                operation.isDone = true;
            }
            foreach (GameObject g in objects.ToArray())
            {
                if (g.transform.parent == null && g.activeInHierarchy)
                {
                    g.Activate();
                }
            }
        }
    }
}
