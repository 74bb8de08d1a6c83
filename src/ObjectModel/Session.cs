/*
 * Holds the session-level types: log records that serialize to XML, the connection ids from
 * logging on, and a detector that probes which server is reachable. A LogItem records its time,
 * kind and message when built, along with a nested copy of any exception. The log therefore holds
 * only strings and round-trips through XML.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Leap.Timesheet.ObjectModel
{
    /// <summary>
    /// The kinds of log item, by the names the log view's filter lists.
    /// </summary>
    public enum LogType
    {
        ALL,
        INFO,
        DEBUG,
        WARNINING,
        ERROR,
        FATAL
    }

    /// <summary>
    /// A log with no entries holds an empty list, so an empty log reads back empty.
    /// </summary>
    [XmlRoot("Log")]
    public class Log
    {
        public LogItem[] LogItems { get; set; } = new LogItem[0];
    }

    public class LogException
    {
        /// <summary>
        /// Parameterless constructors let XmlSerializer rebuild these objects when a log is read.
        /// </summary>
        public LogException()
        {
        }

        public LogException(Exception ex)
        {
            // Recurses through inner exceptions to build a chain as deep as the original; ex
            // itself must not be null.
            Type = ex.GetType().FullName;
            Message = ex.Message;
            StackTrace = ex.StackTrace;
            if (ex.InnerException != null)
                LogInnerException = new LogException(ex.InnerException);
        }

        public string Type { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public LogException LogInnerException { get; set; }
    }

    public class LogItem
    {
        public LogItem()
        {
        }

        public LogItem(LogType type, string message, Exception ex)
        {
            // Local time in the invariant sortable format, year first and with no offset, so text
            // order matches time order.
            DateTime = System.DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
            Type = type.ToString();
            Message = message;
            if (ex != null)
                LogException = new LogException(ex);
        }

        public string DateTime { get; set; }
        public string Type { get; set; }
        public string Message { get; set; }
        public LogException LogException { get; set; }

        [XmlIgnore]
        public System.DateTime Date
        {
            get
            {
                System.DateTime date;
                // If the text does not parse, TryParse leaves DateTime.MinValue, which is returned
                // without an error.
                System.DateTime.TryParse(DateTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
                return date;
            }
        }
    }

    public class LogOnManager
    {
        public int ConnectionId { get; set; }
        public int LtsConnectionId { get; set; }
    }

    public enum ServerStatus
    {
        Unavailable,
        Available,
        LtsAvailable
    }

    /// <summary>
    /// Tells which server answers: the accounting server first, then the portable timesheet
    /// server.
    /// </summary>
    public class ServerDetector
    {
        public ServerStatus ServerStatus
        {
            get
            {
                Application app = Application.Instance;
                // The accounting server is tried first, so when both answer the result is
                // Available; every read of this property runs the connection tests again.
                if (app.LaDataProvider != null && app.LaDataProvider.TestConnection(app.ServerSettings.Address))
                    return ServerStatus.Available;
                if (app.LtsDataProvider != null && app.LtsDataProvider.TestConnection(app.ServerSettings.TimesheetServer.Address))
                    return ServerStatus.LtsAvailable;
                return ServerStatus.Unavailable;
            }
        }
    }
}
