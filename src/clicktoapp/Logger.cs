using System;
using System.IO;

namespace clicktoapp
{
    /// <summary>
    /// Appends time-stamped lines to clicktoapp.log in the temp folder.
    /// </summary>
    public static class Logger
    {
        public static void LogToFile(string text)
        {
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "clicktoapp.log"), DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
        }

        public static void LogToFile(string text, Exception exc)
        {
            LogToFile(text + ": " + exc.Message);
        }
    }
}
