/*
 * Opens the find dialogs for tasks and payment methods, the date and range pickers, the server
 * settings dialog and the auto-text editor, then prints what each returns or what the
 * configuration provider holds afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.Providers;
using Application = Leap.Timesheet.ObjectModel.Application;
using OptionsProvider = Leap.Timesheet.Providers.OptionsProvider;
using ServerSettingProvider = Leap.Timesheet.Providers.ServerSettingProvider;
using Task = Leap.Timesheet.ObjectModel.Task;

namespace Leap.Timesheet.Example
{
    static partial class Program
    {
        /// <summary>find-task [SEARCH]: Cancel keeps the first time entry's task.</summary>
        static void find_task(string[] args)
        {
            // The first time entry supplies both the matter passed to FindTask and the current
            // task; with no time entries the index throws.
            Task current = Data.TimeEntries[0].Task;
            Task task = new DialogFindProvider().FindTask(Data.TimeEntries[0].Matter, current, Arg(args, 0));
            // The result is compared with ==, so getting the current task back prints it as kept
            // instead of as a new choice.
            Console.WriteLine(task == current ? "(kept " + current.Code + ")" : task.Code + " " + task.Description);
        }

        /// <summary>find-payment-method [SEARCH]</summary>
        static void find_payment_method(string[] args)
        {
            PaymentMethod method = new DialogFindProvider().FindPaymentMethod(Arg(args, 0));
            Console.WriteLine(method == null ? "(no payment method)" : method.Id + " " + method.MethodTypeName);
        }

        /// <summary>select-date: Cancel gives DateTime.MinValue.</summary>
        static void select_date(string[] args)
        {
            DateTime date = new DialogDateSelectionProvider().SelectDate();
            Console.WriteLine(date == DateTime.MinValue ? "(no date)" : date.ToString("yyyy-MM-dd"));
        }

        /// <summary>select-range: Cancel gives null.</summary>
        static void select_range(string[] args)
        {
            DateTimeRange range = new DialogDateSelectionProvider().SelectDateRange();
            Console.WriteLine(range == null ? "(no range)" : range.From.ToString("yyyy-MM-dd") + " to " + range.To.ToString("yyyy-MM-dd"));
        }

        /// <summary>server-settings: edits, tests and saves the two server addresses.</summary>
        static void server_settings(string[] args)
        {
            Console.WriteLine(new ServerSettingProvider().ShowServerSettingDialog());
            // Settings are read back from the configuration provider rather than from
            // Application.ServerSettings, showing what was stored.
            ServerSettings saved = Application.Instance.ConfigurationProvider.GetServerSettings();
            Console.WriteLine(saved == null ? "(nothing saved)" : "Saved: " + saved.Address + " " + saved.TimesheetServer.Address);
        }

        /// <summary>auto-text: edits the saved auto-text entries, two to start with.</summary>
        static void auto_text(string[] args)
        {
            Application app = Application.Instance;
            // When nothing is stored, the null from LoadAutoText is replaced by two starting
            // entries held only in memory until the dialog saves.
            app.AutoTextCollection = new AutoTextCollection(app.ConfigurationProvider.LoadAutoText() ?? new List<AutoText>
            {
                new AutoText { Key = "att", Text = "Attending" },
                new AutoText { Key = "tel", Text = "Telephone attendance" }
            });
            app.OptionsProvider.EditAutoText();
            // AutoTextDialog saves only on OK, so after Cancel this prints the earlier stored
            // list, or "(nothing saved)" if there was none.
            List<AutoText> saved = app.ConfigurationProvider.LoadAutoText();
            Console.WriteLine(saved == null ? "(nothing saved)" : "Saved: " + string.Join(", ", saved.Select(a => a.Key + "=" + a.Text)));
        }
    }
}
