// Stand-in for the Unity engine's Debug log (UnityEngine), written from the callers in src/: messages go to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message, Object context = null) => Console.Error.WriteLine("Log: " + message);
        public static void LogWarning(object message, Object context = null) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message, Object context = null) => Console.Error.WriteLine("Error: " + message);
    }
}
