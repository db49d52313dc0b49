// Stand-in for the Unity engine's application and device services (Application, Screen,
// SystemInfo, Handheld, Ping, the Android bridge): keeps state, reaches no device or network.
// A player program reads Application.PendingLevel to rebuild the scene after LoadLevel.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Platforms with the engine's numbers (code compares them as numbers too).</summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        MetroPlayerX86 = 18,
        MetroPlayerX64 = 19,
        MetroPlayerARM = 20,
        WP8Player = 21,
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        German,
        Polish,
        Russian,
        ChineseSimplified,
        Unknown,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        /// <summary>The level asked for by LoadLevel and not yet loaded by the player (null if none).</summary>
        public static string PendingLevel { get; set; }

        /// <summary>The level now loaded; the player sets it when it builds a level.</summary>
        public static string loadedLevelName { get; set; } = "";

        /// <summary>True once Quit was called.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>The URLs OpenURL was asked to open, in order.</summary>
        public static List<string> OpenedUrls { get; } = new List<string>();

        public static RuntimePlatform platform { get; set; } =
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
            : RuntimePlatform.LinuxPlayer;

        public static bool isEditor => false;

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>No network in the stand-in unless set.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;

        /// <summary>$UNITY_PERSISTENT_DATA_PATH, else ./PersistentData (made on first use).</summary>
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                string path = !string.IsNullOrEmpty(env) ? env : System.IO.Path.Combine(Environment.CurrentDirectory, "PersistentData");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(string name) { PendingLevel = name; }

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit() { QuitRequested = true; }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        /// <summary>$UNITY_DEVICE_ID, else a name made from the machine name.</summary>
        public static string deviceUniqueIdentifier { get; set; } =
            Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") is string id && id.Length > 0
                ? id : "stand-in-" + Environment.MachineName;
    }

    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3,
    }

    public enum FullScreenMovieScalingMode
    {
        None = 0,
        AspectFit = 1,
        AspectFill = 2,
        Fill = 3,
    }

    public static class Handheld
    {
        /// <summary>Shows no movie: the call returns at once, as if the movie was skipped.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Console.WriteLine("PlayFullScreenMovie: " + path + " (not shown)");
            return true;
        }
    }

    /// <summary>A ping that sends nothing: it is done at once and reports no answer (time -1).</summary>
    public sealed class Ping
    {
        public Ping(string address) { ip = address; }

        public string ip { get; }

        public bool isDone => true;

        public int time => -1;
    }

    /// <summary>A Java object of the Android bridge. There is no Java VM: calls are recorded and
    /// answer the default value.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

        public string ClassName { get; }

        /// <summary>The method names called, in order.</summary>
        public List<string> Calls { get; } = new List<string>();

        public void Call(string methodName, params object[] args) { Calls.Add(methodName); }

        public T Call<T>(string methodName, params object[] args)
        {
            Calls.Add(methodName);
            return default(T);
        }

        /// <summary>A static field; a Java object field answers a new recording object.</summary>
        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(ClassName + "." + fieldName) : default(T);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNI
    {
        public static int GetVersion() => 0;
        public static int AttachCurrentThread() => 0;
        public static int DetachCurrentThread() => 0;
    }
}
