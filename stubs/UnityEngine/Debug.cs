// Stand-in for Unity's Debug console (plain: lines go to Engine.Logs and the console).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
        public static void LogException(Exception exception) { Engine.LogException(exception); }
    }
}
