using System;
using System.Configuration;
using System.Reflection;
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
        /// Runs the action on the first form of type T (or whose type is named typeName) shown
        /// after this call, from inside its own message loop.
        /// </summary>
        public static void WhenShown<T>(Action<T> action, string typeName = null) where T : Form
        {
            var shownBefore = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = System.Windows.Forms.Application.OpenForms.OfType<T>()
                    .FirstOrDefault(f => f.Visible && !shownBefore.Contains(f) && (typeName == null || f.GetType().Name == typeName));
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

        /// <summary>
        /// Mono hands ConfigurationManager over to System.Web's configuration at the first SOAP
        /// call, which no longer reads this assembly's App.config, where LaDataProvider finds its
        /// timeouts. A new client configuration system reads it again.
        /// </summary>
        public static void ReadAppConfigAgain()
        {
            Type client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            MethodInfo change = typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static);
            if (client != null && change != null) change.Invoke(null, new[] { Activator.CreateInstance(client, true) });
        }
    }
}
