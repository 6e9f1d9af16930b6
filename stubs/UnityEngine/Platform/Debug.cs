// Stand-in for Unity's Debug: messages go to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object gate = new object();

        static void Write(string level, object message)
        {
            string line = level + (message == null ? "Null" : message.ToString());
            lock (gate)
                try { Console.Out.WriteLine(line); } catch (System.IO.IOException) { }
        }

        // The player runs as a development build.
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Write(string.Empty, message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }
}
