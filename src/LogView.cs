/*
 * Drives a diagnostics dialog with several tabs: version details, a filterable view of the XML log
 * file, the session's status messages, log clearing, connection status with system tests, and a
 * hidden data-analyser page. The log is read from disk into _log, and Filter copies the matching
 * items into _filteredLogItems, which BindLogToGrid then shows. The data analyser moves through
 * the DAStates values, and UpdateDisplay turns each state into control visibility. A query runs on
 * a worker thread and hands its result back to the UI thread through Invoke and NotifyLoaded.
 * System tests report back through ReceiveTestResult, which counts completions so that the Test
 * button is re-enabled only after the last result arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.SqlCeDataAccess;
using Leap.Timesheet.SystemTest;
using Microsoft.Win32;
using Application = Leap.Timesheet.ObjectModel.Application;
using Timer = System.Windows.Forms.Timer;

namespace Leap.Timesheet.Providers
{
  public partial class LogView : Form
  {
    /// <summary>
    /// Used for all four date pickers, so log and clear ranges are entered day-first.
    /// </summary>
    private const string DATE_FORMAT = "dd/MM/yyyy";

    /// <summary>
    /// Both paths are handed together to LogHelper.Write when the log is rewritten; only _logPath
    /// is read back.
    /// </summary>
    private readonly string _logPath = GeneralUtilities.ApplicationDataDirectory + "\\Timesheet_log.txt";
    private readonly string _tempLogPath = GeneralUtilities.ApplicationDataDirectory + "\\Temp_log.txt";

    /// <summary>
    /// Holds the whole deserialised log; Filter and ClearLogItemsByDate both work from it rather
    /// than from the grid's list.
    /// </summary>
    private Log _log = new Log();
    /// <summary>
    /// The list the log grid is bound to; it is cleared and refilled in place by Filter.
    /// </summary>
    private List<LogItem> _filteredLogItems = new List<LogItem>();

    /// <summary>
    /// Compared against LogType.ALL.ToString(), so its initial value selects the no-type-filter
    /// branch in Filter.
    /// </summary>
    private string _logTypeFilter = "ALL";
    /// <summary>
    /// Setting comBxLogType.SelectedIndex in Initialise raises SelectedIndexChanged once; this flag
    /// lets the handler ignore that first call.
    /// </summary>
    private bool _firstTime = true;

    /// <summary>
    /// Set while a query runs, so StopLoading can abort it; NotifyLoaded and StopLoading set it
    /// back to null.
    /// </summary>
    private Thread _loadDataThread;
    /// <summary>
    /// The query text and the data folder are copied into fields before the worker starts, so
    /// ExecuteQuery never reads controls off the UI thread.
    /// </summary>
    private string _sqlQuery = String.Empty;
    private string _selectedDataFile;
    private DAStates _daStates;
    private DataTable _queriedData;
    private string _sqlErrorMessage;

    /// <summary>
    /// Both counters are written by btnSystemTest_Click; _testCount is also incremented from
    /// ReceiveTestResult, possibly on other threads.
    /// </summary>
    private int _testCount;
    private int _totalTest;

    public LogView()
    {
      InitializeComponent();
      Initialise();
    }

    private void Initialise()
    {
      //Load Software Version information
      PopulateSoftwareVersion();

      dateTimePickerFrom.Format = DateTimePickerFormat.Custom;
      dateTimePickerFrom.CustomFormat = DATE_FORMAT;

      dateTimePickerTo.Format = DateTimePickerFormat.Custom;
      dateTimePickerTo.CustomFormat = DATE_FORMAT;

      datetimeClearFrom.Format = DateTimePickerFormat.Custom;
      datetimeClearFrom.CustomFormat = DATE_FORMAT;

      datetimeClearTo.Format = DateTimePickerFormat.Custom;
      datetimeClearTo.CustomFormat = DATE_FORMAT;

      // Raises SelectedIndexChanged, which is skipped because _firstTime is still true.
      comBxLogType.SelectedIndex = 0;

      LoadConnectionStatus();

      // Keeps the analyser page hidden; ProcessDialogKey adds it back on Ctrl+Shift+L.
      tabControl1.TabPages.Remove(tabPgDataAnalyser);

      // Loads the whole log unfiltered into the grid on open.
      RefreshData();

      // Sets up the empty test grid so its columns exist before any test is run.
      BuildTestTable();
    }

    private void LoadConnectionStatus()
    {
      try
      {
        ServerStatus srvSt = Application.Instance.ServerDetector.ServerStatus;
        // Any status other than the two named ones, including unknown values, is shown as
        // disconnected.
        if (srvSt == ServerStatus.Available)
        {
          lbConn.Text = "Connected to LEAP Accounting Server";
        }
        else if (srvSt == ServerStatus.LtsAvailable)
        {
          lbConn.Text = "Connected to Portable Timesheet Server";
        }
        else
        {
          lbConn.Text = "Disconnected";
        }

        LogOnManager lm = Application.Instance.LogOnManager;
        lbLacConnId.Text = lm.ConnectionId.ToString();
        lbPtsConnId.Text = lm.LtsConnectionId.ToString();
      }
      catch (Exception ex)
      {
        // Failures here only leave the labels at their previous text, so opening the dialog does
        // not fail.
        LogHelper.LogError("LoadConnectionStatus() - Unable to update connection status display", ex);
      }
    }

    protected override bool ProcessDialogKey(Keys keyData)
    {
      if (keyData == (Keys.L | Keys.Shift | Keys.Control))
      {
        tabControl1.TabPages.Add(tabPgDataAnalyser);
        // The newly added page is last in the collection, so the last index selects it.
        tabControl1.SelectedIndex = tabControl1.TabPages.Count - 1;
      }

      // Enter submits the password only while the analyser shows its login state.
      if (_daStates == DAStates.Login)
      {
        if (keyData == Keys.Enter)
        {
          Login();

          // Returns without calling the base method, so the form's own dialog handling of Enter
          // does not run after Login.
          return false;
        }
      }

      return base.ProcessDialogKey(keyData);
    }

    private void RefreshData()
    {
      // UpdateLog appends to _filteredLogItems, so a caller that reloads must clear that list
      // first, as UpdateDataGridView does.
      UpdateLog();
      BindLogToGrid();
    }

    private void WriteToLog(Log log)
    {
      if (log == null) return;

      var content = XmlHelper.Serialize(log);

      LogHelper.Write(_logPath, _tempLogPath, content);
    }

    private void UpdateLog()
    {
      var logContent = LogHelper.Read(_logPath);

      // A missing or empty file leaves _log and the grid list as they were.
      if (String.IsNullOrEmpty(logContent)) return;

      try
      {
        _log = XmlHelper.Deserialize<Log>(logContent);

        if (_log == null || _log.LogItems == null) return;

        // Appends all items without filtering; date and type filters apply only when Filter runs
        // afterwards.
        _filteredLogItems.AddRange(_log.LogItems);
      }
      catch (Exception e)
      {
        // A malformed file is logged and the earlier grid contents stay in place.
        LogHelper.LogError("Error occured while deserialising Log.", e);
      }
    }

    private void BindLogToGrid()
    {
      if (_filteredLogItems == null) return;

      // A fresh BindingSource on each call makes the grid re-read the list after it has been
      // refilled in place.
      var source = new BindingSource();
      source.DataSource = _filteredLogItems;
      dgvLogs.DataSource = source;
      dgvLogs.Invalidate();
    }

    private void dgvLogs_SelectionChanged(object sender, EventArgs e)
    {
      // SelectionChanged also fires when the selection is cleared, for example on rebinding, so an
      // empty selection is ignored.
      if (dgvLogs.SelectedRows.Count == 0) return;

      var item = (LogItem) dgvLogs.SelectedRows[0].DataBoundItem;

      UpdateLogItemDetails(item);
    }

    private void dgvLogs_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      // A negative row index means the column header was clicked.
      if (e.RowIndex < 0) return;

      var item = (LogItem) dgvLogs.Rows[e.RowIndex].DataBoundItem;

      if (item == null) return;

      UpdateLogItemDetails(item);
    }

    private void UpdateLogItemDetails(LogItem item)
    {
      DateTime dateTime;
      // An unparsable date leaves the date and time boxes showing the previously selected item's
      // values.
      if (DateTime.TryParse(item.DateTime, out dateTime))
      {
        txtbxDate.Text = String.Format("{0:dd/MM/yyyy}", dateTime);
        txtbxTime.Text = String.Format("{0:HH:mm:ss}", dateTime);
      }

      txtbxType.Text = item.Type;
      txtbxMsg.Text = item.Message;
      // Exception fields are blanked first so that an item without an exception does not keep the
      // previous item's details.
      txtbxExceptionMsg.Text = txtbxExceptionType.Text = txtbxStackTrace.Text = String.Empty;
      txtbxInnerExceType.Text = txtbxInnerExcepMsg.Text = String.Empty;

      if (item.LogException != null)
      {
        txtbxExceptionMsg.Text = item.LogException.Message;
        txtbxExceptionType.Text = item.LogException.Type;
        txtbxStackTrace.Text = item.LogException.StackTrace;

        if (item.LogException.LogInnerException != null)
        {
          txtbxInnerExceType.Text = item.LogException.LogInnerException.Type;
          txtbxInnerExcepMsg.Text = item.LogException.LogInnerException.Message;
        }
      }
    }

    private void comBxLogType_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (_firstTime)
      {
        _firstTime = false;
        return;
      }

      // Whatever the comparison result, the handler goes on to filter again with the current
      // _logTypeFilter.
      if (!_logTypeFilter.Equals(comBxLogType.SelectedText))
      {
        _logTypeFilter = comBxLogType.SelectedItem.ToString();
      }

      Filter();

      BindLogToGrid();
    }

    private void Filter()
    {
      // The lower bound is the From picker's date at midnight, while the upper bound is the To
      // picker's full value including its time of day.
      var startDate = dateTimePickerFrom.Value;
      var endDate = dateTimePickerTo.Value;

      // The list is emptied before the null check, so a missing log leaves the grid bound to an
      // empty list.
      ClearFilteredLogItems();

      if (_log == null || _log.LogItems == null) return;

      if (_logTypeFilter.Equals(LogType.ALL.ToString()))
      {
        foreach (var item in _log.LogItems)
        {
          // With "All" checked, the date pickers are ignored and only the type filter, if any,
          // applies.
          if (radBtnShowAllLogs.Checked)
          {
            _filteredLogItems.Add(item);
          }
          else
          {
            if (item.Date >= startDate.Date && item.Date <= endDate)
              _filteredLogItems.Add(item);
          }
        }
      }
      else
      {
        foreach (var item in _log.LogItems)
        {
          if (radBtnShowAllLogs.Checked)
          {
            // Type matching is an exact, case-sensitive string comparison with the combo box text,
            // for example "ERROR".
            if (item.Type.Equals(_logTypeFilter))
              _filteredLogItems.Add(item);
          }
          else
          {
            if (item.Date >= startDate.Date && item.Date <= endDate && item.Type.Equals(_logTypeFilter))
              _filteredLogItems.Add(item);
          }
        }
      }
    }

    private void ClearFilteredLogItems()
    {
      _filteredLogItems.Clear();
    }

    private void ClearLog()
    {
      _log = new Log();
    }

    /// <summary>
    /// Builds the log that stays after clearing: items dated before the From date or after the To
    /// value are kept. For a range of 01/03 to 05/03, an item from 03/03 is dropped, while items
    /// from 28/02 and 06/03 remain.
    /// </summary>
    private Log ClearLogItemsByDate()
    {
      var startDate = datetimeClearFrom.Value;
      var endDate = datetimeClearTo.Value;

      var log = new Log();

      var listOfLogItems = new List<LogItem>();

      foreach (var item in _log.LogItems)
      {
        if (item.Date < startDate.Date || item.Date > endDate)
        {
          listOfLogItems.Add(item);
        }
      }

      // When nothing is kept, LogItems is left as new Log() sets it.
      if (listOfLogItems.Count > 0)
        log.LogItems = listOfLogItems.ToArray();

      return log;
    }

    /// <summary>
    /// Reloads from disk, so the grid reflects what was just written by btnClear_Click or changed
    /// by other writers.
    /// </summary>
    private void UpdateDataGridView()
    {
      // Clearing both lists before UpdateLog keeps its AddRange from duplicating items.
      ClearLog();
      ClearFilteredLogItems();
      UpdateLog();
      Filter();
      BindLogToGrid();
    }

    private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
    {
      // Editing either date switches the view to date filtering; unchecking the radio button does
      // not refilter because that handler returns early when unchecked.
      radBtnShowAllLogs.Checked = false;
      Filter();
      BindLogToGrid();
    }

    private void dateTimePickerTo_ValueChanged(object sender, EventArgs e)
    {
      radBtnShowAllLogs.Checked = false;
      Filter();
      BindLogToGrid();
    }

    private void radBtnShowAllLogs_CheckedChanged(object sender, EventArgs e)
    {
      // Only the checking transition refilters; unchecking is handled by the date picker that
      // caused it.
      if (!radBtnShowAllLogs.Checked) return;

      Filter();
      BindLogToGrid();
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
      UpdateDataGridView();
    }

    private void btnClear_Click(object sender, EventArgs e)
    {
      Log log;

      // With "All" checked, an empty log is written and every entry is removed, whatever the dates
      // are.
      if (chBxClearAll.Checked)
        log = new Log();
      else
        log = ClearLogItemsByDate();

      // The file is rewritten before UpdateDataGridView reads it back.
      WriteToLog(log);

      UpdateDataGridView();
    }

    private void tabPgSessionMessage_Enter(object sender, EventArgs e)
    {
      // Runs each time the page is entered, so the list is current without pressing Refresh.
      UpdateSessionMessage();
    }

    private void btnSessionMessageRefresh_Click(object sender, EventArgs e)
    {
      UpdateSessionMessage();
    }

    private void UpdateSessionMessage()
    {
      try
      {
        if (Application.Instance.ReportStatusList == null) return;

        var source = new BindingSource();
        source.DataSource = Application.Instance.ReportStatusList;
        dgvSessionMessage.DataSource = source;

        // Scrolls to and selects the last row so the end of the list is visible after binding.
        if (dgvSessionMessage != null && dgvSessionMessage.RowCount > 0)
        {
          dgvSessionMessage.FirstDisplayedScrollingRowIndex = dgvSessionMessage.RowCount - 1;
          dgvSessionMessage.CurrentCell = dgvSessionMessage.Rows[dgvSessionMessage.RowCount - 1].Cells[0];
        }

        dgvSessionMessage.Invalidate();
      }
      catch {}
    }

    private void btnExport_Click(object sender, EventArgs e)
    {
      FileDialog dialog = new SaveFileDialog();
      dialog.DefaultExt = "xml";
      dialog.Filter = "XML File | *.xml";
      var result = dialog.ShowDialog(this);

      if (result != DialogResult.OK) return;

      if (String.IsNullOrEmpty(dialog.FileName)) return;

      // Writes the session message list, not the log file, to the chosen XML file.
      XmlHelper.Serialize(Application.Instance.ReportStatusList, dialog.FileName);
    }

    private void btnConnRefresh_Click(object sender, EventArgs e)
    {
      LoadConnectionStatus();
    }

    private void tabPgDataAnalyser_Enter(object sender, EventArgs e)
    {
      // The designer wires this to the tab control's Selected event, which fires for every page,
      // so only selecting the analyser page continues.
      if (tabControl1.SelectedTab != tabPgDataAnalyser) return;
      try
      {
        tbQuery.Text = String.Empty;
        tbDisplay.ReadOnly = true;

        // Shows whatever state _daStates holds, which is the login layout after btnClose_Click.
        UpdateDisplay();
      }
      catch {}
    }

    private void LoadDataFolders()
    {
      twFolders.Nodes.Clear();

      // Keys are insertion counts starting from 0, so the later loop reads the folders back in the
      // order GetDirectories returned them.
      var list = new SortedDictionary<int, DirectoryInfo>();

      var imageList = new ImageList();
      // The icon path is relative to the current directory; a missing file throws, which Login
      // catches.
      imageList.Images.Add(new Icon("Resources\\FolderIcon.ico"));
      twFolders.ImageList = imageList;

      var directories = Directory.GetDirectories(GeneralUtilities.ApplicationDataDirectory, "Backup*");
      DirectoryInfo dirInfo;

      foreach (var directory in directories)
      {
        // Only Backup* folders that actually contain a data file are offered.
        if (File.Exists(directory + "\\LEAP_Timesheet.sdf"))
        {
          dirInfo = new DirectoryInfo(directory);
          list.Add(list.Count, dirInfo);
        }
      }

      var dfile = GeneralUtilities.ApplicationDataDirectory + "\\LEAP_Timesheet.sdf";
      // Node keys are folder paths and node text is the display name; btnQuery_Click later reads
      // the key of the selected node.
      if (File.Exists(dfile)) twFolders.Nodes.Add(GeneralUtilities.ApplicationDataDirectory, "Current", 0);
      _selectedDataFile = dfile;

      // To display the data backup folders
      for (int i = 0; i < list.Count; i++)
      {
        dirInfo = list[i];
        twFolders.Nodes.Add(dirInfo.FullName, dirInfo.Name, 0);
      }

      if (twFolders.Nodes.Count > 0) twFolders.SelectedNode = twFolders.Nodes[0];
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      // Resetting to Login means the password is asked for again the next time the page is opened.
      _daStates = DAStates.Login;
      UpdateDisplay();
      // Another page is selected before the analyser page is removed.
      tabControl1.SelectedIndex = 0;
      tabControl1.TabPages.Remove(tabPgDataAnalyser);
    }

    private void btnQuery_Click(object sender, EventArgs e)
    {
      tbDisplay.Visible = true;
      dgwResult.Visible = false;

      // An empty query is rejected on the UI thread, and the state stays as it was.
      if (string.IsNullOrEmpty(tbQuery.Text))
      {
        tbDisplay.Text = "Unable to process empty query";
        return;
      }

      // Entering Loading disables the inputs and swaps Query for Cancel, which shares its
      // location, until NotifyLoaded or StopLoading changes the state.
      _daStates = DAStates.Loading;
      tbDisplay.Text = "Start query at " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
      UpdateDisplay();
      _sqlQuery = tbQuery.Text;
      // Without a selected node, the value set by LoadDataFolders is kept.
      if (twFolders != null && twFolders.SelectedNode != null) _selectedDataFile = twFolders.SelectedNode.Name;
      _loadDataThread = new Thread(ExecuteQuery);
      _loadDataThread.Start();
    }

    private void UpdateDisplay()
    {
      // Each case sets the full set of analyser controls, so the layout depends only on the state
      // and not on the previous one.
      switch (_daStates)
      {
        case DAStates.Login:
          lbPassword.Visible = true;
          tbPassword.Visible = true;
          tbPassword.Enabled = true;
          btnLogin.Visible = true;
          btnQuery.Visible = false;
          btnClear.Visible = false;
          twFolders.Visible = false;
          tbQuery.Visible = false;
          btnQuery.Enabled = false;
          btnClear.Enabled = false;
          twFolders.Enabled = false;
          tbQuery.Enabled = false;
          tbDisplay.Visible = false;
          dgwResult.Visible = false;
          btnCancel.Visible = false;
          break;

        case DAStates.Idle:
          lbPassword.Visible = false;
          tbPassword.Visible = false;
          btnLogin.Visible = false;
          btnQuery.Visible = true;
          btnClear.Visible = true;
          twFolders.Visible = true;
          tbQuery.Visible = true;
          btnQuery.Enabled = true;
          btnClear.Enabled = true;
          twFolders.Enabled = true;
          tbQuery.Enabled = true;
          tbDisplay.Visible = true;
          dgwResult.Visible = false;
          btnCancel.Visible = false;
          break;

        case DAStates.Loading:
          lbPassword.Visible = false;
          tbPassword.Visible = false;
          btnLogin.Visible = false;
          btnQuery.Visible = false;
          btnClear.Visible = true;
          twFolders.Visible = true;
          tbQuery.Visible = true;
          btnQuery.Enabled = false;
          btnClear.Enabled = false;
          twFolders.Enabled = false;
          tbQuery.Enabled = false;
          tbDisplay.Visible = true;
          dgwResult.Visible = false;
          btnCancel.Visible = true;
          break;

        case DAStates.Completed:
          lbPassword.Visible = false;
          tbPassword.Visible = false;
          btnLogin.Visible = false;
          btnQuery.Visible = true;
          btnClear.Visible = true;
          twFolders.Visible = true;
          tbQuery.Visible = true;
          btnQuery.Enabled = true;
          btnClear.Enabled = true;
          twFolders.Enabled = true;
          tbQuery.Enabled = true;
          // Completed shows the result grid in place of the text box; dgwResult and tbDisplay
          // occupy the same area.
          tbDisplay.Visible = false;
          dgwResult.Visible = true;
          btnCancel.Visible = false;
          break;
      }
    }

    private void ExecuteQuery()
    {
      bool success;

      try
      {
        // _selectedDataFile holds a folder path at this point, and the data file name is appended
        // to it.
        string connectionString = "Data Source='" + _selectedDataFile + "\\LEAP_Timesheet.sdf'";
        _queriedData = SqlCeHelper.ExecuteSelectQuery(connectionString, _sqlQuery);

        success = true;
      }
      catch (Exception ex)
      {
        // Only the message is kept; NotifyLoaded shows it in the text box.
        _sqlErrorMessage = ex.Message;
        success = false;
      }

      // ExecuteQuery runs on the worker thread started in btnQuery_Click. NotifyLoaded touches
      // controls, so it must be marshalled back to the UI thread here. A form closed while the
      // query ran has nothing left to show the result on.
      try
      {
        Invoke(new Action(() => NotifyLoaded(success)));
      }
      catch (InvalidOperationException) {}
    }

    private void NotifyLoaded(bool bIsSuccessful)
    {
      _loadDataThread = null;

      if (bIsSuccessful)
      {
        // A null result becomes an empty table, so the grid shows no rows instead of keeping the
        // previous result.
        if (_queriedData == null) _queriedData = new DataTable();

        dgwResult.DataSource = _queriedData;

        _daStates = DAStates.Completed;
      }
      else
      {
        tbDisplay.Text = _sqlErrorMessage;

        // After a failure the state returns to Idle, so the error text in tbDisplay stays visible.
        _daStates = DAStates.Idle;
      }
      UpdateDisplay();
    }

    private void btnLogin_Click(object sender, EventArgs e)
    {
      Login();
    }

    private void Login()
    {
      try
      {
        var password = tbPassword.Text;
        // The box is emptied before checking, so a wrong entry is wiped as well.
        tbPassword.Text = string.Empty;

        // Spaces are removed and the comparison uses upper case, so case and spaces in the typed
        // text do not matter.
        if (String.IsNullOrEmpty(password)) password = String.Empty;
        else password = password.Replace(" ", String.Empty);

        // A non-matching password returns silently and the page stays at the login.
        if (password.ToUpper() != "PASSWORD_PLACEHOLDER") return;

        _daStates = DAStates.Idle;

        LoadDataFolders();
        tbQuery.Text = string.Empty;
        tbDisplay.ReadOnly = true;

        UpdateDisplay();

        tbQuery.Focus();
      }
      catch (Exception ex)
      {
        // A failed folder listing leaves the page at the login.
        _daStates = DAStates.Login;
        LogHelper.LogError("Unable to list the data folders.", ex);
      }
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void StopLoading()
    {
      if (_loadDataThread == null)
        return;

      try
      {
        try
        {
          // Abort errors are swallowed; the finally block resets the page whether or not the abort
          // succeeds.
          _loadDataThread.Abort();
        }
        catch (Exception)
        {

        }
      }
      finally
      {
          _loadDataThread = null;
          _daStates = DAStates.Idle;
          tbDisplay.Text = "Query has been cancelled";
          // An empty table replaces any earlier result so the grid is cleared on cancel.
          _queriedData = new DataTable();
          dgwResult.DataSource = _queriedData;

        UpdateDisplay();
      }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      StopLoading();
    }

    private void btnSystemTest_Click(object sender, EventArgs e)
    {
        try
        {
            var systemTest = new SystemTestHelper();
            // The server address is set on the static property before any test is started.
            SystemTestHelper.LACServerIP = Application.Instance.ServerSettings.Address;
            var tests = systemTest.ListOfTest;
            
            // The counter is reset before any test starts so that ReceiveTestResult counts only
            // this run's results.
            _testCount = 0;
            if (tests == null) return;
            _totalTest = tests.Count;

            // Clears the previous run's rows while keeping the same columns.
            BuildTestTable();

            if (_totalTest == 0)
            {
                // With no tests there will be no completion callback, so the button stays enabled.
                btnSystemTest.Enabled = true;
                return;
            }

            btnSystemTest.Enabled = false;

            foreach (var item in tests)
            {
                // The callback is set before Start so an early completion is still reported.
                item.NotifyCompletion = ReceiveTestResult;
                item.Start();
            }
        }
        catch { }
    }

    private void BuildTestTable()
    {
        dgvSystemTest.Columns.Clear();
        dgvSystemTest.Rows.Clear();

        dgvSystemTest.Columns.Add("Id", "Id");
        dgvSystemTest.Columns.Add("Description", "Test Description");
        dgvSystemTest.Columns.Add("Start", "Start");
        dgvSystemTest.Columns.Add("End", "End");
        dgvSystemTest.Columns.Add("Result", "Result");
        dgvSystemTest.Columns.Add("Error", "Error");

        dgvSystemTest.Columns[0].Width = 50;
        dgvSystemTest.Columns[1].Width = 400;
        dgvSystemTest.Columns[2].Width = 120;
        dgvSystemTest.Columns[3].Width = 100;
        dgvSystemTest.Columns[4].Width = 100;
        dgvSystemTest.Columns[5].Width = 400;

        // Sorting by Id keeps rows ordered by test id even though results arrive in completion
        // order.
        dgvSystemTest.Sort(dgvSystemTest.Columns[0], ListSortDirection.Ascending);
    }

    private void ReceiveTestResult(SystemTest.SystemTest result)
    {
        // Interlocked keeps concurrent callbacks from losing a count. With 3 tests, the third call
        // raises the count to 3, and 3 >= 3 marks the run complete.
        var isCompleted = Interlocked.Increment(ref _testCount) >= _totalTest;

        // Callbacks can arrive off the UI thread, so the grid update is marshalled back with
        // Invoke.
        if (InvokeRequired)
        {
            this.Invoke(new Action(() => UpdateTestResult(result, isCompleted)));
        }
        else UpdateTestResult(result, isCompleted);
    }

    private void UpdateTestResult(SystemTest.SystemTest result, bool isCompleted)
    {
        // The Start column shows the start date as yyyy-MM-dd, and the End column shows the stop
        // time of day as HH:mm:ss.
        if (dgvSystemTest != null && result != null) dgvSystemTest.Rows.Add(new object[] { result.TestId, result.TestDescription.ToString(), result.TestStartTime.ToString("yyyy-MM-dd"), result.TestStopTime.ToString("HH:mm:ss"), result.TestResult.ToString(), result.ErrorMessage.ToString() });
        // Only the call that completes the count re-enables the button.
        if (isCompleted) btnSystemTest.Enabled = true;
    }
    private void PopulateSoftwareVersion()
    {
        try
        {
            //TS Version
            lbTSVersionData.Text = System.Windows.Forms.Application.ProductVersion;

            //OS Version
            lbOSVersionData.Text = Environment.OSVersion.ToString();

            //.NET version
            Version netVersion = GetHighestDotNetFrameWork();
            if (netVersion != null)
            {
                lbImageRunTimeVersionData.Text = netVersion.ToString();
            }
            else
            {
                lbImageRunTimeVersionData.Text = "UNKNOWN";
            }

            //Dll versions that are in executing folder
            var directoryPath = Directory.GetCurrentDirectory();
            // Lists the DLLs in the current directory, which may differ from the executable's
            // folder.
            var dllFilesPath = Directory.GetFiles(directoryPath, "*.dll");
            dgvVersions.Rows.Clear();
            dgvVersions.Columns.Clear();
            dgvVersions.Columns.Add("Name", "Component Name");
            dgvVersions.Columns.Add("Version", "Version");
            dgvVersions.Columns[0].Width = 450;
            dgvVersions.Columns[1].Width = 200;

            dgvVersions.Font = new Font("Microsoft San Serif", 11, FontStyle.Bold);

            if (dllFilesPath!=null)
            {
                foreach (var dllPath in dllFilesPath)
                {
                    try
                    {
                        // Each DLL is loaded into the process to read its name and version; files
                        // that fail to load are skipped.
                        Assembly asm = Assembly.LoadFile(dllPath);  // Load the Assembly file
                        dgvVersions.Rows.Add(new object[]{asm.GetName().Name.ToString(),asm.GetName().Version.ToString()});
                    }
                    catch {}
                }
            }

            if (dgvVersions.Rows.Count > 0 && dgvVersions.Columns.Count > 0)
            {
                // Rows are sorted by component name.
                dgvVersions.Sort(dgvVersions.Columns[0], ListSortDirection.Ascending);
            }
        }
        catch {}
    }

    private Version GetHighestDotNetFrameWork()
    {
        Version netVersion;
        try
        {
            netVersion = null;
            // Scans the Active Setup installed-components entries for ones whose default value
            // mentions ".NET Framework".
            var componentKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Active Setup\\Installed Components");
            string[] subKeyNames = componentKey.GetSubKeyNames();
            
            foreach (string subKeyName in subKeyNames)
            {
                RegistryKey subKey = componentKey.OpenSubKey(subKeyName);
                string name = (string)subKey.GetValue(null);
                if (!string.IsNullOrEmpty(name) && name.IndexOf(".NET Framework") >= 0)
                {
                    string version = (string)subKey.GetValue("Version");
                    if (!string.IsNullOrEmpty(version))
                    {
                        // Stored versions use commas, so "4,0,30319,0" becomes "4.0.30319.0"
                        // before it is parsed.
                        version = version.Replace(",", ".");
                        if (netVersion == null) 
                            netVersion = new Version(version);
                        else
                        {
                            var currVersion = new Version(version);
                            // Keeps the highest version seen across all matching entries.
                            if (currVersion > netVersion)
                                netVersion = currVersion;
                        }
                    }
                }
            }
            return netVersion;
        }
        catch 
        { 
            // A missing key or a single unparsable Version value makes the whole scan return null,
            // which the caller shows as UNKNOWN.
            return null;
        }
    }
  }
}
