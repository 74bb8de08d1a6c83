using System;
using System.IO;

namespace Leap.Timesheet.Common
{
    public static class GeneralUtilities
    {
        /// <summary>
        /// The folder that holds the program's settings, log and database, created if missing.
        /// The LEAP_TIMESHEET_DATA environment variable, when set, names another folder.
        /// </summary>
        public static string ApplicationDataDirectory
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("LEAP_TIMESHEET_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LEAP Timesheet");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Makes a new Backup folder, stamped with the time, under the given folder.
        /// </summary>
        public static string GetBackupPath(string directory)
        {
            string name = "Backup" + DateTime.Now.ToString("yyyyMMddHHmmss");
            string path = Path.Combine(directory, name);
            for (int i = 2; Directory.Exists(path); i++)
                path = Path.Combine(directory, name + "_" + i);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string ToCommaDelimitedString(int[] values)
        {
            return values == null ? string.Empty : string.Join(",", values);
        }
    }
}
