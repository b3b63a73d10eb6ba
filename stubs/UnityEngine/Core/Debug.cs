// Stand-in for Unity's UnityEngine.Debug (the engine is not available here).
// Log messages go to the console, one line each; the drawing helpers draw nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + Text(message));
        }

        public static void DrawLine(Vector3 start, Vector3 end) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static string Text(object message)
        {
            string s = message == null ? "Null" : message.ToString();
            return s.Replace("\r", "").Replace("\n", " | ");
        }
    }
}
