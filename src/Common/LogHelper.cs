using System;
using System.Collections.Generic;
using System.IO;
using Leap.Timesheet.ObjectModel;

namespace Leap.Timesheet.Common
{
    /// <summary>
    /// Appends items to Timesheet_log.txt in the application data folder, as the XML form of
    /// Log that LogView reads back.
    /// </summary>
    public static class LogHelper
    {
        private static readonly object Sync = new object();

        public static void LogInfo(string message)
        {
            Append(LogType.INFO, message, null);
        }

        public static void LogWarning(string message)
        {
            Append(LogType.WARNINING, message, null);
        }

        public static void LogError(string message)
        {
            Append(LogType.ERROR, message, null);
        }

        public static void LogError(string message, Exception ex)
        {
            Append(LogType.ERROR, message, ex);
        }

        /// <summary>
        /// The file's content, or null when there is no log yet.
        /// </summary>
        public static string Read(string path)
        {
            lock (Sync)
            {
                return File.Exists(path) ? File.ReadAllText(path) : null;
            }
        }

        /// <summary>
        /// Writes the content to the temporary file first, then puts it in the log's place.
        /// </summary>
        public static void Write(string path, string tempPath, string content)
        {
            lock (Sync)
            {
                File.WriteAllText(tempPath, content);
                if (File.Exists(path))
                    File.Delete(path);
                File.Move(tempPath, path);
            }
        }

        private static void Append(LogType type, string message, Exception ex)
        {
            string directory = GeneralUtilities.ApplicationDataDirectory;
            string path = Path.Combine(directory, "Timesheet_log.txt");
            lock (Sync)
            {
                var items = new List<LogItem>();
                try
                {
                    string content = Read(path);
                    if (!string.IsNullOrEmpty(content))
                    {
                        Log log = XmlHelper.Deserialize<Log>(content);
                        if (log.LogItems != null)
                            items.AddRange(log.LogItems);
                    }
                }
                catch (InvalidOperationException)
                {
                    // An unreadable log is started again rather than losing the new item.
                }
                items.Add(new LogItem(type, message, ex));
                Write(path, Path.Combine(directory, "Temp_log.txt"), XmlHelper.Serialize(new Log { LogItems = items.ToArray() }));
            }
        }
    }
}
