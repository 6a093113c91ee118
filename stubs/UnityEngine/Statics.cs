// Stand-ins for Unity's static services (Time, Input, Screen, Random, Debug, Gizmos,
// Application, Resources) and the attributes the scripts use; the host sets input and screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        static readonly HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();

        /// <summary>Host: the button ("mouse0" for the left click) is down in the next frame.</summary>
        public static void Press(string button) => pressed.Add(button);

        public static bool GetMouseButtonDown(int button) => down.Contains("mouse" + button);

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// NextDouble stays below 1, so this never returns the maximum, unlike Unity's float Range,
        /// which can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Prints the line to the console instead of drawing it, and ignores Gizmos.color, unlike
        /// Unity.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"Gizmo line {from} to {to}");
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting and the program keeps running, unlike a Unity build, which also
        /// closes the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();

        /// <summary>Host: makes a built object a prefab asset under path, out of every scene.</summary>
        public static void Add(string path, GameObject prefab)
        {
            foreach (var go in prefab.Subtree())
                Engine.objects.Remove(go);
            if (!assets.ContainsKey(path))
                assets[path] = new List<Object>();
            assets[path].Add(prefab);
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance) =>
            assets.TryGetValue(path, out var list) ? list.Where(systemTypeInstance.IsInstanceOfType).ToArray() : new Object[0];
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }
}
