using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Leap.Timesheet.Providers.Tests
{
    /// <summary>
    /// Answers the modal window a call is about to show, the way a user would, and gives each
    /// test its own data folder.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Runs the action on the first visible form of type T (or whose type is named typeName)
        /// once it is shown, from inside its own message loop.
        /// </summary>
        public static void WhenShown<T>(Action<T> action, string typeName = null) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = System.Windows.Forms.Application.OpenForms.OfType<T>()
                    .FirstOrDefault(f => f.Visible && (typeName == null || f.GetType().Name == typeName));
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        public static TControl Find<TControl>(Control parent, string name) where TControl : Control
        {
            return (TControl)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Points the application data folder at a new empty folder.
        /// </summary>
        public static string NewDataFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "leap-ts-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            Environment.SetEnvironmentVariable("LEAP_TIMESHEET_DATA", path);
            return path;
        }
    }
}
