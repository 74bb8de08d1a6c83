/*
 * Main finds the job method by name, registers the providers and server settings on the
 * Application singleton, loads the host data file into Data and the application's collections,
 * then calls the job with the remaining arguments.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.Providers;
using Application = Leap.Timesheet.ObjectModel.Application;
using LaDataProvider = Leap.Timesheet.Providers.LaDataProvider;
using LtsDataProvider = Leap.Timesheet.Providers.LtsDataProvider;
using OptionsProvider = Leap.Timesheet.Providers.OptionsProvider;
using Task = Leap.Timesheet.ObjectModel.Task;

namespace Leap.Timesheet.Example
{
    /// <summary>
    /// What the host program keeps: its matters, tasks, staff, payment methods and entries.
    /// </summary>
    public class HostData
    {
        /// <summary>
        /// The lists start empty; Main copies matters, tasks, staff and payment methods into the
        /// Application collections, while jobs read entries and cost recoveries from here.
        /// </summary>
        public List<Matter> Matters = new List<Matter>();
        public List<Task> Tasks = new List<Task>();
        public List<Staff> Staff = new List<Staff>();
        public List<PaymentMethod> PaymentMethods = new List<PaymentMethod>();
        public List<TimeEntry> TimeEntries = new List<TimeEntry>();
        public List<CostRecovery> CostRecoveries = new List<CostRecovery>();
    }

    /// <summary>
    /// Does the host program's part: registers the providers, loads the host's data from the
    /// named file and runs one job. Usage: Example.exe DATA.xml JOB [ARGS...]
    /// </summary>
    static partial class Program
    {
        static HostData Data;

        /// <summary>
        /// Windows Forms dialogs and message boxes need a single-threaded apartment on the main
        /// thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Hyphens become underscores, so "find-matter" finds the private static method
            // find_matter; fewer than two arguments or no such method prints usage and returns 1.
            MethodInfo job = args.Length < 2 ? null : typeof(Program).GetMethod(args[1].Replace('-', '_'), BindingFlags.Static | BindingFlags.NonPublic);
            if (job == null)
            {
                Console.WriteLine("Usage: Leap.Timesheet.Example.exe DATA.xml JOB [ARGS...]");
                return 1;
            }

            Application app = Application.Instance;
            app.ConfigurationProvider = new XmlConfigurationProvider();
            app.OptionsProvider = new OptionsProvider();
            app.NotificationProvider = new MessageBoxNotificationProvider();
            app.LaDataProvider = new LaDataProvider();
            app.LtsDataProvider = new LtsDataProvider();
            app.DataProvider = new SqlCeDataProvider();
            // Stored server settings win; only when none are stored do both addresses come from
            // the application config file.
            app.ServerSettings = app.ConfigurationProvider.GetServerSettings() ?? new ServerSettings
            {
                Address = ConfigurationManager.AppSettings["LaServerAddress"],
                TimesheetServer = new TimesheetServer { Address = ConfigurationManager.AppSettings["LtsServerAddress"] }
            };

            Data = XmlHelper.GetXmlConfiguration<HostData>(args[0]);
            foreach (Matter matter in Data.Matters) app.Matters.Add(matter);
            foreach (Task task in Data.Tasks) app.Tasks.Add(task);
            foreach (Staff staff in Data.Staff) app.StaffMembers.Add(staff);
            foreach (PaymentMethod method in Data.PaymentMethods) app.PaymentMethods.Add(method);
            // An empty staff list leaves no active user.
            app.ActiveUser = Data.Staff.Count > 0 ? Data.Staff[0] : null;

            // For "Example.exe data.xml la-logon u p", jobArgs is {"u", "p"}, passed as the job's
            // only parameter.
            string[] jobArgs = new string[args.Length - 2];
            Array.Copy(args, 2, jobArgs, 0, jobArgs.Length);
            job.Invoke(null, new object[] { jobArgs });
            return 0;
        }

        static string Arg(string[] args, int index)
        {
            // A missing argument comes back as an empty string, never null, so jobs can compare
            // and parse it directly.
            return args.Length > index ? args[index] : "";
        }
    }
}
