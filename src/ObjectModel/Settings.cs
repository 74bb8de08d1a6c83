/*
 * Holds the program's settings: where the accounting and timesheet servers are and what the
 * accounting server reported, the accounting program's local settings with its web service
 * address, and the user's preferences. ServerSettings and LaLocalSettings mark their computed
 * properties XmlIgnore, which keeps them out of the serialized XML. UserSettingsService reads the
 * application's shared UserSettings and asks the configuration provider to save them.
 */
using System;
using System.Xml.Serialization;

namespace Leap.Timesheet.ObjectModel
{
    public class TimesheetServer
    {
        public string Address { get; set; }
    }

    /// <summary>
    /// Where the two servers are, and what the accounting server said of itself.
    /// </summary>
    public class ServerSettings
    {
        /// <summary>
        /// Starts non-null, and the setter below keeps it that way, so callers can read
        /// TimesheetServer.Address without a null check.
        /// </summary>
        private TimesheetServer _timesheetServer = new TimesheetServer();

        public string Address { get; set; }
        public string FirmCode { get; set; }
        /// <summary>
        /// Clear sets this to MinValue, which is below ValidVersion, so IsCompatible is false until
        /// a real version is stored.
        /// </summary>
        public DateTime CurrentVersion { get; set; }
        public string LastTuneUpVersion { get; set; }

        public TimesheetServer TimesheetServer
        {
            get { return _timesheetServer; }
            set { _timesheetServer = value ?? new TimesheetServer(); }
        }

        /// <summary>
        /// The oldest accounting server version this program works with.
        /// </summary>
        [XmlIgnore]
        public DateTime ValidVersion
        {
            // A fixed cutoff built anew on each read; it is not stored, so XmlIgnore keeps it out
            // of the XML.
            get { return new DateTime(2012, 1, 1); }
        }

        [XmlIgnore]
        public bool IsCompatible
        {
            // Equal counts as compatible, since the test is on-or-after rather than strictly after
            // the cutoff.
            get { return CurrentVersion >= ValidVersion; }
        }

        public void Clear()
        {
            Address = null;
            FirmCode = null;
            CurrentVersion = DateTime.MinValue;
            LastTuneUpVersion = null;
            // Replaces the nested object instead of blanking its address, so a reference a caller
            // kept to the old TimesheetServer still holds the old address.
            _timesheetServer = new TimesheetServer();
        }
    }

    /// <summary>
    /// The accounting program's own settings file, which names its web service.
    /// </summary>
    [XmlRoot("LaLocalSettings")]
    public class LaLocalSettings
    {
        public string WebserviceAddress { get; set; }

        [XmlIgnore]
        public bool IsValid
        {
            // Any non-empty address counts, even one of spaces only; no further check is made.
            get { return !string.IsNullOrEmpty(WebserviceAddress); }
        }
    }

    public class UserSettings
    {
        public UserSettings()
        {
            // The one non-zero default here; the bool settings start false and CacheDays starts at
            // 0.
            DownloadDays = 90;
        }

        public bool SingleActive { get; set; }
        public bool StartOnNew { get; set; }
        public bool StopOnUnits { get; set; }
        public bool UseLastMatter { get; set; }
        public bool WarnDeletingTimeEntry { get; set; }
        public bool AmountColumnReadOnly { get; set; }
        public int CacheDays { get; set; }
        public int DownloadDays { get; set; }
    }

    public class UserSettingsService
    {
        public UserSettings UserSettings
        {
            get { return Application.Instance.UserSettings; }
        }

        public void SaveSettings(bool reportStatus)
        {
            if (reportStatus)
                Application.Instance.ReportStatus("Saving User Settings...");
            // Takes no argument, so it writes whatever the application's user settings hold at
            // this moment; change UserSettings before calling.
            Application.Instance.ConfigurationProvider.SaveUserSettings();
        }
    }
}
