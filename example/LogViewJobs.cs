using System;
using System.IO;
using Leap.Timesheet.Common;
using Leap.Timesheet.Providers;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Example
{
    static partial class Program
    {
        /// <summary>
        /// log-view: logs a few items and a session message, then opens the diagnostics window.
        /// </summary>
        static void log_view(string[] args)
        {
            Application app = Application.Instance;

            // The host's start: the local database, and one backup of it for the data analyser.
            app.DataProvider.InitialiseDatabase();
            if (Directory.GetDirectories(GeneralUtilities.ApplicationDataDirectory, "Backup*").Length == 0)
                app.DataProvider.BackupDatabase();

            LogHelper.LogInfo("Example started with " + Data.Matters.Count + " matters");
            LogHelper.LogWarning("No server settings saved yet");
            try
            {
                File.ReadAllText(Path.Combine(GeneralUtilities.ApplicationDataDirectory, "missing.txt"));
            }
            catch (IOException ex)
            {
                LogHelper.LogError("Unable to read missing.txt", new InvalidOperationException("Reading failed", ex));
            }
            app.ReportStatus("Example session started");

            using (var view = new LogView())
                view.ShowDialog();
            Console.WriteLine("Log file: " + Path.Combine(GeneralUtilities.ApplicationDataDirectory, "Timesheet_log.txt"));
        }

        /// <summary>
        /// shortcuts: opens the keyboard shortcuts box.
        /// </summary>
        static void shortcuts(string[] args)
        {
            using (var box = new ShortcutsBox())
                box.ShowDialog();
        }
    }
}
