// Stand-in for the Unity engine and editor (UnityEngine, UnityEditor), which cannot be had here.
// It is not Unity: it holds only what the kit's files use, so that the kit builds and its windows
// and player start can be driven from example/ and the tests. Drawing is plain text, one line per
// label, field, text area or button; HostInput is the host's input.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxEditor, IPhonePlayer, Android }

    public enum RuntimeInitializeLoadType { BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
        public RuntimeInitializeLoadType loadType { get; }
    }

    public static class Application
    {
        // Set by the host that starts the player; the editor runs on this machine.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxEditor;
        // The editor's working directory is the Unity project folder.
        public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>Not Unity API: what the user types into the next text area and which button
    /// label is clicked on the next draw. Each is used once, then cleared.</summary>
    public static class HostInput
    {
        public static string typedText;
        public static string clickedButton;
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public enum TextAnchor { MiddleCenter }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
        public bool richText;

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            alignment = other.alignment;
            normal.textColor = other.normal.textColor;
            richText = other.richText;
        }
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
    }

    public class GUILayoutOption { }

    public static class GUILayout
    {
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void Space(float pixels) { }
        public static void Label(string text) { Console.WriteLine(text); }

        public static bool Button(string text, GUIStyle style)
        {
            Console.WriteLine("[" + text + "]");
            if (HostInput.clickedButton != text) return false;
            HostInput.clickedButton = null;
            return true;
        }

        public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0> { }
    public class UnityEvent<T0, T1> { }
    public class UnityEvent<T0, T1, T2> { }
}

// Namespaces that TaldaLin.cs imports; nothing in them is used.
namespace UnityEngine.SceneManagement { internal class Unused { } }
namespace UnityEngine.UIElements { internal class Unused { } }

namespace UnityEditor
{
    using UnityEngine;

    [AttributeUsage(AttributeTargets.Method)]
    public class MenuItemAttribute : Attribute
    {
        public MenuItemAttribute(string itemName) { menuItem = itemName; }
        public string menuItem { get; }
    }

    public static class EditorApplication
    {
        // The editor program; the host sets it (example/ reads UNITY_EDITOR_PATH).
        public static string applicationPath { get; set; }
    }

    public class EditorWindow
    {
        // The window opened last; the host draws it.
        public static EditorWindow focusedWindow { get; private set; }
        public string title { get; private set; }

        // There is no screen to find an open window on, so each call opens a new one.
        public static T GetWindow<T>(string title) where T : EditorWindow, new()
        {
            var window = new T { title = title };
            focusedWindow = window;
            return window;
        }

        // Set by Repaint: the host draws the window again, then clears it.
        public bool repaintRequested;
        public void Repaint() { repaintRequested = true; }
    }

    public static class EditorGUILayout
    {
        public static void LabelField(string label, params GUILayoutOption[] options) { Console.WriteLine(label); }

        public static string TextArea(string text, params GUILayoutOption[] options)
        {
            if (HostInput.typedText != null)
            {
                text = HostInput.typedText;
                HostInput.typedText = null;
            }
            Console.WriteLine("> " + text);
            return text;
        }
    }
}
