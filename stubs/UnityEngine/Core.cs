// Stand-in for the Unity engine's scene objects (GameObject, Component, Transform, MonoBehaviour,
// coroutines): a plain list of live objects and their components, with no engine behind it.
// A player program drives them: it calls the MonoBehaviour messages (Awake, Start, Update,
// OnGUI, OnPostRender ...) by reflection, steps coroutines and rebuilds the scene on LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        private static readonly List<GameObject> live = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        private bool isActive = true;

        /// <summary>Every object created and not yet destroyed, in creation order.</summary>
        public static IReadOnlyList<GameObject> Live => live;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
            AddComponent<Transform>();
        }

        /// <summary>The object's components, the Transform first.</summary>
        public IReadOnlyList<Component> AllComponents => components;

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public void SetActive(bool value) { isActive = value; }

        /// <summary>The engine's older name for activeSelf/SetActive.</summary>
        public bool active { get => isActive; set => isActive = value; }

        /// <summary>The engine's older SetActive for an object and its children (it has none here).</summary>
        public void SetActiveRecursively(bool state) { isActive = state; }

        /// <summary>The object's Animation component (null if it has none).</summary>
        public Animation animation => GetComponent<Animation>();

        public static GameObject Find(string name)
        {
            foreach (GameObject go in live)
                if (go.isActive && go.name == name) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in live)
                if (go.isActive && go.tag == tag) found.Add(go);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.IsDestroyed) return t;
            return default(T);
        }

        /// <summary>The first component whose class has that name.</summary>
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type && !c.IsDestroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.IsDestroyed) found.Add(t);
            return found.ToArray();
        }

        // The stand-in has no hierarchy: an object's children are itself.
        public T GetComponentInChildren<T>() => GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => GetComponents<T>();

        /// <summary>Destroys every live object not marked DontDestroyOnLoad (a level change).</summary>
        public static void DestroyAllButKept()
        {
            foreach (GameObject go in live.ToArray())
                if (!go.KeptOnLoad) Destroy(go);
        }

        internal void RemoveComponent(Component c) { components.Remove(c); }

        protected override void OnDestroyed()
        {
            live.Remove(this);
            foreach (Component c in components.ToArray()) Destroy(c);
        }

        protected override Object CloneObject()
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.isActive = isActive;
            Transform t = copy.transform;
            t.CopyFrom(transform);
            foreach (Component c in components)
            {
                if (c is Transform || c.IsDestroyed) continue;
                Component cc = (Component)c.CloneComponent();
                cc.Attach(copy);
                copy.components.Add(cc);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        private GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner?.transform;

        public string tag => owner?.tag;

        /// <summary>The engine's older shortcut to the object's Camera (null if it has none).</summary>
        public Camera camera => GetComponent<Camera>();

        public override string ToString() => owner is null ? GetType().Name : owner.name + " (" + GetType().Name + ")";

        /// <summary>A component is named as its object.</summary>
        public override string name
        {
            get => owner is null ? base.name : owner.name;
            set { if (owner is null) base.name = value; else owner.name = value; }
        }

        internal void Attach(GameObject go) { owner = go; }

        internal Object CloneComponent() => CloneObject();

        public T GetComponent<T>() => owner is null ? default(T) : owner.GetComponent<T>();

        public T[] GetComponents<T>() => owner is null ? new T[0] : owner.GetComponents<T>();

        public T GetComponentInChildren<T>() => GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => GetComponents<T>();

        protected override void OnDestroyed()
        {
            if (this is Transform)
            {
                if (owner is not null && !owner.IsDestroyed) Destroy(owner);
                return;
            }
            owner?.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Something a coroutine yields to wait on (WaitForSeconds, WaitForEndOfFrame).</summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        public readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingOn;
        private float resumeAt;

        internal Coroutine(IEnumerator routine) { stack.Push(routine); }

        public bool IsDone => stack.Count == 0;

        /// <summary>True while the coroutine waits for the end of the frame.</summary>
        public bool WaitsForEndOfFrame => waitingOn is WaitForEndOfFrame;

        /// <summary>Runs the coroutine on to its next wait if its current wait is over. The player
        /// steps once per frame after Update (endOfFrame false: waits for null, WaitForSeconds and
        /// other coroutines end) and once after drawing (endOfFrame true: WaitForEndOfFrame ends).</summary>
        public void Step(bool endOfFrame)
        {
            if (IsDone) return;
            if (endOfFrame != (waitingOn is WaitForEndOfFrame)) return;
            if (waitingOn is WaitForSeconds && Time.time < resumeAt) return;
            if (waitingOn is Coroutine inner && !inner.IsDone) return;
            waitingOn = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitingOn = y;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.Seconds;
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>The coroutines started on this behaviour and not yet finished.</summary>
        public IReadOnlyList<Coroutine> RunningCoroutines => coroutines;

        /// <summary>Runs the coroutine to its first wait and keeps it for StepCoroutines.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            c.Step(false);
            if (!c.IsDone) coroutines.Add(c);
            return c;
        }

        // A copy (Instantiate) starts with no coroutines of its own.
        protected override Object CloneObject()
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneObject();
            copy.coroutines = new List<Coroutine>();
            return copy;
        }

        /// <summary>Steps every running coroutine once; finished ones are dropped.</summary>
        public void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray()) c.Step(endOfFrame);
            coroutines.RemoveAll(c => c.IsDone);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // No hierarchy in the stand-in: world values are the local ones.
        public Vector3 position { get => localPosition; set => localPosition = value; }

        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

        public Vector3 TransformPoint(Vector3 p) => localPosition + localRotation * Vector3.Scale(localScale, p);

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localRotation = t.localRotation;
            localScale = t.localScale;
        }
    }

    public static class Time
    {
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        /// <summary>Seconds the last frame took; set by the player loop.</summary>
        public static float deltaTime { get; set; }

        /// <summary>Game time in seconds since start; set by the player loop.</summary>
        public static float time { get; set; }

        /// <summary>Game time since the current level was loaded; set by the player loop.</summary>
        public static float timeSinceLevelLoad { get; set; }

        /// <summary>Real seconds since the process started.</summary>
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

        /// <summary>Moves the game clock on by one frame of dt seconds.</summary>
        public static void Advance(float dt)
        {
            deltaTime = dt;
            time += dt;
            timeSinceLevelLoad += dt;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }

        public byte[] bytes => data;

        public string text => System.Text.Encoding.UTF8.GetString(data);
    }

    /// <summary>Loads assets from files in a folder: $UNITY_RESOURCES, else ./Resources.
    /// A TextAsset "a/b" is the file a/b with any extension (b.txt, b.bytes ...).</summary>
    public static class Resources
    {
        public static string Folder =>
            Environment.GetEnvironmentVariable("UNITY_RESOURCES") is string s && s.Length > 0
                ? s : System.IO.Path.Combine(Environment.CurrentDirectory, "Resources");

        public static Object Load(string path, Type type)
        {
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            string full = System.IO.Path.Combine(Folder, path);
            string dir = System.IO.Path.GetDirectoryName(full);
            string file = System.IO.Path.GetFileName(full);
            if (!System.IO.Directory.Exists(dir)) return null;
            foreach (string candidate in System.IO.Directory.GetFiles(dir, file + ".*"))
                if (System.IO.Path.GetFileNameWithoutExtension(candidate) == file)
                    return new TextAsset(file, System.IO.File.ReadAllBytes(candidate));
            if (System.IO.File.Exists(full)) return new TextAsset(file, System.IO.File.ReadAllBytes(full));
            return null;
        }

        public static void UnloadUnusedAssets() { }
    }
}
