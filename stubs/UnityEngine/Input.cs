// Stand-in for the Unity engine's input (Input, Touch, TouchPhase, KeyCode): no device behind it.
// Nothing is pressed or touched unless a player program or a test sets it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Key codes with the engine's numbers (code casts numbers to KeyCode).</summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F9 = 290,
        F12 = 293,
    }

    public enum LocationServiceStatus
    {
        Stopped = 0,
        Initializing = 1,
        Running = 2,
        Failed = 3,
    }

    public struct LocationInfo
    {
        public float latitude { get; set; }
        public float longitude { get; set; }
    }

    /// <summary>The device's location service: off unless a test or player turns it on and
    /// gives it a fix (isEnabledByUser, Fix).</summary>
    public class LocationService
    {
        public bool isEnabledByUser { get; set; }

        public LocationServiceStatus status { get; private set; } = LocationServiceStatus.Stopped;

        public LocationInfo lastData { get; private set; }

        /// <summary>The fix Start reports; with none, Start leaves the service Initializing.</summary>
        public LocationInfo? Fix { get; set; }

        public void Start()
        {
            if (!isEnabledByUser) { status = LocationServiceStatus.Failed; return; }
            if (Fix.HasValue) { lastData = Fix.Value; status = LocationServiceStatus.Running; }
            else status = LocationServiceStatus.Initializing;
        }

        public void Stop() { status = LocationServiceStatus.Stopped; }
    }

    public static class Input
    {
        public static LocationService location { get; } = new LocationService();

        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressedThisFrame = new HashSet<KeyCode>();
        private static readonly HashSet<int> buttonsPressedThisFrame = new HashSet<int>();
        private static readonly HashSet<int> buttonsHeld = new HashSet<int>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The touches of this frame (none unless set).</summary>
        public static Touch[] touches { get; set; } = new Touch[0];

        /// <summary>Mouse position in pixels from the bottom left.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => pressedThisFrame.Contains(key);

        public static bool GetMouseButtonDown(int button) => buttonsPressedThisFrame.Contains(button);

        /// <summary>Whether the button is held (see SetMouseButton).</summary>
        public static bool GetMouseButton(int button) => buttonsHeld.Contains(button);

        /// <summary>Holds (down = true) or releases a mouse button; a new hold also counts as a press
        /// this frame.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (down) { if (buttonsHeld.Add(button)) buttonsPressedThisFrame.Add(button); }
            else buttonsHeld.Remove(button);
        }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        /// <summary>Presses (down = true) or releases a key; a press counts as "down" until NextFrame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) { if (held.Add(key)) pressedThisFrame.Add(key); }
            else held.Remove(key);
        }

        public static void PressMouseButton(int button) { buttonsPressedThisFrame.Add(button); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Ends the frame: presses stop counting as new.</summary>
        public static void NextFrame()
        {
            pressedThisFrame.Clear();
            buttonsPressedThisFrame.Clear();
        }
    }
}
