// Stand-in for the Unity engine API (UnityEngine): Debug, the log written to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }

        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }

        public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }

        /// <summary>
        /// The context is dropped; Unity uses it to link the message to that object.
        /// </summary>
        public static void LogError(object message, Object context) { LogError(message); }

        public static void LogException(Exception exception)
        {
            string at = exception.StackTrace == null ? "" : " " + exception.StackTrace.Split('\n')[0].Trim();
            Console.Out.WriteLine("Error: " + exception.GetType().Name + ": " + exception.Message + at);
        }
    }
}
