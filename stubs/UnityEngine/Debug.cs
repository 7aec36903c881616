/*
 * Stand-in for the Unity engine's UnityEngine namespace: only the members the project calls.
 */
namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Whether this is a development build; the start runs one.</summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogWarning(object message) { System.Console.WriteLine("warning: " + message); }
        public static void LogError(object message) { System.Console.Error.WriteLine(message); }
    }
}
