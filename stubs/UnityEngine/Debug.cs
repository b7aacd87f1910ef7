// Stand-in for Unity's Debug: writes log messages to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }

        // The exception type and message, then the first frame of its stack.
        public static void LogException(Exception exception)
        {
            string firstFrame = "";
            if (exception.StackTrace != null)
                firstFrame = exception.StackTrace.Split('\n')[0].Trim();
            Log(exception.GetType().Name + ": " + exception.Message + (firstFrame.Length > 0 ? "\n  " + firstFrame : ""));
        }
    }
}
