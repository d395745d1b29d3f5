// Does the Unity host's part for the kit, run in the Unity project folder:
//   Example MENU/PATH [type TEXT | click LABEL]...  opens a window from its menu path, draws it,
//                                                   then types or clicks, drawing after each
//   Example player PLATFORM                         starts the player on that platform
using System;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;

public static class Program
{
    const BindingFlags AnyMethod = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    public static void Main(string[] args)
    {
        var methods = Assembly.Load("BrilenorUnityKit").GetTypes().SelectMany(t => t.GetMethods(AnyMethod)).ToList();
        if (args[0] == "player")
        {
            Application.platform = Enum.Parse<RuntimePlatform>(args[1]);
            foreach (var method in methods.Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == RuntimeInitializeLoadType.BeforeSceneLoad))
                method.Invoke(null, null);
            return;
        }
        EditorApplication.applicationPath = Environment.GetEnvironmentVariable("UNITY_EDITOR_PATH");
        methods.Single(m => m.GetCustomAttribute<MenuItemAttribute>()?.menuItem == args[0]).Invoke(null, null);
        var window = EditorWindow.focusedWindow;
        var onGUI = window.GetType().GetMethod("OnGUI", AnyMethod);
        Console.WriteLine("== " + window.title + " ==");
        Draw(window, onGUI);
        for (int i = 1; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "type") HostInput.typedText = args[i + 1];
            else if (args[i] == "click") HostInput.clickedButton = args[i + 1];
            else throw new ArgumentException("expected type or click: " + args[i]);
            Console.WriteLine("== " + args[i] + " " + args[i + 1] + " ==");
            Draw(window, onGUI);
        }
    }

    static void Draw(EditorWindow window, MethodInfo onGUI)
    {
        onGUI.Invoke(window, null);
        while (window.repaintRequested)
        {
            window.repaintRequested = false;
            Console.WriteLine("== repaint ==");
            onGUI.Invoke(window, null);
        }
    }
}
