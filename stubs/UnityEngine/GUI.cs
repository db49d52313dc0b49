// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUISkin, GUIStyle, Event): keeps the
// style settings, draws nothing; text fields give back the text they were given.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8,
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3,
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public FontStyle fontStyle;
    }

    public class GUISkin : Object
    {
        public GUIStyle textField = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();

        public static string TextField(Rect position, string text) => text;

        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => text;

        public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) => password;
    }

    public enum EventType
    {
        Repaint = 7,
        Layout = 8,
        repaint = Repaint,
    }

    /// <summary>The GUI event being handled; the player sets current while it calls OnGUI.</summary>
    public class Event
    {
        public static Event current { get; set; }

        public EventType type { get; set; }
    }
}
