// Part of the Unity engine stand-in (working replacement): Debug logging, reported through Engine.Logged.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public sealed class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        /// <summary>
        /// Reaches only Engine.Logged subscribers, while Unity also writes to its console.
        /// </summary>
        public static void Log(object message) { Engine.Log(Text(message), LogType.Log); }
        public static void LogWarning(object message) { Engine.Log(Text(message), LogType.Warning); }
        public static void LogError(object message) { Engine.Log(Text(message), LogType.Error); }
        public static void LogException(Exception exception) { Engine.LogException(exception); }
    }
}
