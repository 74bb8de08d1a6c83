/*
 * Drives the find, date, server-settings and auto-text dialogs through their named controls while
 * the provider methods that open them run, and checks what those methods return and what they
 * save. Each handler given to Ui.WhenShown reads or changes the dialog and then closes it, either
 * by clicking a button or by setting DialogResult. The provider call that follows the handler is
 * the one that shows the dialog. All tests share the Application.Instance singleton, so each test
 * first resets the lists, settings or data folder it relies on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;
using ServerStandIn;
using Xunit;
using Application = Leap.Timesheet.ObjectModel.Application;
using Task = Leap.Timesheet.ObjectModel.Task;

namespace Leap.Timesheet.Providers.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Shared by every test here and by LogViewTests, so a test must not count on values
        /// another test left behind.
        /// </summary>
        private static readonly Application App = Application.Instance;

        /// <summary>
        /// Gives each row's Text in display order. Handlers copy it into a local so the test can
        /// assert on it after the dialog has closed.
        /// </summary>
        private static List<string> Rows(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
        }

        [Fact]
        public void FindTask_FiltersOnCodeOrDescriptionAndCancelKeepsTheCurrentTask()
        {
            // Matching ignores case and looks at both the code and the description. "Cor" hits
            // CORR by its code and PER through "Recording" in its description, while ATT matches
            // neither, so the list is CORR then PER.
            var att = new Task { Id = 1, Code = "ATT", Description = "Attendance" };
            var corr = new Task { Id = 2, Code = "CORR", Description = "Correspondence" };
            var per = new Task { Id = 3, Code = "PER", Description = "Recording documents" };
            App.Tasks.Clear();
            foreach (Task t in new[] { att, corr, per }) App.Tasks.Add(t);
            var provider = new DialogFindProvider();
            var listed = new List<string>();

            // "cor" is in CORR's code and in PER's description.
            Ui.WhenShown<FindTaskDialog>(d =>
            {
                var list = Ui.Find<ListView>(d, "lvwTasks");
                listed = Rows(list);
                // Items[1] is PER in that two-row list, so FindTask must return the selected row
                // and not the first match.
                list.Items[1].Selected = true;
                Ui.Find<Button>(d, "btnOK").PerformClick();
            });
            Assert.Same(per, provider.FindTask("Cor"));
            Assert.Equal(new[] { "CORR", "PER" }, listed);

            // The reused dialog starts again from the new search, whose first match is selected.
            Ui.WhenShown<FindTaskDialog>(d =>
            {
                listed = Rows(Ui.Find<ListView>(d, "lvwTasks"));
                d.DialogResult = DialogResult.OK;
            });
            // With the search given as the second argument, "attend" matches only the description
            // "Attendance".
            Assert.Same(att, provider.FindTask(null, "attend"));
            Assert.Equal(new[] { "ATT" }, listed);

            Ui.WhenShown<FindTaskDialog>(d =>
            {
                listed = Rows(Ui.Find<ListView>(d, "lvwTasks"));
                Ui.Find<Button>(d, "btnCancel").PerformClick();
            });
            // An empty search lists every task. The task passed as corr is what Cancel hands back.
            Assert.Same(corr, provider.FindTask(null, corr, ""));
            Assert.Equal(new[] { "ATT", "CORR", "PER" }, listed);

            // Typing narrows the list; nothing matched and OK can't be pressed, so Task.Empty.
            bool okEnabled = true;
            Ui.WhenShown<FindTaskDialog>(d =>
            {
                Ui.Find<TextBox>(d, "txtFind").Text = "zzz";
                listed = Rows(Ui.Find<ListView>(d, "lvwTasks"));
                okEnabled = Ui.Find<Button>(d, "btnOK").Enabled;
                // Forcing OK while the list is empty shows what the provider returns when nothing
                // is selected.
                d.DialogResult = DialogResult.OK;
            });
            Assert.Same(Task.Empty, provider.FindTask());
            Assert.Empty(listed);
            Assert.False(okEnabled);
        }

        [Fact]
        public void FindPaymentMethod_FiltersOnTheNameAndCancelGivesNull()
        {
            // Every name contains a "c" in some case, so the search "C" lists all three in
            // insertion order and Items[2] is Cash.
            var cheque = new PaymentMethod { Id = 1, MethodTypeName = "Cheque" };
            var card = new PaymentMethod { Id = 2, MethodTypeName = "Credit Card" };
            var cash = new PaymentMethod { Id = 3, MethodTypeName = "Cash" };
            App.PaymentMethods.Clear();
            foreach (PaymentMethod m in new[] { cheque, card, cash }) App.PaymentMethods.Add(m);
            var provider = new DialogFindProvider();
            var listed = new List<string>();

            Ui.WhenShown<FindPaymentMethodDialog>(d =>
            {
                var list = Ui.Find<ListView>(d, "lvwMethods");
                listed = Rows(list);
                list.Items[2].Selected = true;
                Ui.Find<Button>(d, "btnOK").PerformClick();
            });
            Assert.Same(cash, provider.FindPaymentMethod("C"));
            Assert.Equal(new[] { "Cheque", "Credit Card", "Cash" }, listed);

            Ui.WhenShown<FindPaymentMethodDialog>(d =>
            {
                listed = Rows(Ui.Find<ListView>(d, "lvwMethods"));
                Ui.Find<Button>(d, "btnCancel").PerformClick();
            });
            // Only "Credit Card" contains "card". Unlike FindTask, Cancel here gives null rather
            // than a current value.
            Assert.Null(provider.FindPaymentMethod("card"));
            Assert.Equal(new[] { "Credit Card" }, listed);
        }

        [Fact]
        public void SelectDateAndRange_GiveTheChosenDatesOrTheCancelValues()
        {
            var provider = new DialogDateSelectionProvider();
            var day = new DateTime(2024, 3, 5);

            Ui.WhenShown<SelectDateDialog>(d =>
            {
                // The picker holds a time of day, yet SelectDate returns the bare date, so the
                // time part is dropped.
                Ui.Find<DateTimePicker>(d, "dtpDate").Value = day.AddHours(10);
                Ui.Find<Button>(d, "btnOK").PerformClick();
            });
            Assert.Equal(day, provider.SelectDate());

            Ui.WhenShown<SelectDateDialog>(d => Ui.Find<Button>(d, "btnCancel").PerformClick());
            // Cancel is reported as DateTime.MinValue, so callers must test for that value.
            Assert.Equal(DateTime.MinValue, provider.SelectDate());

            // A to date before the from date disables OK until it is put right.
            bool okWhileReversed = true;
            Ui.WhenShown<SelectRangeDialog>(d =>
            {
                Ui.Find<DateTimePicker>(d, "dtpFrom").Value = day;
                Ui.Find<DateTimePicker>(d, "dtpTo").Value = day.AddDays(-1);
                okWhileReversed = Ui.Find<Button>(d, "btnOK").Enabled;
                // The to date six days on at 15:00 comes back as the day plus six with no time,
                // trimmed the same way as SelectDate.
                Ui.Find<DateTimePicker>(d, "dtpTo").Value = day.AddDays(6).AddHours(15);
                Ui.Find<Button>(d, "btnOK").PerformClick();
            });
            DateTimeRange range = provider.SelectDateRange();
            Assert.False(okWhileReversed);
            Assert.Equal(day, range.From);
            Assert.Equal(day.AddDays(6), range.To);

            Ui.WhenShown<SelectRangeDialog>(d => Ui.Find<Button>(d, "btnCancel").PerformClick());
            // Cancelling the range dialog gives null instead of a range.
            Assert.Null(provider.SelectDateRange());
        }

        [Fact]
        public void ServerSettings_TestsEachAddressAndSavesBothOnOkOnly()
        {
            // The settings file is written into a fresh data folder, so later reads through
            // configuration see only what this test saved.
            Ui.NewDataFolder();
            var configuration = new XmlConfigurationProvider();
            App.ConfigurationProvider = configuration;
            Ui.ReadAppConfigAgain();
            App.LaDataProvider = new LaDataProvider();
            App.LtsDataProvider = new LtsDataProvider();
            // Both starting addresses use port 1 on the loopback address, which the assertions
            // expect to fail. FirmCode is set so the test can check that it survives the save
            // unchanged.
            App.ServerSettings = new ServerSettings { Address = "http://127.0.0.1:1/la", FirmCode = "1001", TimesheetServer = new TimesheetServer { Address = "http://127.0.0.1:1/lts" } };

            // Listening on port 0 makes the system pick a free port. The listener is stopped at
            // once so StandInServer can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new StandInServer();
            server.Start(port);
            string la = "http://127.0.0.1:" + port + "/la";
            string lts = "http://127.0.0.1:" + port + "/lts";
            var shown = new List<string>();
            // The server is stopped in finally, so an exception from the dialog does not leave the
            // port bound.
            try
            {
                // Opened from the options; the unreachable addresses fail, the stand-in's answer.
                Ui.WhenShown<ServerPreferencesDialog>(d =>
                {
                    // The boxes start with the current App.ServerSettings addresses. Each test
                    // button writes its result into the matching status label, which is read right
                    // after the click.
                    shown.Add(Ui.Find<TextBox>(d, "txtLaAddress").Text);
                    shown.Add(Ui.Find<TextBox>(d, "txtLtsAddress").Text);
                    foreach (string which in new[] { "La", "Lts" })
                    {
                        Ui.Find<Button>(d, "btnTest" + which).PerformClick();
                        shown.Add(Ui.Find<Label>(d, "lbl" + which + "Status").Text);
                    }
                    Ui.Find<TextBox>(d, "txtLaAddress").Text = la;
                    // The trailing space must not reach the saved address; the assertions below
                    // expect lts without it.
                    Ui.Find<TextBox>(d, "txtLtsAddress").Text = lts + " ";
                    foreach (string which in new[] { "La", "Lts" })
                    {
                        Ui.Find<Button>(d, "btnTest" + which).PerformClick();
                        shown.Add(Ui.Find<Label>(d, "lbl" + which + "Status").Text);
                    }
                    Ui.Find<Button>(d, "btnOK").PerformClick();
                });
                // Opened through the options provider. OK there both applies the new addresses to
                // App.ServerSettings and writes them to the configuration file.
                new OptionsProvider().EditServerSettings();
            }
            finally
            {
                server.Stop();
            }
            // Order in shown: the two starting addresses, the two failures against port 1, then
            // the two successes against StandInServer.
            Assert.Equal(new[] { "http://127.0.0.1:1/la", "http://127.0.0.1:1/lts", "Connection failed", "Connection failed", "Connection succeeded", "Connection succeeded" }, shown);
            ServerSettings saved = configuration.GetServerSettings();
            Assert.Equal(la, saved.Address);
            Assert.Equal(lts, saved.TimesheetServer.Address);
            Assert.Equal("1001", saved.FirmCode);
            Assert.Equal(lts, App.ServerSettings.TimesheetServer.Address);

            // Cancel from the server setting provider leaves the settings and the file alone.
            Ui.WhenShown<ServerPreferencesDialog>(d =>
            {
                Ui.Find<TextBox>(d, "txtLaAddress").Text = "http://127.0.0.1:2/la";
                Ui.Find<Button>(d, "btnCancel").PerformClick();
            });
            // ShowServerSettingDialog hands back the dialog's result, so the caller sees Cancel as
            // DialogResult.Cancel.
            Assert.Equal(DialogResult.Cancel, new ServerSettingProvider().ShowServerSettingDialog());
            Assert.Equal(la, App.ServerSettings.Address);
            Assert.Equal(la, configuration.GetServerSettings().Address);
        }

        [Fact]
        public void AutoText_AddsChangesAndRemovesThenSavesOnOkOnly()
        {
            Ui.NewDataFolder();
            var configuration = new XmlConfigurationProvider();
            App.ConfigurationProvider = configuration;
            // Three entries in a set order. The indices used in the handler below are positions in
            // this list: 1 is tel and 2 is ltr.
            App.AutoTextCollection = new AutoTextCollection(new List<AutoText>
            {
                new AutoText { Key = "att", Text = "Attending" },
                new AutoText { Key = "tel", Text = "Telephone" },
                new AutoText { Key = "ltr", Text = "Letter" }
            });
            var states = new List<bool>();

            Ui.WhenShown<AutoTextDialog>(d =>
            {
                var list = Ui.Find<ListView>(d, "lvwAutoText");
                var key = Ui.Find<TextBox>(d, "txtKey");
                var text = Ui.Find<TextBox>(d, "txtText");
                // Selecting a row copies its key and text into the edit boxes, which the first
                // state records as true.
                list.Items[1].Selected = true;
                states.Add(key.Text == "tel" && text.Text == "Telephone");
                text.Text = "Telephone attendance";
                Ui.Find<Button>(d, "btnUpdate").PerformClick();
                // A key already used by another entry can be neither added nor given to this one.
                key.Text = "ATT";
                // ATT differs from att only in case, so both buttons being disabled shows that
                // keys are compared without regard to case. The second state records false.
                states.Add(Ui.Find<Button>(d, "btnAdd").Enabled || Ui.Find<Button>(d, "btnUpdate").Enabled);
                list.Items[2].Selected = true;
                Ui.Find<Button>(d, "btnRemove").PerformClick();
                key.Text = "perl";
                text.Text = "Perusal";
                // The new entry goes at the end, after att and tel, as expected shows; ltr has
                // already been removed.
                Ui.Find<Button>(d, "btnAdd").PerformClick();
                Ui.Find<Button>(d, "btnOK").PerformClick();
            });
            new OptionsProvider().EditAutoText();

            Assert.Equal(new[] { true, false }, states);
            var expected = new[] { "att=Attending", "tel=Telephone attendance", "perl=Perusal" };
            // After OK, both the file read back through LoadAutoText and the in-memory collection
            // must hold the edited list.
            Assert.Equal(expected, configuration.LoadAutoText().Select(a => a.Key + "=" + a.Text));
            Assert.Equal(expected, App.AutoTextCollection.Items.Select(a => a.Key + "=" + a.Text));

            Ui.WhenShown<AutoTextDialog>(d =>
            {
                var list = Ui.Find<ListView>(d, "lvwAutoText");
                list.Items[0].Selected = true;
                Ui.Find<TextBox>(d, "txtText").Text = "Changed";
                Ui.Find<Button>(d, "btnUpdate").PerformClick();
                Ui.Find<Button>(d, "btnRemove").PerformClick();
                // Cancel must discard both the Update and the Remove, so the file and the
                // collection still equal expected.
                Ui.Find<Button>(d, "btnCancel").PerformClick();
            });
            new OptionsProvider().EditAutoText();
            Assert.Equal(expected, configuration.LoadAutoText().Select(a => a.Key + "=" + a.Text));
            Assert.Equal(expected, App.AutoTextCollection.Items.Select(a => a.Key + "=" + a.Text));
        }
    }
}
