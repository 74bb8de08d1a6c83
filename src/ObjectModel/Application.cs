/*
 * Holds one shared object for the program: the providers and main form the host assigns, the
 * server and user settings, the data collections, the state of the two grids and a log of status
 * messages. Other classes reach it through Instance, as the find dialogs do for their collections.
 * Messages go through ReportStatus into the log or through GiveWarning to the notification
 * provider, and Quit raises Quitting before ending the process.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel.DataObjects.Server;

namespace Leap.Timesheet.ObjectModel
{
    /// <summary>
    /// The hub every part reads: the providers the host registers, the settings, the collections
    /// and the state of the host's grids.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// Created by the static initializer, which the runtime runs once, so every caller shares
        /// one instance; the private constructor leaves Instance as the only way in.
        /// </summary>
        private static readonly Application _instance = new Application();

        private readonly List<LogItem> _reportStatusList = new List<LogItem>();

        private Application()
        {
            // Every settings object and collection starts as a new value, so readers such as the
            // find dialogs can enumerate before any data is loaded; only the providers,
            // ActiveUser, MainForm and the active rows start null.
            ServerSettings = new ServerSettings();
            UserSettings = new UserSettings();
            UserSettingsService = new UserSettingsService();
            LogOnManager = new LogOnManager();
            ServerDetector = new ServerDetector();
            Columns = new Columns();
            CostRecoveryColumns = new CostRecoveryColumns();
            Views = new Views { new View("Time Entries"), new View("Cost Recoveries") };
            Matters = new MatterCollection();
            Tasks = new ObjectCollection<Task>();
            StaffMembers = new ObjectCollection<Staff>();
            PaymentMethods = new ObjectCollection<PaymentMethod>();
            Worksheets = new WorksheetCollection();
            AutoTextCollection = new AutoTextCollection(null);
            ViewGrid = new GridView();
            CostRecoveryGridView = new GridView();
        }

        public static Application Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Raised by Quit, before the program ends.
        /// </summary>
        public event EventHandler Quitting;

        #region Providers registered by the host

        /// <summary>
        /// These stay null until the host assigns them; GiveWarning uses NotificationProvider
        /// without a check, so it must be set before the first warning.
        /// </summary>
        public ConfigurationProvider ConfigurationProvider { get; set; }
        public OptionsProvider OptionsProvider { get; set; }
        public LaDataProvider LaDataProvider { get; set; }
        public LtsDataProvider LtsDataProvider { get; set; }
        public ShellNotificationProvider NotificationProvider { get; set; }
        public DataProvider DataProvider { get; set; }

        #endregion

        #region Settings

        public ServerSettings ServerSettings { get; set; }
        public UserSettings UserSettings { get; set; }
        public UserSettingsService UserSettingsService { get; private set; }
        public Staff ActiveUser { get; set; }

        public string ServerSettingsPath
        {
            get { return Path.Combine(GeneralUtilities.ApplicationDataDirectory, "serverSettings.xml"); }
        }

        /// <summary>
        /// The accounting program's settings file, named by the LaLocalSettingsPath setting.
        /// </summary>
        public string LaLocalSettingsPath
        {
            get
            {
                // AppSettings returns null when the key is absent, and the ?? then falls back to
                // LaLocalSettings.xml in the application data directory.
                return ConfigurationManager.AppSettings["LaLocalSettingsPath"]
                       ?? Path.Combine(GeneralUtilities.ApplicationDataDirectory, "LaLocalSettings.xml");
            }
        }

        /// <summary>
        /// Read from LaLocalSettingsPath on each call: null when there is no file, and settings
        /// that are not valid when the file cannot be read.
        /// </summary>
        public LaLocalSettings LaLocalSettings
        {
            get
            {
                // A missing file gives null before any read is tried. Bad content surfaces as
                // InvalidOperationException and turns into default settings; other errors, such as
                // a locked file, reach the caller. Each read goes to disk, so a caller needing
                // several values should keep the returned object.
                if (!File.Exists(LaLocalSettingsPath))
                    return null;
                try
                {
                    return XmlHelper.GetXmlConfiguration<LaLocalSettings>(LaLocalSettingsPath);
                }
                catch (InvalidOperationException)
                {
                    return new LaLocalSettings();
                }
            }
        }

        #endregion

        #region Collections

        public Columns Columns { get; private set; }
        public CostRecoveryColumns CostRecoveryColumns { get; private set; }
        public Views Views { get; private set; }
        public MatterCollection Matters { get; private set; }
        public ObjectCollection<Task> Tasks { get; private set; }
        public ObjectCollection<Staff> StaffMembers { get; private set; }
        public ObjectCollection<PaymentMethod> PaymentMethods { get; private set; }
        public WorksheetCollection Worksheets { get; private set; }
        public AutoTextCollection AutoTextCollection { get; set; }

        #endregion

        #region State of the host's window

        public Form MainForm { get; set; }
        public GridView ViewGrid { get; private set; }
        public object ActiveRow { get; set; }
        public GridView CostRecoveryGridView { get; private set; }
        public object CostRecoveryActiveRow { get; set; }

        #endregion

        public bool IsDatabaseReady { get; set; }
        public LogOnManager LogOnManager { get; private set; }
        public ServerDetector ServerDetector { get; private set; }

        /// <summary>
        /// The messages of this session, oldest first.
        /// </summary>
        public List<LogItem> ReportStatusList
        {
            get { return _reportStatusList; }
        }

        /// <summary>
        /// Appends an INFO item with no third value; nothing in this class trims the list, so it
        /// grows for as long as the program runs.
        /// </summary>
        public void ReportStatus(string message)
        {
            _reportStatusList.Add(new LogItem(LogType.INFO, message, null));
        }

        public void GiveWarning(string message, string title)
        {
            NotificationProvider.GiveWarning(message, title);
        }

        public void Quit()
        {
            // Handlers run first, while the forms are still open.
            if (Quitting != null)
                Quitting(this, EventArgs.Empty);
            // Application.Exit asks the message loops to stop and the forms to close, then
            // Environment.Exit ends the process with code 0 at once, so no statement after a call
            // to Quit runs.
            System.Windows.Forms.Application.Exit();
            Environment.Exit(0);
        }
    }
}
