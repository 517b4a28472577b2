// Stand-in for Android.Util.Log (Mono.Android): logcat is the console (standard error, "I/tag: message").
using System;

namespace Android.Util
{
    public static class Log
    {
        public static int Verbose(string tag, string msg) => Write('V', tag, msg);
        public static int Debug(string tag, string msg) => Write('D', tag, msg);
        public static int Info(string tag, string msg) => Write('I', tag, msg);
        public static int Warn(string tag, string msg) => Write('W', tag, msg);
        public static int Error(string tag, string msg) => Write('E', tag, msg);
        public static int Wtf(string tag, string msg) => Write('F', tag, msg);

        /// <summary>
        /// Gives the console line's character count; Android returns the bytes it wrote.
        /// </summary>
        static int Write(char priority, string tag, string msg)
        {
            string line = $"{priority}/{tag}: {msg}";
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }
}
