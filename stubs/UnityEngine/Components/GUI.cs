// Stand-in for UnityEngine (engine): immediate-mode GUI (no drawing; buttons are never pressed).
namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) => false;
    }
}
