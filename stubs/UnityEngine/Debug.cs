// Stand-in for the Unity engine: Debug writes the log to standard output, warnings and errors marked.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Console.WriteLine("[warning] " + (message ?? "Null"));
        public static void LogError(object message) => Console.WriteLine("[error] " + (message ?? "Null"));
        // The exception and its script frames, without the engine's reflection frames.
        public static void LogException(Exception exception)
        {
            var lines = exception.ToString().Split('\n');
            Console.WriteLine("[error] " + string.Join("\n", Array.FindAll(lines, l => !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_"))));
        }

        // Nothing is drawn here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true)
        {
        }
    }
}
