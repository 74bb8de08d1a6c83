using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Leap.Timesheet.Common;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.SystemTest
{
    /// <summary>
    /// The checks the log view's system test runs.
    /// </summary>
    public class SystemTestHelper
    {
        /// <summary>
        /// The accounting server's address, set by the caller before the checks start.
        /// </summary>
        public static string LACServerIP { get; set; }

        public List<SystemTest> ListOfTest
        {
            get
            {
                return new List<SystemTest>
                {
                    new SystemTest(1, "The accounting server answers", () =>
                    {
                        if (!Application.Instance.LaDataProvider.TestConnection(LACServerIP))
                            throw new Exception("No answer from " + LACServerIP);
                    }),
                    new SystemTest(2, "The local database file is there", () =>
                    {
                        string path = Application.Instance.DataProvider.DatabasePath;
                        if (!File.Exists(path))
                            throw new FileNotFoundException("Not found: " + path);
                    }),
                    new SystemTest(3, "The application data folder is writable", () =>
                    {
                        string path = Path.Combine(GeneralUtilities.ApplicationDataDirectory, Guid.NewGuid().ToString("N") + ".tmp");
                        File.WriteAllText(path, "test");
                        File.Delete(path);
                    })
                };
            }
        }
    }

    /// <summary>
    /// One check: Start runs it on its own thread and then hands the test to NotifyCompletion.
    /// A check fails by throwing; the exception's message becomes ErrorMessage.
    /// </summary>
    public class SystemTest
    {
        // Completions are reported one at a time, as the receiver counts them.
        private static readonly object NotifySync = new object();

        private readonly Action _check;

        public SystemTest(int testId, string testDescription, Action check)
        {
            TestId = testId;
            TestDescription = testDescription;
            ErrorMessage = String.Empty;
            _check = check;
        }

        public Action<SystemTest> NotifyCompletion { get; set; }
        public int TestId { get; private set; }
        public string TestDescription { get; private set; }
        public DateTime TestStartTime { get; private set; }
        public DateTime TestStopTime { get; private set; }
        public bool TestResult { get; private set; }
        public string ErrorMessage { get; private set; }

        public void Start()
        {
            new Thread(Run) { IsBackground = true }.Start();
        }

        private void Run()
        {
            TestStartTime = DateTime.Now;
            try
            {
                _check();
                TestResult = true;
            }
            catch (Exception ex)
            {
                TestResult = false;
                ErrorMessage = ex.Message;
            }
            TestStopTime = DateTime.Now;

            if (NotifyCompletion == null) return;
            lock (NotifySync)
            {
                try
                {
                    NotifyCompletion(this);
                }
                catch (Exception ex)
                {
                    // The receiver may be gone, e.g. a window closed before the check ended.
                    LogHelper.LogError("SystemTest " + TestId + " - Unable to report the result", ex);
                }
            }
        }
    }
}
