/*
 * Declares the abstract services the object model calls for anything needing the user interface,
 * local configuration or the local database, so model code depends only on these bases. Each class
 * covers one concern: finding records, picking dates, showing messages, option editors, printing,
 * setup, configuration files and a generic local store. DateTimeRange is the only concrete type, a
 * pair of dates fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Leap.Timesheet.ObjectModel
{
    public abstract class FindProvider
    {
        /// <summary>
        /// The overloads narrow the search step by step: no argument, then a search text, and for
        /// tasks a related matter and the current task as well.
        /// </summary>
        public abstract Matter FindMatter();
        public abstract Matter FindMatter(string searchValue);
        public abstract Task FindTask();
        public abstract Task FindTask(string searchValue);
        public abstract Task FindTask(Matter relatedMatter);
        public abstract Task FindTask(Matter relatedMatter, string searchValue);
        public abstract Task FindTask(Matter relatedMatter, Task oCurrentTask, string searchValue);
        public abstract Staff FindStaff();
        public abstract Staff FindStaff(bool excludeWorksheetStaff);
        public abstract PaymentMethod FindPaymentMethod(string searchValue);
    }

    public class DateTimeRange
    {
        /// <summary>
        /// Both ends are stored as given, with no check of their order, and the private setters
        /// keep them fixed afterward.
        /// </summary>
        public DateTimeRange(DateTime from, DateTime to)
        {
            From = from;
            To = to;
        }

        public DateTime From { get; private set; }
        public DateTime To { get; private set; }
    }

    public abstract class DateSelectionProvider
    {
        public abstract DateTime SelectDate();
        public abstract DateTimeRange SelectDateRange();
    }

    public abstract class ShellNotificationProvider
    {
        public abstract void GiveWarning(string message, string title);
        /// <summary>
        /// Returns the raw DialogResult, while GetConfirmation reduces its answer to a bool.
        /// </summary>
        public abstract DialogResult GiveYesNoWarning(string message, string title);
        public abstract bool GetConfirmation(string question, string title);
        public abstract void GiveInformation(string message, string title);
    }

    public abstract class OptionsProvider
    {
        public abstract void EditColumns();
        public abstract void EditUserPreferences();
        public abstract void EditServerSettings();
        public abstract void EditAutoText();
    }

    public abstract class ServerSettingProvider
    {
        public abstract DialogResult ShowServerSettingDialog();
    }

    public abstract class PrintProvider
    {
        /// <summary>
        /// One overload for each entry kind, each taking the names of the fields to print.
        /// </summary>
        public abstract void PrintMemoStyle(List<TimeEntry> timeEntries, PrinterSettings settings, IList<string> fields);
        public abstract void PrintMemoStyle(List<CostRecovery> costRecoveries, PrinterSettings settings, IList<string> fields);
    }

    public abstract class SetupProvider
    {
        public abstract bool IsClearSettingsRequested { get; }
        public abstract void ClearServerSettings();
        public abstract void SetupLaServerSettings();
    }

    public abstract class ConfigurationProvider
    {
        public abstract string ColumnSettingsPath { get; }
        public abstract string CostRecoveryColumnSettingsPath { get; }
        public abstract List<Column> GetColumns(Columns parent);
        public abstract List<Column> GetColumns(List<Column> colList, string path);
        public abstract Version GetColoumnsVersion(string path);
        public abstract void DeleteColumnsFile(string path);
        public abstract void SaveColumns();
        public abstract void SaveColumns(Columns columns, string path);
        public abstract List<AutoText> LoadAutoText();
        public abstract void SaveAutoText(List<AutoText> items);
        public abstract ServerSettings GetServerSettings();
        public abstract void SaveServerSettings(ServerSettings serverSettings);
        public abstract UserSettings LoadUserSettings();
        public abstract void SaveUserSettings();
        /// <summary>
        /// Worksheets are stored per user as a plain list of staff ids.
        /// </summary>
        public abstract List<int> LoadWorksheets(int userId);
        public abstract void SaveWorksheets(int staffId, List<int> worksheetStaffIds);
    }

    public abstract class DataProvider
    {
        public abstract string DatabasePath { get; }
        /// <summary>
        /// The new() constraint lets an implementation create each T itself while reading stored
        /// rows.
        /// </summary>
        public abstract List<T> Fetch<T>() where T : new();
        public abstract void Save<T>(T obj) where T : new();
        public abstract void Delete<T>(T obj) where T : new();
        public abstract void ClearDatabase();
        public abstract void InitialiseDatabase();
        public abstract void BackupDatabase();
        /// <summary>
        /// Returns the commands of a named resource as separate strings, in the form
        /// ExecuteSqlCommands takes.
        /// </summary>
        public abstract string[] GetSqlCommands(string resourceName);
        public abstract void ExecuteSqlCommands(string[] commands);
    }
}
