using System;
using System.IO;

namespace MJPEG
{
    /// <summary>
    /// Appends time-stamped lines to one log file; safe to call from several threads.
    /// </summary>
    public static class Logger
    {
        private static readonly object sync = new object();
        private static string path;

        public static void Init(string filename)
        {
            path = filename;
        }

        public static void Write(string text)
        {
            if (path == null)
                return;
            lock (sync)
            {
                File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + text + Environment.NewLine);
            }
        }
    }
}
