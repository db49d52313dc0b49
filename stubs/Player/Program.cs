// Stand-in for the Unity engine's player loop (the engine is the game's host; see README.md).
// It does the engine's part and no more: it builds the scene objects the game's code looks up,
// sends the MonoBehaviour messages (Awake, Start, Update, LateUpdate, OnPostRender on the
// cameras, OnGUI, OnApplicationFocus(true) after the first frame, OnApplicationQuit) by
// reflection, steps coroutines, logs the exception of a message and goes on as the engine does,
// rebuilds the scene when Application.LoadLevel was called (objects kept by DontDestroyOnLoad
// stay), and stops after the number of frames given.
//
//   dotnet run --project stubs/Player -- FRAMES [FIRST_LEVEL_NAME]
//
// The game's types are found by name in the Game assembly; a type it lacks is reported and its
// object built without it. Every level is built
// from the objects the code looks up (GameObject.Find, GetComponent):
//   __PlatformEvents  with SharedState (Game.InitShared renames it __Shared and keeps it)
//   Game              with Game (the code finds it by a name held in the hidden string table)
//   Main Camera       with Camera and GameplayCam (tagged MainCamera)
//   GUI Camera        with Camera and GUICam
//   one object per Stage class, named as the class, with that stage (Game.LoadScript finds the
//   stage by name)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        /// <summary>Seconds of game time per frame.</summary>
        private const float FrameTime = 1f / 30f;

        private static Assembly gameAssembly;
        private static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly HashSet<string> reported = new HashSet<string>();
        private static int frame;

        public static int Main(string[] args)
        {
            int frames;
            if (args.Length < 1 || !int.TryParse(args[0], out frames) || frames < 0)
            {
                Console.Error.WriteLine("usage: Player FRAMES [FIRST_LEVEL_NAME]");
                return 2;
            }
            string firstLevel = args.Length > 1 ? args[1] : "";

            gameAssembly = LoadGameAssembly();
            if (gameAssembly == null)
            {
                Console.Error.WriteLine("[player] the Game assembly cannot be loaded");
                return 1;
            }

            LoadLevel(firstLevel);
            for (frame = 0; frame < frames; frame++)
            {
                RunFrame();
                // The player window has focus from its start: the engine tells the started
                // behaviours once, after their first frame.
                if (frame == 0)
                    SendToAll("OnApplicationFocus", true);
                if (Application.PendingLevel != null)
                {
                    string level = Application.PendingLevel;
                    Application.PendingLevel = null;
                    LoadLevel(level);
                }
                if (Application.QuitRequested)
                {
                    Console.WriteLine("[player] Application.Quit at frame " + frame);
                    break;
                }
            }
            SendToAll("OnApplicationQuit");
            Console.WriteLine("[player] stopped after " + frame + " frames");
            return 0;
        }

        private static Assembly LoadGameAssembly()
        {
            try
            {
                return Assembly.Load(new AssemblyName("Game"));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[player] " + e.Message);
                return null;
            }
        }

        // ---------------------------------------------------------------- the scene

        /// <summary>Ends the old level (objects not kept are destroyed) and builds the new one.</summary>
        private static void LoadLevel(string name)
        {
            foreach (GameObject go in GameObject.Live.ToArray())
            {
                if (go.KeptOnLoad)
                    continue;
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    Send(mb, "OnDestroy");
            }
            GameObject.DestroyAllButKept();

            Application.loadedLevelName = name;
            Time.timeSinceLevelLoad = 0f;
            Console.WriteLine("[player] level \"" + name + "\"");

            List<GameObject> built = new List<GameObject>();
            built.Add(Build("__PlatformEvents", "SharedState"));
            built.Add(Build("Game", "Game"));
            GameObject gameplayCamera = Build("Main Camera", null);
            gameplayCamera.tag = "MainCamera";
            gameplayCamera.AddComponent<Camera>();
            AddGameComponent(gameplayCamera, "GameplayCam");
            built.Add(gameplayCamera);
            GameObject guiCamera = Build("GUI Camera", null);
            Camera guiCam = guiCamera.AddComponent<Camera>();
            guiCam.orthographic = true;
            AddGameComponent(guiCamera, "GUICam");
            built.Add(guiCamera);

            Type stageType = FindGameType("Stage");
            if (stageType != null)
            {
                foreach (Type t in GameTypes().Where(t => !t.IsAbstract && stageType.IsAssignableFrom(t)).OrderBy(t => t.Name, StringComparer.Ordinal))
                    built.Add(Build(t.Name, t.FullName));
            }

            // The engine wakes every object of the loaded scene before any of them starts.
            foreach (GameObject go in built)
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    Awake(mb);
        }

        private static GameObject Build(string objectName, string componentType)
        {
            GameObject go = new GameObject(objectName);
            if (componentType != null)
                AddGameComponent(go, componentType);
            return go;
        }

        private static void AddGameComponent(GameObject go, string typeName)
        {
            Type t = FindGameType(typeName);
            if (t == null)
                return;
            try
            {
                Component c = go.AddComponent(t);
                // Scene objects come from the scene file, whose loader leaves no serialized text
                // null: a public string field without a value is empty (SharedState.NextStageName).
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (f.FieldType == typeof(string) && f.GetValue(c) == null)
                        f.SetValue(c, string.Empty);
            }
            catch (Exception e)
            {
                Report("new " + t.Name + " on \"" + go.name + "\"", e);
            }
        }

        private static readonly HashSet<string> missingReported = new HashSet<string>();

        private static Type FindGameType(string name)
        {
            Type t = gameAssembly.GetType(name, false);
            if (t == null && missingReported.Add(name))
                Console.WriteLine("[player] type " + name + " is not in the build (src/Game.csproj leaves its file out); its object is built without it");
            return t;
        }

        private static IEnumerable<Type> GameTypes()
        {
            try
            {
                return gameAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        // ---------------------------------------------------------------- the frame

        private static void RunFrame()
        {
            Time.Advance(FrameTime);

            // Objects made during the last frame are woken and started before their first Update.
            foreach (MonoBehaviour mb in Behaviours())
                Awake(mb);
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!IsActive(mb) || started.Contains(mb))
                    continue;
                started.Add(mb);
                Send(mb, "Start");
            }

            foreach (MonoBehaviour mb in Started())
                Send(mb, "Update");
            StepCoroutines(false);
            foreach (MonoBehaviour mb in Started())
                Send(mb, "LateUpdate");

            // Each enabled camera renders, then its object's behaviours get OnPostRender.
            foreach (GameObject go in GameObject.Live.ToArray())
            {
                Camera cam = go.GetComponent<Camera>();
                if (cam == null || !cam.enabled || !go.active)
                    continue;
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    if (started.Contains(mb) && IsActive(mb))
                        Send(mb, "OnPostRender");
            }

            // OnGUI gets a layout event, then a repaint event.
            foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current = new Event { type = type };
                foreach (MonoBehaviour mb in Started())
                    Send(mb, "OnGUI");
            }
            Event.current = null;

            StepCoroutines(true);
            Input.NextFrame();
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in GameObject.Live.ToArray())
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    yield return mb;
        }

        private static IEnumerable<MonoBehaviour> Started()
        {
            return Behaviours().Where(mb => started.Contains(mb) && IsActive(mb)).ToArray();
        }

        private static bool IsActive(MonoBehaviour mb)
        {
            return mb.enabled && !mb.IsDestroyed && mb.gameObject != null && mb.gameObject.active;
        }

        private static void Awake(MonoBehaviour mb)
        {
            if (awoken.Add(mb))
                Send(mb, "Awake");
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.RunningCoroutines.Count == 0)
                    continue;
                try
                {
                    mb.StepCoroutines(endOfFrame);
                }
                catch (Exception e)
                {
                    Report(Describe(mb) + " coroutine", e);
                }
            }
        }

        private static void SendToAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Started())
                Send(mb, message, args);
        }

        // ---------------------------------------------------------------- messages

        /// <summary>Calls the message method taking the given arguments (none for most; a bool
        /// for OnApplicationFocus) if the behaviour's class (or a base class below MonoBehaviour)
        /// declares one, public or not. A Start that returns an IEnumerator runs as a coroutine.</summary>
        private static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo method = FindMessage(mb.GetType(), message, args.Select(a => a.GetType()).ToArray());
            if (method == null)
                return;
            try
            {
                object result = method.Invoke(mb, args.Length == 0 ? null : args);
                if (result is IEnumerator routine)
                    mb.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Report(Describe(mb) + "." + message, e);
            }
        }

        private static MethodInfo FindMessage(Type type, string message, Type[] parameters)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found))
                return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(message, flags, null, parameters, null);
                if (found != null)
                    break;
            }
            messages[(type, message)] = found;
            return found;
        }

        private static string Describe(MonoBehaviour mb)
        {
            string objectName = mb.gameObject != null ? mb.gameObject.name : "?";
            return mb.GetType().Name + " on \"" + objectName + "\"";
        }

        /// <summary>Logs an exception as the engine does and goes on: the whole trace the first
        /// time a place throws a given exception, one line when it does again.</summary>
        private static void Report(string where, Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            string line = "[player] frame " + frame + ": " + where + " threw " + Chain(e);
            if (reported.Add(where + "|" + Chain(e)))
                Console.WriteLine(line + Environment.NewLine + e);
            else
                Console.WriteLine(line + " (again)");
        }

        private static string Chain(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message;
            for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
                text += " <- " + inner.GetType().Name + ": " + inner.Message;
            return text;
        }
    }
}
