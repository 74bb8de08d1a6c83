/*
 * Runs single console jobs against the timesheet providers: notification boxes, the find dialogs
 * for matters and staff, the column and preference editors, the configuration provider's save and
 * load calls, memo-style printing and the clearing of server settings. Each job takes the
 * arguments left after the job name and reads missing ones through Arg as empty strings. It works
 * on the Application singleton and on the Data that Main loaded before calling it, and prints its
 * result as one console line.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.Providers;
using Application = Leap.Timesheet.ObjectModel.Application;
using OptionsProvider = Leap.Timesheet.Providers.OptionsProvider;
using PrintProvider = Leap.Timesheet.Providers.PrintProvider;
using SetupProvider = Leap.Timesheet.Providers.SetupProvider;

namespace Leap.Timesheet.Example
{
    static partial class Program
    {
        /// <summary>notify warning|yesno|confirm|info MESSAGE</summary>
        static void notify(string[] args)
        {
            // Any first argument other than the three named, including a missing one, falls to the
            // information box; only yesno and confirm print what the provider returns.
            var provider = Application.Instance.NotificationProvider;
            string message = Arg(args, 1);
            switch (Arg(args, 0))
            {
                case "warning": provider.GiveWarning(message, "Warning"); break;
                case "yesno": Console.WriteLine(provider.GiveYesNoWarning(message, "Warning")); break;
                case "confirm": Console.WriteLine(provider.GetConfirmation(message, "Confirm")); break;
                default: provider.GiveInformation(message, "Information"); break;
            }
        }

        static void Print(Matter matter)
        {
            // Null and the Matter.Empty instance print the same placeholder, so an empty result
            // reads alike either way.
            Console.WriteLine(matter == null || matter == Matter.Empty ? "(no matter)" : matter.FileNumber + " " + matter.ClientName + " " + matter.ShortDescription);
        }

        /// <summary>find-matter [SEARCH]; with "row", Cancel keeps the first time entry's matter.</summary>
        static void find_matter(string[] args)
        {
            // The row option marks the grid as selected and makes the first time entry the active
            // row before the dialog opens; it needs at least one time entry, or the index throws
            // ArgumentOutOfRangeException.
            if (Arg(args, 1) == "row")
            {
                Application.Instance.ViewGrid.IsSelected = true;
                Application.Instance.ActiveRow = Data.TimeEntries[0];
            }
            Print(new DialogFindProvider().FindMatter(Arg(args, 0)));
        }

        /// <summary>find-staff [exclude]: with "exclude" the first staff member has a worksheet.</summary>
        static void find_staff(string[] args)
        {
            bool exclude = Arg(args, 0) == "exclude";
            // Before the search the first staff member is added to the worksheet list and
            // FindStaff gets true; without the option the list is left unchanged.
            if (exclude) Application.Instance.Worksheets.WorksheetStaffMembers.Add(Data.Staff[0]);
            Staff staff = new DialogFindProvider().FindStaff(exclude);
            Console.WriteLine(staff == null ? "(no staff)" : staff.Initials + " " + staff.FullName);
        }

        /// <summary>
        /// The column set ends up holding the saved columns or, when none were saved, four defaults
        /// of width 80: MatterNumber, DateStart, Description and Value. The saved list must not be
        /// null, since foreach throws on it.
        /// </summary>
        static void LoadColumns(Columns columns, List<Column> saved)
        {
            columns.Clear();
            foreach (Column column in saved) columns.Add(column);
            if (columns.Count == 0)
                foreach (string key in new[] { "MatterNumber", "DateStart", "Description", "Value" })
                    columns.Add(ColumnSource.GetColumn(columns, key, 80));
        }

        /// <summary>edit-columns [cost]: the time-entry columns, or those of the Cost Recoveries view.</summary>
        static void edit_columns(string[] args)
        {
            Application app = Application.Instance;
            var configuration = app.ConfigurationProvider;
            // Both sets are filled before the editor opens, the cost-recovery one from its own
            // settings path, so either can be printed afterwards.
            LoadColumns(app.Columns, configuration.GetColumns(app.Columns));
            LoadColumns(app.CostRecoveryColumns, configuration.GetColumns(ColumnSource.GetAllCostRecoveryColumns(app.CostRecoveryColumns), configuration.CostRecoveryColumnSettingsPath));
            Columns columns = app.Columns;
            if (Arg(args, 0) == "cost")
            {
                // First throws InvalidOperationException when no view has that name; the option
                // also switches which set is printed after the editor closes.
                app.Views.ViewSelected = app.Views.First(v => v.Name == "Cost Recoveries");
                columns = app.CostRecoveryColumns;
            }
            app.OptionsProvider.EditColumns();
            foreach (Column column in columns)
                Console.WriteLine(column.Key + " " + column.Width + (column.HighlightWhenEntered ? " highlighted" : ""));
        }

        static void user_preferences(string[] args)
        {
            Application app = Application.Instance;
            // Stored user settings load first, or defaults when none are stored, and the columns
            // are filled so the Value column can be looked up after the editor closes.
            app.UserSettings = app.ConfigurationProvider.LoadUserSettings() ?? new UserSettings();
            LoadColumns(app.Columns, app.ConfigurationProvider.GetColumns(app.Columns));
            app.OptionsProvider.EditUserPreferences();
            Column value = app.Columns.FindByName("Value");
            // The read-only state is printed only when a Value column exists; download days come
            // from app.UserSettings as it stands after the editor.
            Console.WriteLine((value == null ? "" : "Value read only: " + value.IsReadOnly + ", ") + "download days: " + app.UserSettings.DownloadDays);
        }

        /// <summary>local-settings: saves and reads back auto text, server settings, user settings and worksheets.</summary>
        static void local_settings(string[] args)
        {
            var configuration = Application.Instance.ConfigurationProvider;
            // Each store is written and then read back, so the console shows what the
            // configuration provider returns rather than what it was handed.
            configuration.SaveAutoText(new List<AutoText> { new AutoText { Key = "att", Text = "Attending" }, new AutoText { Key = "tel", Text = "Telephone attendance" } });
            Console.WriteLine("Auto text: " + string.Join(", ", configuration.LoadAutoText().Select(a => a.Key + "=" + a.Text)));
            configuration.SaveServerSettings(Application.Instance.ServerSettings);
            Console.WriteLine("Server: " + configuration.GetServerSettings().Address);
            Application.Instance.UserSettings = configuration.LoadUserSettings() ?? new UserSettings();
            configuration.SaveUserSettings();
            // ActiveUser is the first staff member set by Main, so this and the worksheet calls
            // below need a non-empty staff list.
            Console.WriteLine("User settings of " + Application.Instance.ActiveUser.Id + ": download days " + configuration.LoadUserSettings().DownloadDays);
            configuration.SaveWorksheets(Application.Instance.ActiveUser.Id, Data.Staff.Select(s => s.Id).ToList());
            Console.WriteLine("Worksheets: " + string.Join(", ", configuration.LoadWorksheets(Application.Instance.ActiveUser.Id)));
            try
            {
                // User id 0 is asked for to show the ConfigurationException path; other exception
                // types are not caught here.
                configuration.LoadWorksheets(0);
            }
            catch (ConfigurationException ex)
            {
                Console.WriteLine("No user: " + ex.Message);
            }
        }

        /// <summary>print time|cost [PRINTER]: one page an entry, with every field of the set.</summary>
        static void print(string[] args)
        {
            // The printer is the second argument when one is given, else "PDF"; the length check
            // is used because Arg would give an empty name.
            var settings = new PrinterSettings { PrinterName = args.Length > 1 ? args[1] : "PDF" };
            if (Arg(args, 0) == "cost")
                new PrintProvider().PrintMemoStyle(Data.CostRecoveries, settings, ColumnSource.CostRecoveryKeys);
            else
                new PrintProvider().PrintMemoStyle(Data.TimeEntries, settings, ColumnSource.TimeEntryKeys);
            Console.WriteLine("Printed on " + settings.PrinterName);
        }

        static void clear_settings(string[] args)
        {
            new SetupProvider().ClearServerSettings();
            // Reports whether the server settings file still exists and what address the in-memory
            // settings hold, with "(none)" for a null address.
            Console.WriteLine("Settings file left: " + System.IO.File.Exists(Application.Instance.ServerSettingsPath) + ", address: " + (Application.Instance.ServerSettings.Address ?? "(none)"));
        }
    }
}
