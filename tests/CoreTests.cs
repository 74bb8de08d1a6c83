/*
 * Drives the providers' WinForms dialogs and the XML settings store end to end, and checks what
 * they return and what they leave in Application.Instance. Each dialog test hands Ui.WhenShown a
 * callback that reads the dialog's named controls, sets them and clicks a button, and only then
 * calls the provider that shows the dialog, so the callback is ready before the dialog opens.
 * Every test works on the one shared Application object, so each first clears or replaces the
 * staff, matters, columns, user, settings or configuration provider it depends on. The settings
 * tests call Ui.NewDataFolder first, and one of them expects the user settings file inside the
 * folder it returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;
using Xunit;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Providers.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Held in a static field, so every test reads and changes the same singleton; nothing here
        /// resets it between tests, which is why each test sets up the parts it asserts on.
        /// </summary>
        private static readonly Application App = Application.Instance;

        /// <summary>
        /// Replaces the application's staff list with three members, initials AB, CD and EF with
        /// Ids 1 to 3, and returns them in that order so a test can pick one by index and compare
        /// it by reference with Assert.Same.
        /// </summary>
        private static Staff[] SetUpStaff()
        {
            var staff = new[]
            {
                new Staff { Id = 1, Initials = "AB", Username = "abrown" },
                new Staff { Id = 2, Initials = "CD", Username = "cdavis" },
                new Staff { Id = 3, Initials = "EF", Username = "efox" }
            };
            App.StaffMembers.Clear();
            foreach (Staff s in staff) App.StaffMembers.Add(s);
            return staff;
        }

        /// <summary>
        /// Clicks the button with the text on Mono's message box.
        /// </summary>
        private static void AnswerMessageBox(string button, List<Form> owners)
        {
            // Must be called once for each box, before the provider call that shows it; each box's
            // owner is appended to owners so the caller can check them all afterwards.
            Ui.WhenShown<Form>(box =>
            {
                owners.Add(box.Owner);
                // Ampersands are dropped so a caption with a mnemonic such as &Yes still matches
                // Yes; Single fails the test when no button, or more than one, has that text.
                box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button).PerformClick();
            }, "MessageBoxForm");
        }

        [Fact]
        public void MessageBoxes_AreOwnedByTheMainFormAndGiveTheAnswer()
        {
            var provider = new MessageBoxNotificationProvider();
            var owners = new List<Form>();
            using (var main = new Form())
            {
                main.Show();
                // The provider is expected to use App.MainForm as the owner of every box, which is
                // checked against main at the end.
                App.MainForm = main;

                // Five boxes in all, each answered by the call just before it: OK, No, Yes, No and
                // OK. GiveYesNoWarning passes the DialogResult on, while GetConfirmation turns Yes
                // into true and No into false.
                AnswerMessageBox("OK", owners);
                provider.GiveWarning("Careful", "Warning");
                AnswerMessageBox("No", owners);
                Assert.Equal(DialogResult.No, provider.GiveYesNoWarning("Delete?", "Warning"));
                AnswerMessageBox("Yes", owners);
                Assert.True(provider.GetConfirmation("Sure?", "Confirm"));
                AnswerMessageBox("No", owners);
                Assert.False(provider.GetConfirmation("Sure?", "Confirm"));
                AnswerMessageBox("OK", owners);
                provider.GiveInformation("Done", "Information");

                // Cleared before main is disposed at the end of the using block, so the shared
                // Application does not keep a disposed form for later tests.
                App.MainForm = null;
                // One owner per box shows that every callback ran, and all five owners must be
                // main.
                Assert.Equal(5, owners.Count);
                Assert.All(owners, o => Assert.Same(main, o));
            }
        }

        [Fact]
        public void FindMatter_SearchesTheFourColumnsAndOkOrCancelDecideTheMatter()
        {
            var smith = new Matter { FileNumber = "2024/001", ClientName = "SMITHJ", ClientLongName = "John Smith", ShortDescription = "Purchase", IsActive = true };
            var acme = new Matter { FileNumber = "2024/002", ClientName = "ACME", ClientLongName = "Acme Pty Ltd", ShortDescription = "Lease review", IsActive = true };
            // The list is replaced with two active matters and one inactive one, 2019/117.
            App.Matters.Clear();
            App.Matters.Add(smith);
            App.Matters.Add(acme);
            App.Matters.Add(new Matter { FileNumber = "2019/117", ClientName = "ACMEOLD", IsActive = false });
            var provider = new DialogFindProvider();
            // Stays -1 until a callback stores the grid's row count, so a callback that never ran
            // fails the row assertions.
            int rows = -1;

            Ui.WhenShown<FindMatterDialog>(d =>
            {
                var grid = Ui.Find<DataGridView>(d, "dataGridView1");
                rows = grid.Rows.Count;
                // Selecting the only row and pressing OK makes FindMatter return that row's
                // matter, checked by reference as acme.
                grid.Rows[0].Selected = true;
                Ui.Find<Button>(d, "btnOK").PerformClick();
            });
            // lease matches only Acme's short description, Lease review, so matching ignores case
            // and the grid holds one row.
            Assert.Same(acme, provider.FindMatter("lease"));
            Assert.Equal(1, rows);

            // Cancel without a search: the active row's matter, or the empty matter.
            Ui.WhenShown<FindMatterDialog>(d =>
            {
                rows = Ui.Find<DataGridView>(d, "dataGridView1").Rows.Count;
                Ui.Find<Button>(d, "btnCancel").PerformClick();
            });
            // Set after the callback is armed but before the call. With the view grid selected and
            // an active row for smith, Cancel gives back smith.
            App.ViewGrid.IsSelected = true;
            App.ActiveRow = new TimeEntry { Matter = smith };
            Assert.Same(smith, provider.FindMatter());
            // With no search text, the grid lists two of the three matters.
            Assert.Equal(2, rows);

            Ui.WhenShown<FindMatterDialog>(d => Ui.Find<Button>(d, "btnCancel").PerformClick());
            // With no view grid selection and no active row, Cancel gives Matter.Empty, even
            // though john would match John Smith's long name.
            App.ViewGrid.IsSelected = false;
            App.ActiveRow = null;
            Assert.Same(Matter.Empty, provider.FindMatter("john"));
        }

        /// <summary>
        /// Runs the action once, after the dialog's message loop has run for the given time.
        /// </summary>
        private static void After(int milliseconds, Action action)
        {
            // Timer is the Windows Forms timer, whose Tick is raised by the message loop of the
            // thread that started it, so the action runs on the UI thread among the open dialog's
            // messages.
            var timer = new Timer { Interval = milliseconds };
            timer.Tick += (s, e) =>
            {
                // Stopping first makes the timer fire only once; disposing it inside its own
                // handler frees it without the caller keeping a reference.
                timer.Stop();
                timer.Dispose();
                action();
            };
            timer.Start();
        }

        /// <summary>
        /// Delivers Return to the control as the message loop does: pre-processing first, then
        /// the control's own window procedure when it takes the key as input.
        /// </summary>
        private static void PressReturn(Control control)
        {
            // Reading Handle creates the control's window if it does not exist yet, so the message
            // always has a target.
            var message = Message.Create(control.Handle, 0x100, (IntPtr)Keys.Return, IntPtr.Zero);
            // PreProcessMessage returns true when the key was handled as a command or dialog key,
            // for example by the form. Only when it returns false does the control's WndProc get
            // the message, and WndProc is protected, so it is reached by reflection. Invoke
            // receives a boxed copy of the Message struct, so any Result set on it is not read
            // back.
            if (!control.PreProcessMessage(ref message))
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { message });
        }

        [Fact]
        public void FindMatter_TypingThenPauseSearchesAndReturnTakesTheChosenRow()
        {
            // Three NORTHCO matters and one SOUTHCO, all active; northSale is the second NORTHCO
            // matter added.
            var northSale = new Matter { FileNumber = "2024/011", ClientName = "NORTHCO", ShortDescription = "Sale", IsActive = true };
            App.Matters.Clear();
            App.Matters.Add(new Matter { FileNumber = "2024/010", ClientName = "NORTHCO", ShortDescription = "Lease", IsActive = true });
            App.Matters.Add(northSale);
            App.Matters.Add(new Matter { FileNumber = "2024/012", ClientName = "NORTHCO", ShortDescription = "Will", IsActive = true });
            App.Matters.Add(new Matter { FileNumber = "2024/013", ClientName = "SOUTHCO", IsActive = true });
            var rows = new List<int>();
            // Starts true, so the assertion fails unless the callback saw OK disabled.
            bool okAfterNewSearch = true;

            Ui.WhenShown<FindMatterDialog>(d =>
            {
                var find = Ui.Find<TextBox>(d, "txtFind");
                var grid = Ui.Find<DataGridView>(d, "dataGridView1");
                // The search text passed in, south, is replaced at once by empty text; only the
                // pauses that follow decide what the grid shows.
                find.Text = "";
                // Each step waits 600 ms, long enough for the pause after typing to run the
                // search, as the recorded counts show: 4 rows for the empty text, then 3 for
                // north.
                After(600, () =>
                {
                    rows.Add(grid.Rows.Count);
                    find.Text = "north";
                    After(600, () =>
                    {
                        rows.Add(grid.Rows.Count);
                        okAfterNewSearch = Ui.Find<Button>(d, "btnOK").Enabled;
                        // Guarded so that a grid with fewer than two rows does not throw inside
                        // the timer tick; the assertion on the row counts reports that case
                        // instead.
                        if (grid.Rows.Count > 1)
                        {
                            grid.Focus();
                            // Row 1 is the second row, which is northSale when the rows keep the
                            // order the matters were added in; Return must close the dialog with
                            // that row's matter.
                            grid.CurrentCell = grid.Rows[1].Cells[0];
                            PressReturn(grid);
                        }
                        // Closes the dialog if Return did not, so the provider call returns and
                        // the test ends.
                        After(600, () => { if (d.Visible) d.Close(); });
                    });
                });
            });
            Matter chosen = new DialogFindProvider().FindMatter("south");
            Assert.Equal(new[] { 4, 3 }, rows);
            // The first search's row is no longer chosen once the list is refilled.
            Assert.False(okAfterNewSearch);
            Assert.Same(northSale, chosen);
        }

        [Fact]
        public void FindStaff_ListsStaffLessTheWorksheetStaffWhenAsked()
        {
            // staff[0], AB, is put on the worksheet.
            Staff[] staff = SetUpStaff();
            App.Worksheets.WorksheetStaffMembers.Clear();
            App.Worksheets.WorksheetStaffMembers.Add(staff[0]);
            var provider = new DialogFindProvider();
            var listed = new List<string>();

            Ui.WhenShown<FindStaffDialog>(d =>
            {
                var list = Ui.Find<ListView>(d, "lvwStaffMembers");
                listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                // Once AB is left out, Items[1] is the second listed member, EF, so OK returns
                // staff[2].
                list.Items[1].Selected = true;
                Ui.Find<Button>(d, "btnOK").PerformClick();
            });
            // FindStaff(true) leaves out worksheet staff, so only CD and EF are listed.
            Assert.Same(staff[2], provider.FindStaff(true));
            Assert.Equal(new[] { "CD", "EF" }, listed);

            Ui.WhenShown<FindStaffDialog>(d =>
            {
                listed = Ui.Find<ListView>(d, "lvwStaffMembers").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                Ui.Find<Button>(d, "btnCancel").PerformClick();
            });
            // The call without an argument lists all three, AB included, and Cancel gives null.
            Assert.Null(provider.FindStaff());
            Assert.Equal(new[] { "AB", "CD", "EF" }, listed);
        }

        private static void EditColumnsInDialog()
        {
            // Starting from MatterNumber, DateStart and Value shown: btnLeft moves Description
            // from the hidden list to the end of the shown list, and btnUp lifts Value above
            // DateStart. That gives MatterNumber, Value, DateStart, Description, and the highlight
            // box is ticked while Value is selected, so only Value is highlighted.
            Ui.WhenShown<EditColumnsDialog>(d =>
            {
                var hidden = Ui.Find<ListBox>(d, "lbNonSelectedColumns");
                var visible = Ui.Find<ListBox>(d, "lbSelectedColumns");
                hidden.SelectedItem = "Description";
                Ui.Find<Button>(d, "btnLeft").PerformClick();
                visible.SelectedItem = "Value";
                Ui.Find<Button>(d, "btnUp").PerformClick();
                Ui.Find<CheckBox>(d, "cbFieldHighlight").Checked = true;
                Ui.Find<Button>(d, "btnOkay").PerformClick();
            });
        }

        [Fact]
        public void EditColumns_MovesOrdersAndHighlightsThenSavesTheColumnsOfTheSelectedView()
        {
            Ui.NewDataFolder();
            var configuration = new XmlConfigurationProvider();
            App.ConfigurationProvider = configuration;
            // Both sets get the same three columns at width 100, so one dialog script gives the
            // same result for either view.
            foreach (Columns set in new Columns[] { App.Columns, App.CostRecoveryColumns })
            {
                set.Clear();
                foreach (string key in new[] { "MatterNumber", "DateStart", "Value" })
                    set.Add(ColumnSource.GetColumn(set, key, 100));
            }

            // With no view selected, EditColumns edits App.Columns; choosing the Cost Recoveries
            // view makes it edit App.CostRecoveryColumns instead.
            App.Views.ViewSelected = null;
            EditColumnsInDialog();
            new OptionsProvider().EditColumns();

            var expected = new[] { "MatterNumber", "Value", "DateStart", "Description" };
            Assert.Equal(expected, App.Columns.VisibleColumns);
            // Read back from the saved settings, not from memory: Value keeps width 100 and its
            // highlight, while Description, added by the dialog, gets width 80.
            List<Column> saved = configuration.GetColumns(new Columns());
            Assert.Equal(expected, saved.Select(c => c.Key));
            Assert.True(saved[1].HighlightWhenEntered);
            Assert.Equal(100, saved[1].Width);
            Assert.Equal(80, saved[3].Width);
            // The saved column settings carry the running product version.
            Assert.Equal(new Version(System.Windows.Forms.Application.ProductVersion), configuration.GetColoumnsVersion(configuration.ColumnSettingsPath));

            App.Views.ViewSelected = App.Views.First(v => v.Name == "Cost Recoveries");
            EditColumnsInDialog();
            new OptionsProvider().EditColumns();
            // Reset so later tests see no view selected.
            App.Views.ViewSelected = null;

            Assert.Equal(expected, App.CostRecoveryColumns.VisibleColumns);
            // Cost recovery columns are saved to their own settings path and read back against the
            // full set of cost recovery columns.
            List<Column> savedCost = configuration.GetColumns(ColumnSource.GetAllCostRecoveryColumns(new CostRecoveryColumns()), configuration.CostRecoveryColumnSettingsPath);
            Assert.Equal(expected, savedCost.Select(c => c.Key));
            Assert.True(savedCost[1].HighlightWhenEntered);
            Assert.True(App.CostRecoveryColumns.IsCostRecoveryColumnsLoaded);
        }

        [Fact]
        public void EditUserPreferences_SavesTheSettingsAndMakesValueReadOnly()
        {
            string folder = Ui.NewDataFolder();
            App.ConfigurationProvider = new XmlConfigurationProvider();
            // Id 42 names the settings file, userSettings42.xml, that is expected in the folder
            // Ui.NewDataFolder returned.
            App.ActiveUser = new Staff { Id = 42 };
            App.UserSettings = new UserSettings();
            App.Columns.Clear();
            App.Columns.Add(ColumnSource.GetColumn(App.Columns, "Value", 80));

            Ui.WhenShown<UserPreferencesDialog>(d =>
            {
                Ui.Find<CheckBox>(d, "cBxAmountReadOnly").Checked = true;
                Ui.Find<CheckBox>(d, "cbSingleActiveTimer").Checked = true;
                Ui.Find<RadioButton>(d, "radBtnEverything").Checked = true;
                Ui.Find<Button>(d, "btnOK").PerformClick();
            });
            new OptionsProvider().EditUserPreferences();

            // Ticking the amount read-only box marks the in-memory Value column read-only, not
            // only the saved setting.
            Assert.True(App.Columns.FindByName("Value").IsReadOnly);
            Assert.True(File.Exists(Path.Combine(folder, "userSettings42.xml")));
            UserSettings saved = App.ConfigurationProvider.LoadUserSettings();
            Assert.True(saved.AmountColumnReadOnly);
            Assert.True(saved.SingleActive);
            Assert.Equal(0, saved.DownloadDays);
        }

        [Fact]
        public void XmlConfiguration_RoundTripsEachSettingWithItsNullAndErrorPaths()
        {
            Ui.NewDataFolder();
            var provider = new XmlConfigurationProvider();
            App.ConfigurationProvider = provider;

            // Each store gives null before anything is saved, then returns what was saved.
            Assert.Null(provider.LoadAutoText());
            provider.SaveAutoText(new List<AutoText> { new AutoText { Key = "att", Text = "Attending" }, new AutoText { Key = "tel", Text = "Telephone" } });
            Assert.Equal(new[] { "att", "tel" }, provider.LoadAutoText().Select(a => a.Key));

            Assert.Null(provider.GetServerSettings());
            provider.SaveServerSettings(new ServerSettings { Address = "http://127.0.0.1:8080/la", FirmCode = "F1", TimesheetServer = new TimesheetServer { Address = "http://127.0.0.1:8080/lts" } });
            ServerSettings server = provider.GetServerSettings();
            Assert.Equal("F1", server.FirmCode);
            Assert.Equal("http://127.0.0.1:8080/lts", server.TimesheetServer.Address);

            // With no active user, loading throws ConfigurationException while saving returns
            // without throwing; for user 5, loading gives null until that user's settings are
            // saved.
            App.ActiveUser = null;
            Assert.Throws<ConfigurationException>(() => provider.LoadUserSettings());
            provider.SaveUserSettings();
            App.ActiveUser = new Staff { Id = 5 };
            Assert.Null(provider.LoadUserSettings());
            App.UserSettings = new UserSettings { CacheDays = 12 };
            provider.SaveUserSettings();
            Assert.Equal(12, provider.LoadUserSettings().CacheDays);

            // Worksheet id 0 is refused on load with ConfigurationException, but saving under 0
            // does not throw; under 5 the ids come back in saved order, duplicates kept.
            Assert.Throws<ConfigurationException>(() => provider.LoadWorksheets(0));
            Assert.Null(provider.LoadWorksheets(5));
            provider.SaveWorksheets(0, new List<int> { 1 });
            provider.SaveWorksheets(5, new List<int> { 3, 1, 3 });
            Assert.Equal(new[] { 3, 1, 3 }, provider.LoadWorksheets(5));
        }

        [Fact]
        public void ClearServerSettings_DeletesTheFileAndClearsTheSettings()
        {
            Ui.NewDataFolder();
            App.ServerSettings = new ServerSettings { Address = "http://127.0.0.1:8080/la", FirmCode = "F1" };
            new XmlConfigurationProvider().SaveServerSettings(App.ServerSettings);

            // Deletes the file at App.ServerSettingsPath and empties Address and FirmCode while
            // keeping the ServerSettings object, which the assertions below dereference.
            new SetupProvider().ClearServerSettings();

            Assert.False(File.Exists(App.ServerSettingsPath));
            Assert.Null(App.ServerSettings.Address);
            Assert.Null(App.ServerSettings.FirmCode);
        }
    }
}
