/*
 * Stand-in for the engine's immediate-mode GUI (GUI, GUILayout, GUIStyle): nothing is drawn.
 * Labels are kept in GUI.Labels for the frame, and GUILayout.Button answers true for the button
 * whose text the start put in GUI.Pressed.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public GUIStyle() { }
        public GUIStyle(string styleName) { }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static string Pressed;
        public static readonly List<string> Labels = new List<string>();
    }

    public static class GUILayout
    {
        public static bool Button(string text) { return GUI.Pressed == text; }
        public static void Label(string text, GUIStyle style) { GUI.Labels.Add(text); }
        public static void BeginHorizontal(GUIStyle style = null) { }
        public static void EndHorizontal() { }
        public static void Space(float pixels) { }
    }
}
