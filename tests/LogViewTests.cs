/*
 * Opens the diagnostics window for real and reaches its private controls and methods by
 * reflection, so the field names used here must match those in LogView. xUnit builds a new
 * instance for each test. The constructor therefore sets up a fresh data folder, server settings
 * pointing at an unreachable port and a data provider before every test, and Dispose frees any
 * window left open. Much of the window's work runs on later messages or in the background. For
 * that reason the helpers pump the message loop with DoEvents after showing the window, after
 * switching tabs and while long tasks run.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.ObjectModel.DataObjects.Server;
using ServerStandIn;
using Xunit;
using Application = Leap.Timesheet.ObjectModel.Application;
using LtsDataProvider = Leap.Timesheet.Providers.LtsDataProvider;

namespace Leap.Timesheet.Providers.Tests
{
    /// <summary>
    /// Each tab of the diagnostics window, driven through its own controls.
    /// </summary>
    public class LogViewTests : IDisposable
    {
        /// <summary>
        /// Port 1 on the loopback address is expected never to answer, so every server check
        /// against it fails.
        /// </summary>
        const string Unreachable = "http://127.0.0.1:1/";
        readonly Application _app = Application.Instance;
        readonly string _folder;
        LogView _view;

        public LogViewTests()
        {
            // Keeps the folder path so that LogPath and the backup and export checks can find
            // files in it.
            _folder = Ui.NewDataFolder();
            // The versions list and the folder icon are read relative to the current directory.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Ui.ReadAppConfigAgain();
            _app.LaDataProvider = new LaDataProvider();
            _app.LtsDataProvider = new LtsDataProvider();
            _app.ServerSettings = new ServerSettings { Address = Unreachable + "la", TimesheetServer = new TimesheetServer { Address = Unreachable + "lts" } };
            // A SqlCe data provider is set because the system test and the data analyser query its
            // database.
            _app.DataProvider = new SqlCeDataProvider();
        }

        public void Dispose()
        {
            if (_view != null) _view.Dispose();
        }

        /// <summary>
        /// Reads a private instance field of the window by name. A wrong name makes GetField return
        /// null, so the call throws NullReferenceException rather than failing an assertion.
        /// </summary>
        T Get<T>(string field)
        {
            return (T)typeof(LogView).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_view);
        }

        /// <summary>
        /// DoEvents lets the messages queued by Show be handled before the test reads any control.
        /// </summary>
        void Open()
        {
            _view = new LogView();
            _view.Show();
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Setting SelectedTab raises the tab change. Pumping afterwards lets any handler that
        /// fills the page finish.
        /// </summary>
        void OnTab(string page)
        {
            Get<TabControl>("tabControl1").SelectedTab = Get<TabPage>(page);
            System.Windows.Forms.Application.DoEvents();
        }

        void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        /// <summary>
        /// Pumps messages every 20 ms for at most 1500 rounds, about 30 seconds, and stops as soon
        /// as done is true. The final assert fails the test on timeout.
        /// </summary>
        static void PumpUntil(Func<bool> done)
        {
            for (int i = 0; i < 1500 && !done(); i++)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        string[] LogMessages()
        {
            // Each row is bound to a LogItem, so the message comes from DataBoundItem and not from
            // the cell text.
            return Get<DataGridView>("dgvLogs").Rows.Cast<DataGridViewRow>().Select(r => ((LogItem)r.DataBoundItem).Message).ToArray();
        }

        string LogPath
        {
            get { return Path.Combine(_folder, "Timesheet_log.txt"); }
        }

        [Fact]
        public void LogListFiltersByTypeAndDatesAndShowsTheItem()
        {
            // Written through LogHelper into the new data folder's log before the window opens, so
            // the first load sees all three.
            LogHelper.LogInfo("one");
            LogHelper.LogWarning("two");
            LogHelper.LogError("three", new InvalidOperationException("bad", new IOException("disk")));
            Open();
            OnTab("tabPgLogMessages");
            Assert.Equal(new[] { "one", "two", "three" }, LogMessages());

            var types = Get<ComboBox>("comBxLogType");
            // Entry counts expected for each item of the type box, in order; index 0 lists all
            // three entries.
            var expected = new[] { 3, 1, 0, 1, 1, 0 };
            for (int i = 0; i < types.Items.Count; i++)
            {
                types.SelectedIndex = i;
                Assert.Equal(expected[i], LogMessages().Length);
            }

            types.SelectedItem = "ERROR";
            var grid = Get<DataGridView>("dgvLogs");
            // Selecting a row fills the detail boxes, including the exception message and its
            // inner exception's message.
            grid.Rows[0].Selected = true;
            Assert.Equal("three", Get<TextBox>("txtbxMsg").Text);
            Assert.Equal("bad", Get<TextBox>("txtbxExceptionMsg").Text);
            Assert.Equal("disk", Get<TextBox>("txtbxInnerExcepMsg").Text);

            types.SelectedIndex = 0;
            grid.Rows[0].Selected = true;
            Assert.Equal("one", Get<TextBox>("txtbxMsg").Text);
            Assert.Equal("", Get<TextBox>("txtbxExceptionMsg").Text);
            Assert.Equal("", Get<TextBox>("txtbxInnerExcepMsg").Text);
            var from = Get<DateTimePicker>("dateTimePickerFrom");
            // All three entries were written today, so a from date of tomorrow hides them and a
            // from date of yesterday shows them again.
            from.Value = DateTime.Today.AddDays(1);
            Assert.Empty(LogMessages());
            from.Value = DateTime.Today.AddDays(-1);
            Assert.Equal(3, LogMessages().Length);
        }

        [Fact]
        public void ClearRemovesTheChosenDatesOrAllAndRefreshRereads()
        {
            // With no log file yet, clearing by dates writes an empty log.
            Open();
            OnTab("tabPgMaintenance");
            Click("btnClear");
            // Clear works even when no log exists yet: the file is then created and holds a Log
            // with no items.
            Assert.Empty(XmlHelper.Deserialize<Log>(LogHelper.Read(LogPath)).LogItems);
            // The view is disposed here so that the next Open creates a fresh one that reads the
            // rewritten file. Dispose in the fixture then frees the second view.
            _view.Dispose();

            var old = new LogItem { DateTime = "2020-01-01T10:00:00", Type = "INFO", Message = "old" };
            // Written straight to the file with a past timestamp, so a date range can pick it out
            // from the entry logged now.
            LogHelper.Write(LogPath, Path.Combine(_folder, "Temp_log.txt"), XmlHelper.Serialize(new Log { LogItems = new[] { old } }));
            LogHelper.LogInfo("new");
            Open();

            OnTab("tabPgMaintenance");
            Get<DateTimePicker>("datetimeClearFrom").Value = new DateTime(2020, 1, 1);
            Get<DateTimePicker>("datetimeClearTo").Value = new DateTime(2020, 1, 2);
            // Only entries dated within the chosen range are removed, and both the file and the
            // grid reflect the result.
            Click("btnClear");
            Assert.Equal(new[] { "new" }, XmlHelper.Deserialize<Log>(LogHelper.Read(LogPath)).LogItems.Select(i => i.Message));
            Assert.Equal(new[] { "new" }, LogMessages());

            LogHelper.LogInfo("later");
            OnTab("tabPgLogMessages");
            Get<RadioButton>("radBtnShowAllLogs").Checked = true;
            // Refresh rereads the file, so the entry logged after opening appears after "new".
            Click("btnRefresh");
            Assert.Equal(new[] { "new", "later" }, LogMessages());

            OnTab("tabPgMaintenance");
            Get<CheckBox>("chBxClearAll").Checked = true;
            // With the clear-all box checked the dates are ignored and everything is removed.
            Click("btnClear");
            Assert.Empty(XmlHelper.Deserialize<Log>(LogHelper.Read(LogPath)).LogItems);
            Assert.Empty(LogMessages());

            Get<CheckBox>("chBxClearAll").Checked = false;
            // Clearing an already empty log leaves it empty, and the window stays open.
            Click("btnClear");
            Assert.Empty(XmlHelper.Deserialize<Log>(LogHelper.Read(LogPath)).LogItems);
            Assert.True(_view.Visible);
        }

        [Fact]
        public void SessionMessagesAreListedAndExported()
        {
            // ReportStatusList lives on the shared Application, so a unique mark tells this test's
            // messages apart from earlier ones.
            string mark = Guid.NewGuid().ToString("N");
            _app.ReportStatus("first " + mark);
            _app.ReportStatus("last " + mark);
            Open();
            var grid = Get<DataGridView>("dgvSessionMessage");
            OnTab("tabPgSessionMessage");
            // On opening the tab, the last row is already selected.
            Assert.Equal(new[] { grid.RowCount - 1 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
            Click("btnSessionMessageRefresh");

            var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
            Assert.Equal(_app.ReportStatusList.Count, rows.Count);
            Assert.Equal("last " + mark, ((LogItem)rows.Last().DataBoundItem).Message);
            Assert.Equal(new[] { rows.Last() }, grid.SelectedRows.Cast<DataGridViewRow>());
            // After refresh the grid lists every status message, and the newest is both selected
            // and current.
            Assert.Equal(rows.Count - 1, grid.CurrentCell.RowIndex);

            string file = Path.Combine(_folder, "session.xml");
            Ui.WhenShown<Form>(dialog =>
            {
                // The handler finds the save dialog's empty plain ComboBox, types the file path
                // into it and presses Save. The exact type check leaves out ComboBox subclasses.
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = file;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            }, "DialogForm");
            Click("btnExport");
            var exported = XmlHelper.GetXmlConfiguration<LogItem[]>(file);
            // Only the last two exported items are checked, because the list may hold messages
            // from other tests.
            Assert.Equal(new[] { "first " + mark, "last " + mark }, exported.Skip(exported.Length - 2).Select(i => i.Message));
        }

        [Fact]
        public void ConnectionShowsWhichServerAnswersAndTheConnectionIds()
        {
            // Set on the shared LogOnManager before opening so the connection tab shows them;
            // finally resets both to 0 for other tests.
            _app.LogOnManager.ConnectionId = 12;
            _app.LogOnManager.LtsConnectionId = 34;
            Open();
            OnTab("tabPgConnection");
            // With both servers at the unreachable port, the label reads Disconnected.
            Assert.Equal("Disconnected", Get<Label>("lbConn").Text);
            Assert.Equal("12", Get<Label>("lbLacConnId").Text);
            Assert.Equal("34", Get<Label>("lbPtsConnId").Text);

            // Port 0 gives a free port, which is released before StandInServer takes it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var standIn = new StandInServer();
            standIn.Start(new Uri(server).Port);
            try
            {
                _app.ServerSettings.TimesheetServer.Address = server + "lts";
                Click("btnConnRefresh");
                // Only the timesheet server address points at StandInServer, so the label names
                // that server.
                Assert.Equal("Connected to Portable Timesheet Server", Get<Label>("lbConn").Text);

                _app.ServerSettings.Address = server + "la";
                Click("btnConnRefresh");
                // With both addresses answering, the label names the accounting server, so that
                // server's check takes precedence.
                Assert.Equal("Connected to LEAP Accounting Server", Get<Label>("lbConn").Text);
            }
            finally
            {
                standIn.Stop();
                _app.LogOnManager.ConnectionId = 0;
                _app.LogOnManager.LtsConnectionId = 0;
            }
        }

        [Fact]
        public void VersionsShowTheProgramTheSystemAndTheLibrariesBesideIt()
        {
            Open();
            Assert.Equal(System.Windows.Forms.Application.ProductVersion, Get<Label>("lbTSVersionData").Text);
            Assert.Equal(Environment.OSVersion.ToString(), Get<Label>("lbOSVersionData").Text);
            // Maps each listed library name to the version in the second column, skipping the
            // grid's new-row placeholder.
            var versions = Get<DataGridView>("dgvVersions").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .ToDictionary(r => (string)r.Cells[0].Value, r => (string)r.Cells[1].Value);
            Assert.Equal(typeof(LogView).Assembly.GetName().Version.ToString(), versions["Leap.Timesheet.Providers"]);
        }

        [Fact]
        public void SystemTestFillsOneRowPerCheckAndGivesTheButtonBack()
        {
            _app.DataProvider.InitialiseDatabase();
            Open();
            OnTab("tabPgConnection");
            var button = Get<Button>("btnSystemTest");
            Click("btnSystemTest");
            // The button is disabled while the checks run and enabled again when they end, so its
            // state marks completion.
            PumpUntil(() => button.Enabled);

            var rows = Get<DataGridView>("dgvSystemTest").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .OrderBy(r => (int)r.Cells[0].Value).ToList();
            Assert.Equal(new[] { "False", "True", "True" }, rows.Select(r => (string)r.Cells[4].Value));
            // The first check fails against the unreachable address, which appears in its detail
            // column. The passing second check has an empty detail.
            Assert.Contains("127.0.0.1:1", (string)rows[0].Cells[5].Value);
            Assert.Equal("", (string)rows[1].Cells[5].Value);
        }

        [Fact]
        public void DataAnalyserAsksThePasswordThenQueriesTheChosenDatabase()
        {
            var provider = (SqlCeDataProvider)_app.DataProvider;
            provider.InitialiseDatabase();
            // The backup is taken before the firm is saved, so only the current database holds
            // firm 101.
            provider.BackupDatabase();
            provider.Save(new Firm { FirmCode = 101 });
            Open();

            var keys = typeof(LogView).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance);
            // ProcessDialogKey is not public, so it is invoked by reflection. Ctrl+Shift+L brings
            // up the data analyser tab.
            keys.Invoke(_view, new object[] { Keys.Control | Keys.Shift | Keys.L });
            System.Windows.Forms.Application.DoEvents();
            Assert.Same(Get<TabPage>("tabPgDataAnalyser"), Get<TabControl>("tabControl1").SelectedTab);

            var password = Get<TextBox>("tbPassword");
            password.Text = "wrong";
            Click("btnLogin");
            // A wrong entry leaves the password box showing.
            Assert.True(password.Visible);
            password.Text = "Password_Placeholder ";
            // Enter acts like the login button here, and the box hides once the entry is accepted.
            keys.Invoke(_view, new object[] { Keys.Enter });
            Assert.False(password.Visible);

            var folders = Get<TreeView>("twFolders");
            // The tree lists the current database first, then the single backup folder that
            // BackupDatabase created in the data folder.
            Assert.Equal(new[] { "Current", Path.GetFileName(Directory.GetDirectories(_folder, "Backup*").Single()) },
                folders.Nodes.Cast<TreeNode>().Select(n => n.Text));

            var query = Get<TextBox>("tbQuery");
            var result = Get<DataGridView>("dgwResult");
            var display = Get<TextBox>("tbDisplay");
            query.Text = "SELECT FirmCode FROM Firm";
            Click("btnQuery");
            // The query runs without blocking, and the result grid becomes visible only when its
            // rows are ready.
            PumpUntil(() => result.Visible);
            Assert.Equal(101, Convert.ToInt32(((DataTable)result.DataSource).Rows.Cast<DataRow>().Single()[0]));

            folders.SelectedNode = folders.Nodes[1];
            Click("btnQuery");
            PumpUntil(() => result.Visible);
            // With the backup node selected, the same query runs against the backup, which holds
            // no firm rows.
            Assert.Empty(((DataTable)result.DataSource).Rows);

            query.Text = "SELECT * FROM Nowhere";
            Click("btnQuery");
            PumpUntil(() => display.Visible && Get<Button>("btnQuery").Visible);
            // A failing query shows its error text, which names the missing table, and brings the
            // Query button back.
            Assert.Contains("Nowhere", display.Text);

            // A recursive count that runs long enough to be cancelled while it is still going.
            query.Text = "WITH RECURSIVE c(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM c WHERE x < 5000000) SELECT count(*) FROM c";
            Click("btnQuery");
            Assert.True(Get<Button>("btnCancel").Visible);
            Click("btnCancel");
            // Cancelling shows a message, leaves an empty result and restores the Query button.
            Assert.Equal("Query has been cancelled", display.Text);
            Assert.Empty(((DataTable)result.DataSource).Rows);
            Assert.True(Get<Button>("btnQuery").Visible);

            Click("btnClose");
            System.Windows.Forms.Application.DoEvents();
            var tabs = Get<TabControl>("tabControl1");
            Assert.True(_view.Visible);
            // The close button removes the analyser tab and returns to the first tab without
            // closing the window.
            Assert.DoesNotContain(Get<TabPage>("tabPgDataAnalyser"), tabs.TabPages.Cast<TabPage>());
            Assert.Same(tabs.TabPages[0], tabs.SelectedTab);

            // A query that ends after the window was closed has no window left to show its result.
            _view.Close();
            typeof(LogView).GetField("_sqlQuery", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_view, "SELECT 1");
            // Runs ExecuteQuery directly after the window has closed; the test passes only if this
            // throws nothing.
            typeof(LogView).GetMethod("ExecuteQuery", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_view, null);
        }
    }
}
