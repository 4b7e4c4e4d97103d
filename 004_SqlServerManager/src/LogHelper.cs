/*
 * LogInfo and LogError both pass through Write, differing only in the level tag.
 */
using System;
using System.IO;

namespace SqlServerManager
{
    /// <summary>
    /// Writes timestamped lines to the setup log. A null writer logs nothing.
    /// </summary>
    public static class LogHelper
    {
        public static void LogInfo(StreamWriter writer, string message)
        {
            Write(writer, "INFO", message);
        }

        public static void LogError(StreamWriter writer, string message)
        {
            Write(writer, "ERROR", message);
        }

        private static void Write(StreamWriter writer, string level, string message)
        {
            if (writer == null)
                return;
            // Local time first, then level and message.
            writer.WriteLine("{0:dd-MM-yyyy HH:mm:ss} {1} {2}", DateTime.Now, level, message);
            // Flushing after each line keeps every written line on disk even if the process ends
            // abruptly.
            writer.Flush();
        }
    }
}
