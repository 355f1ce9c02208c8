// Stand-in for TEngine's Log: writes each message, with its level, to standard output.
using System;

namespace TEngine
{
    public static class Log
    {
        public static void Debug(string format, params object[] args) => Write("Debug", format, args);

        public static void Info(string format, params object[] args) => Write("Info", format, args);

        public static void Warning(string format, params object[] args) => Write("Warning", format, args);

        public static void Error(string format, params object[] args) => Write("Error", format, args);

        private static void Write(string level, string format, object[] args)
        {
            string text = args == null || args.Length == 0 ? format : string.Format(format, args);
            Console.WriteLine("[" + level + "] " + text);
        }
    }
}
