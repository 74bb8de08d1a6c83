namespace Leap.Timesheet.Providers
{
  partial class LogView
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPgVersion = new System.Windows.Forms.TabPage();
      this.lbSeperator = new System.Windows.Forms.Label();
      this.lbImageRunTimeVersionData = new System.Windows.Forms.Label();
      this.lbImageRunTimeRunTimeVersion = new System.Windows.Forms.Label();
      this.lbOSVersionData = new System.Windows.Forms.Label();
      this.lbTSVersionData = new System.Windows.Forms.Label();
      this.lbOSVersion = new System.Windows.Forms.Label();
      this.dgvVersions = new System.Windows.Forms.DataGridView();
      this.lbTSVersion = new System.Windows.Forms.Label();
      this.lbCompVersions = new System.Windows.Forms.Label();
      this.tabPgLogMessages = new System.Windows.Forms.TabPage();
      this.btnRefresh = new System.Windows.Forms.Button();
      this.comBxLogType = new System.Windows.Forms.ComboBox();
      this.label13 = new System.Windows.Forms.Label();
      this.radBtnShowAllLogs = new System.Windows.Forms.RadioButton();
      this.label12 = new System.Windows.Forms.Label();
      this.txtbxMsg = new System.Windows.Forms.TextBox();
      this.txtbxType = new System.Windows.Forms.TextBox();
      this.txtbxTime = new System.Windows.Forms.TextBox();
      this.txtbxDate = new System.Windows.Forms.TextBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.txtbxExceptionMsg = new System.Windows.Forms.TextBox();
      this.txtbxStackTrace = new System.Windows.Forms.TextBox();
      this.txtbxExceptionType = new System.Windows.Forms.TextBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.txtbxInnerExcepMsg = new System.Windows.Forms.TextBox();
      this.txtbxInnerExceType = new System.Windows.Forms.TextBox();
      this.label11 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.label9 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.dgvLogs = new System.Windows.Forms.DataGridView();
      this.dateTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.typeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.messageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.logItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.label2 = new System.Windows.Forms.Label();
      this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
      this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
      this.label1 = new System.Windows.Forms.Label();
      this.tabPgSessionMessage = new System.Windows.Forms.TabPage();
      this.btnExport = new System.Windows.Forms.Button();
      this.btnSessionMessageRefresh = new System.Windows.Forms.Button();
      this.dgvSessionMessage = new System.Windows.Forms.DataGridView();
      this.dateTimeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.messageDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.bsSessionMessage = new System.Windows.Forms.BindingSource(this.components);
      this.tabPgMaintenance = new System.Windows.Forms.TabPage();
      this.chBxClearAll = new System.Windows.Forms.CheckBox();
      this.btnClear = new System.Windows.Forms.Button();
      this.label14 = new System.Windows.Forms.Label();
      this.label15 = new System.Windows.Forms.Label();
      this.datetimeClearTo = new System.Windows.Forms.DateTimePicker();
      this.datetimeClearFrom = new System.Windows.Forms.DateTimePicker();
      this.label16 = new System.Windows.Forms.Label();
      this.tabPgConnection = new System.Windows.Forms.TabPage();
      this.gbSysTest = new System.Windows.Forms.GroupBox();
      this.btnSystemTest = new System.Windows.Forms.Button();
      this.dgvSystemTest = new System.Windows.Forms.DataGridView();
      this.gbConnection = new System.Windows.Forms.GroupBox();
      this.lbConnectionStatusTitile = new System.Windows.Forms.Label();
      this.btnConnRefresh = new System.Windows.Forms.Button();
      this.lbConn = new System.Windows.Forms.Label();
      this.lbPtsConnId = new System.Windows.Forms.Label();
      this.lbPtsConnIdStatus = new System.Windows.Forms.Label();
      this.label20 = new System.Windows.Forms.Label();
      this.lbLacConnId = new System.Windows.Forms.Label();
      this.tabPgDataAnalyser = new System.Windows.Forms.TabPage();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnLogin = new System.Windows.Forms.Button();
      this.tbPassword = new System.Windows.Forms.TextBox();
      this.lbPassword = new System.Windows.Forms.Label();
      this.dgwResult = new System.Windows.Forms.DataGridView();
      this.btnClose = new System.Windows.Forms.Button();
      this.btnQuery = new System.Windows.Forms.Button();
      this.tbQuery = new System.Windows.Forms.TextBox();
      this.tbDisplay = new System.Windows.Forms.TextBox();
      this.twFolders = new System.Windows.Forms.TreeView();
      this.btnOk = new System.Windows.Forms.Button();
      this.tabControl1.SuspendLayout();
      this.tabPgVersion.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvVersions)).BeginInit();
      this.tabPgLogMessages.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvLogs)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.logItemBindingSource)).BeginInit();
      this.tabPgSessionMessage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvSessionMessage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bsSessionMessage)).BeginInit();
      this.tabPgMaintenance.SuspendLayout();
      this.tabPgConnection.SuspendLayout();
      this.gbSysTest.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvSystemTest)).BeginInit();
      this.gbConnection.SuspendLayout();
      this.tabPgDataAnalyser.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgwResult)).BeginInit();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabPgVersion);
      this.tabControl1.Controls.Add(this.tabPgLogMessages);
      this.tabControl1.Controls.Add(this.tabPgSessionMessage);
      this.tabControl1.Controls.Add(this.tabPgMaintenance);
      this.tabControl1.Controls.Add(this.tabPgConnection);
      this.tabControl1.Controls.Add(this.tabPgDataAnalyser);
      this.tabControl1.Location = new System.Drawing.Point(12, 12);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(800, 551);
      this.tabControl1.TabIndex = 0;
      // 
      // tabPgVersion
      // 
      this.tabPgVersion.Controls.Add(this.lbSeperator);
      this.tabPgVersion.Controls.Add(this.lbImageRunTimeVersionData);
      this.tabPgVersion.Controls.Add(this.lbImageRunTimeRunTimeVersion);
      this.tabPgVersion.Controls.Add(this.lbOSVersionData);
      this.tabPgVersion.Controls.Add(this.lbTSVersionData);
      this.tabPgVersion.Controls.Add(this.lbOSVersion);
      this.tabPgVersion.Controls.Add(this.dgvVersions);
      this.tabPgVersion.Controls.Add(this.lbTSVersion);
      this.tabPgVersion.Controls.Add(this.lbCompVersions);
      this.tabPgVersion.Location = new System.Drawing.Point(4, 22);
      this.tabPgVersion.Margin = new System.Windows.Forms.Padding(2);
      this.tabPgVersion.Name = "tabPgVersion";
      this.tabPgVersion.Size = new System.Drawing.Size(792, 525);
      this.tabPgVersion.TabIndex = 5;
      this.tabPgVersion.Text = "Version";
      this.tabPgVersion.UseVisualStyleBackColor = true;
      // 
      // lbSeperator
      // 
      this.lbSeperator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lbSeperator.Location = new System.Drawing.Point(35, 123);
      this.lbSeperator.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.lbSeperator.Name = "lbSeperator";
      this.lbSeperator.Size = new System.Drawing.Size(741, 2);
      this.lbSeperator.TabIndex = 8;
      // 
      // lbImageRunTimeVersionData
      // 
      this.lbImageRunTimeVersionData.AutoSize = true;
      this.lbImageRunTimeVersionData.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbImageRunTimeVersionData.Location = new System.Drawing.Point(225, 89);
      this.lbImageRunTimeVersionData.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.lbImageRunTimeVersionData.Name = "lbImageRunTimeVersionData";
      this.lbImageRunTimeVersionData.Size = new System.Drawing.Size(182, 18);
      this.lbImageRunTimeVersionData.TabIndex = 7;
      this.lbImageRunTimeVersionData.Text = "RunTime Version Data ";
      // 
      // lbImageRunTimeRunTimeVersion
      // 
      this.lbImageRunTimeRunTimeVersion.AutoSize = true;
      this.lbImageRunTimeRunTimeVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbImageRunTimeRunTimeVersion.Location = new System.Drawing.Point(33, 89);
      this.lbImageRunTimeRunTimeVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.lbImageRunTimeRunTimeVersion.Name = "lbImageRunTimeRunTimeVersion";
      this.lbImageRunTimeRunTimeVersion.Size = new System.Drawing.Size(185, 18);
      this.lbImageRunTimeRunTimeVersion.TabIndex = 6;
      this.lbImageRunTimeRunTimeVersion.Text = ".NET Runtime Version: ";
      // 
      // lbOSVersionData
      // 
      this.lbOSVersionData.AutoSize = true;
      this.lbOSVersionData.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbOSVersionData.Location = new System.Drawing.Point(225, 57);
      this.lbOSVersionData.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.lbOSVersionData.Name = "lbOSVersionData";
      this.lbOSVersionData.Size = new System.Drawing.Size(134, 18);
      this.lbOSVersionData.TabIndex = 5;
      this.lbOSVersionData.Text = "OS Version Data";
      // 
      // lbTSVersionData
      // 
      this.lbTSVersionData.AutoSize = true;
      this.lbTSVersionData.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbTSVersionData.Location = new System.Drawing.Point(225, 24);
      this.lbTSVersionData.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.lbTSVersionData.Name = "lbTSVersionData";
      this.lbTSVersionData.Size = new System.Drawing.Size(188, 18);
      this.lbTSVersionData.TabIndex = 4;
      this.lbTSVersionData.Text = "Timesheet Version Data";
      // 
      // lbOSVersion
      // 
      this.lbOSVersion.AutoSize = true;
      this.lbOSVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbOSVersion.Location = new System.Drawing.Point(33, 56);
      this.lbOSVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.lbOSVersion.Name = "lbOSVersion";
      this.lbOSVersion.Size = new System.Drawing.Size(104, 18);
      this.lbOSVersion.TabIndex = 3;
      this.lbOSVersion.Text = "OS Version: ";
      // 
      // dgvVersions
      // 
      this.dgvVersions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.dgvVersions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvVersions.Location = new System.Drawing.Point(70, 171);
      this.dgvVersions.Margin = new System.Windows.Forms.Padding(2);
      this.dgvVersions.MultiSelect = false;
      this.dgvVersions.Name = "dgvVersions";
      this.dgvVersions.ReadOnly = true;
      this.dgvVersions.RowTemplate.Height = 24;
      this.dgvVersions.Size = new System.Drawing.Size(532, 337);
      this.dgvVersions.TabIndex = 2;
      // 
      // lbTSVersion
      // 
      this.lbTSVersion.AutoSize = true;
      this.lbTSVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbTSVersion.Location = new System.Drawing.Point(33, 24);
      this.lbTSVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.lbTSVersion.Name = "lbTSVersion";
      this.lbTSVersion.Size = new System.Drawing.Size(158, 18);
      this.lbTSVersion.TabIndex = 1;
      this.lbTSVersion.Text = "Timesheet Version: ";
      // 
      // lbCompVersions
      // 
      this.lbCompVersions.AutoSize = true;
      this.lbCompVersions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbCompVersions.Location = new System.Drawing.Point(33, 140);
      this.lbCompVersions.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.lbCompVersions.Name = "lbCompVersions";
      this.lbCompVersions.Size = new System.Drawing.Size(171, 18);
      this.lbCompVersions.TabIndex = 0;
      this.lbCompVersions.Text = "Components Version:";
      // 
      // tabPgLogMessages
      // 
      this.tabPgLogMessages.Controls.Add(this.btnRefresh);
      this.tabPgLogMessages.Controls.Add(this.comBxLogType);
      this.tabPgLogMessages.Controls.Add(this.label13);
      this.tabPgLogMessages.Controls.Add(this.radBtnShowAllLogs);
      this.tabPgLogMessages.Controls.Add(this.label12);
      this.tabPgLogMessages.Controls.Add(this.txtbxMsg);
      this.tabPgLogMessages.Controls.Add(this.txtbxType);
      this.tabPgLogMessages.Controls.Add(this.txtbxTime);
      this.tabPgLogMessages.Controls.Add(this.txtbxDate);
      this.tabPgLogMessages.Controls.Add(this.groupBox1);
      this.tabPgLogMessages.Controls.Add(this.label6);
      this.tabPgLogMessages.Controls.Add(this.label5);
      this.tabPgLogMessages.Controls.Add(this.label4);
      this.tabPgLogMessages.Controls.Add(this.label3);
      this.tabPgLogMessages.Controls.Add(this.dgvLogs);
      this.tabPgLogMessages.Controls.Add(this.label2);
      this.tabPgLogMessages.Controls.Add(this.dateTimePickerTo);
      this.tabPgLogMessages.Controls.Add(this.dateTimePickerFrom);
      this.tabPgLogMessages.Controls.Add(this.label1);
      this.tabPgLogMessages.Location = new System.Drawing.Point(4, 22);
      this.tabPgLogMessages.Name = "tabPgLogMessages";
      this.tabPgLogMessages.Padding = new System.Windows.Forms.Padding(3);
      this.tabPgLogMessages.Size = new System.Drawing.Size(792, 525);
      this.tabPgLogMessages.TabIndex = 0;
      this.tabPgLogMessages.Text = "Logs and Messages";
      this.tabPgLogMessages.UseVisualStyleBackColor = true;
      // 
      // btnRefresh
      // 
      this.btnRefresh.Location = new System.Drawing.Point(254, 496);
      this.btnRefresh.Name = "btnRefresh";
      this.btnRefresh.Size = new System.Drawing.Size(75, 23);
      this.btnRefresh.TabIndex = 27;
      this.btnRefresh.Text = "Refresh";
      this.btnRefresh.UseVisualStyleBackColor = true;
      this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
      // 
      // comBxLogType
      // 
      this.comBxLogType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comBxLogType.FormattingEnabled = true;
      this.comBxLogType.Items.AddRange(new object[] {
            "ALL",
            "INFO",
            "DEBUG",
            "WARNINING",
            "ERROR",
            "FATAL"});
      this.comBxLogType.Location = new System.Drawing.Point(472, 13);
      this.comBxLogType.Name = "comBxLogType";
      this.comBxLogType.Size = new System.Drawing.Size(100, 21);
      this.comBxLogType.TabIndex = 26;
      this.comBxLogType.SelectedIndexChanged += new System.EventHandler(this.comBxLogType_SelectedIndexChanged);
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(411, 19);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(55, 13);
      this.label13.TabIndex = 25;
      this.label13.Text = "Log Type:";
      // 
      // radBtnShowAllLogs
      // 
      this.radBtnShowAllLogs.AutoSize = true;
      this.radBtnShowAllLogs.Location = new System.Drawing.Point(76, 17);
      this.radBtnShowAllLogs.Name = "radBtnShowAllLogs";
      this.radBtnShowAllLogs.Size = new System.Drawing.Size(36, 17);
      this.radBtnShowAllLogs.TabIndex = 24;
      this.radBtnShowAllLogs.TabStop = true;
      this.radBtnShowAllLogs.Text = "All";
      this.radBtnShowAllLogs.UseVisualStyleBackColor = true;
      this.radBtnShowAllLogs.CheckedChanged += new System.EventHandler(this.radBtnShowAllLogs_CheckedChanged);
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(6, 19);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(63, 13);
      this.label12.TabIndex = 23;
      this.label12.Text = "Date range:";
      // 
      // txtbxMsg
      // 
      this.txtbxMsg.Location = new System.Drawing.Point(391, 102);
      this.txtbxMsg.Multiline = true;
      this.txtbxMsg.Name = "txtbxMsg";
      this.txtbxMsg.ReadOnly = true;
      this.txtbxMsg.Size = new System.Drawing.Size(395, 53);
      this.txtbxMsg.TabIndex = 22;
      // 
      // txtbxType
      // 
      this.txtbxType.Location = new System.Drawing.Point(391, 76);
      this.txtbxType.Name = "txtbxType";
      this.txtbxType.ReadOnly = true;
      this.txtbxType.Size = new System.Drawing.Size(100, 20);
      this.txtbxType.TabIndex = 21;
      // 
      // txtbxTime
      // 
      this.txtbxTime.Location = new System.Drawing.Point(537, 51);
      this.txtbxTime.Name = "txtbxTime";
      this.txtbxTime.ReadOnly = true;
      this.txtbxTime.Size = new System.Drawing.Size(100, 20);
      this.txtbxTime.TabIndex = 20;
      // 
      // txtbxDate
      // 
      this.txtbxDate.Location = new System.Drawing.Point(391, 50);
      this.txtbxDate.Name = "txtbxDate";
      this.txtbxDate.ReadOnly = true;
      this.txtbxDate.Size = new System.Drawing.Size(100, 20);
      this.txtbxDate.TabIndex = 19;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.txtbxExceptionMsg);
      this.groupBox1.Controls.Add(this.txtbxStackTrace);
      this.groupBox1.Controls.Add(this.txtbxExceptionType);
      this.groupBox1.Controls.Add(this.groupBox2);
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Controls.Add(this.label8);
      this.groupBox1.Controls.Add(this.label9);
      this.groupBox1.Location = new System.Drawing.Point(336, 161);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(450, 358);
      this.groupBox1.TabIndex = 18;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Exception";
      // 
      // txtbxExceptionMsg
      // 
      this.txtbxExceptionMsg.Location = new System.Drawing.Point(78, 48);
      this.txtbxExceptionMsg.Multiline = true;
      this.txtbxExceptionMsg.Name = "txtbxExceptionMsg";
      this.txtbxExceptionMsg.ReadOnly = true;
      this.txtbxExceptionMsg.Size = new System.Drawing.Size(366, 75);
      this.txtbxExceptionMsg.TabIndex = 25;
      // 
      // txtbxStackTrace
      // 
      this.txtbxStackTrace.Location = new System.Drawing.Point(78, 129);
      this.txtbxStackTrace.Multiline = true;
      this.txtbxStackTrace.Name = "txtbxStackTrace";
      this.txtbxStackTrace.ReadOnly = true;
      this.txtbxStackTrace.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtbxStackTrace.Size = new System.Drawing.Size(366, 75);
      this.txtbxStackTrace.TabIndex = 24;
      // 
      // txtbxExceptionType
      // 
      this.txtbxExceptionType.Location = new System.Drawing.Point(78, 22);
      this.txtbxExceptionType.Name = "txtbxExceptionType";
      this.txtbxExceptionType.ReadOnly = true;
      this.txtbxExceptionType.Size = new System.Drawing.Size(223, 20);
      this.txtbxExceptionType.TabIndex = 20;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.txtbxInnerExcepMsg);
      this.groupBox2.Controls.Add(this.txtbxInnerExceType);
      this.groupBox2.Controls.Add(this.label11);
      this.groupBox2.Controls.Add(this.label10);
      this.groupBox2.Location = new System.Drawing.Point(6, 207);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(438, 145);
      this.groupBox2.TabIndex = 18;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Inner Exception";
      // 
      // txtbxInnerExcepMsg
      // 
      this.txtbxInnerExcepMsg.Location = new System.Drawing.Point(72, 52);
      this.txtbxInnerExcepMsg.Multiline = true;
      this.txtbxInnerExcepMsg.Name = "txtbxInnerExcepMsg";
      this.txtbxInnerExcepMsg.ReadOnly = true;
      this.txtbxInnerExcepMsg.Size = new System.Drawing.Size(360, 83);
      this.txtbxInnerExcepMsg.TabIndex = 24;
      // 
      // txtbxInnerExceType
      // 
      this.txtbxInnerExceType.Location = new System.Drawing.Point(72, 23);
      this.txtbxInnerExceType.Name = "txtbxInnerExceType";
      this.txtbxInnerExceType.ReadOnly = true;
      this.txtbxInnerExceType.Size = new System.Drawing.Size(223, 20);
      this.txtbxInnerExceType.TabIndex = 21;
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new System.Drawing.Point(13, 73);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(50, 13);
      this.label11.TabIndex = 1;
      this.label11.Text = "Message";
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Location = new System.Drawing.Point(16, 26);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(31, 13);
      this.label10.TabIndex = 0;
      this.label10.Text = "Type";
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(12, 26);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(31, 13);
      this.label7.TabIndex = 15;
      this.label7.Text = "Type";
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(12, 157);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(66, 13);
      this.label8.TabIndex = 16;
      this.label8.Text = "Stack Trace";
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(12, 78);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(50, 13);
      this.label9.TabIndex = 17;
      this.label9.Text = "Message";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(333, 105);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(50, 13);
      this.label6.TabIndex = 14;
      this.label6.Text = "Message";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(332, 79);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(31, 13);
      this.label5.TabIndex = 13;
      this.label5.Text = "Type";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(501, 54);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(30, 13);
      this.label4.TabIndex = 12;
      this.label4.Text = "Time";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(333, 53);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(30, 13);
      this.label3.TabIndex = 11;
      this.label3.Text = "Date";
      // 
      // dgvLogs
      // 
      this.dgvLogs.AllowUserToAddRows = false;
      this.dgvLogs.AllowUserToDeleteRows = false;
      this.dgvLogs.AllowUserToOrderColumns = true;
      this.dgvLogs.AllowUserToResizeColumns = false;
      this.dgvLogs.AllowUserToResizeRows = false;
      this.dgvLogs.AutoGenerateColumns = false;
      this.dgvLogs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.dgvLogs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dateTimeDataGridViewTextBoxColumn,
            this.typeDataGridViewTextBoxColumn,
            this.messageDataGridViewTextBoxColumn});
      this.dgvLogs.DataSource = this.logItemBindingSource;
      this.dgvLogs.Location = new System.Drawing.Point(9, 50);
      this.dgvLogs.MultiSelect = false;
      this.dgvLogs.Name = "dgvLogs";
      this.dgvLogs.ReadOnly = true;
      this.dgvLogs.RowHeadersVisible = false;
      this.dgvLogs.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.dgvLogs.RowTemplate.Height = 24;
      this.dgvLogs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvLogs.Size = new System.Drawing.Size(320, 440);
      this.dgvLogs.TabIndex = 10;
      this.dgvLogs.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLogs_CellClick);
      this.dgvLogs.SelectionChanged += new System.EventHandler(this.dgvLogs_SelectionChanged);
      // 
      // dateTimeDataGridViewTextBoxColumn
      // 
      this.dateTimeDataGridViewTextBoxColumn.DataPropertyName = "DateTime";
      this.dateTimeDataGridViewTextBoxColumn.HeaderText = "DateTime";
      this.dateTimeDataGridViewTextBoxColumn.Name = "dateTimeDataGridViewTextBoxColumn";
      this.dateTimeDataGridViewTextBoxColumn.ReadOnly = true;
      this.dateTimeDataGridViewTextBoxColumn.Width = 130;
      // 
      // typeDataGridViewTextBoxColumn
      // 
      this.typeDataGridViewTextBoxColumn.DataPropertyName = "Type";
      this.typeDataGridViewTextBoxColumn.HeaderText = "Type";
      this.typeDataGridViewTextBoxColumn.Name = "typeDataGridViewTextBoxColumn";
      this.typeDataGridViewTextBoxColumn.ReadOnly = true;
      this.typeDataGridViewTextBoxColumn.Width = 60;
      // 
      // messageDataGridViewTextBoxColumn
      // 
      this.messageDataGridViewTextBoxColumn.DataPropertyName = "Message";
      this.messageDataGridViewTextBoxColumn.HeaderText = "Message";
      this.messageDataGridViewTextBoxColumn.Name = "messageDataGridViewTextBoxColumn";
      this.messageDataGridViewTextBoxColumn.ReadOnly = true;
      this.messageDataGridViewTextBoxColumn.Width = 120;
      // 
      // logItemBindingSource
      // 
      this.logItemBindingSource.DataSource = typeof(Leap.Timesheet.ObjectModel.LogItem);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(270, 22);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(23, 13);
      this.label2.TabIndex = 8;
      this.label2.Text = "To:";
      // 
      // dateTimePickerTo
      // 
      this.dateTimePickerTo.Location = new System.Drawing.Point(295, 16);
      this.dateTimePickerTo.Name = "dateTimePickerTo";
      this.dateTimePickerTo.Size = new System.Drawing.Size(88, 20);
      this.dateTimePickerTo.TabIndex = 7;
      this.dateTimePickerTo.ValueChanged += new System.EventHandler(this.dateTimePickerTo_ValueChanged);
      // 
      // dateTimePickerFrom
      // 
      this.dateTimePickerFrom.Location = new System.Drawing.Point(176, 16);
      this.dateTimePickerFrom.Name = "dateTimePickerFrom";
      this.dateTimePickerFrom.Size = new System.Drawing.Size(88, 20);
      this.dateTimePickerFrom.TabIndex = 6;
      this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(118, 19);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(61, 13);
      this.label1.TabIndex = 5;
      this.label1.Text = "Dates from:";
      // 
      // tabPgSessionMessage
      // 
      this.tabPgSessionMessage.Controls.Add(this.btnExport);
      this.tabPgSessionMessage.Controls.Add(this.btnSessionMessageRefresh);
      this.tabPgSessionMessage.Controls.Add(this.dgvSessionMessage);
      this.tabPgSessionMessage.Location = new System.Drawing.Point(4, 22);
      this.tabPgSessionMessage.Name = "tabPgSessionMessage";
      this.tabPgSessionMessage.Size = new System.Drawing.Size(792, 525);
      this.tabPgSessionMessage.TabIndex = 2;
      this.tabPgSessionMessage.Text = "Session Message";
      this.tabPgSessionMessage.UseVisualStyleBackColor = true;
      this.tabPgSessionMessage.Enter += new System.EventHandler(this.tabPgSessionMessage_Enter);
      // 
      // btnExport
      // 
      this.btnExport.Location = new System.Drawing.Point(710, 48);
      this.btnExport.Name = "btnExport";
      this.btnExport.Size = new System.Drawing.Size(75, 23);
      this.btnExport.TabIndex = 2;
      this.btnExport.Text = "Export";
      this.btnExport.UseVisualStyleBackColor = true;
      this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
      // 
      // btnSessionMessageRefresh
      // 
      this.btnSessionMessageRefresh.Location = new System.Drawing.Point(710, 19);
      this.btnSessionMessageRefresh.Name = "btnSessionMessageRefresh";
      this.btnSessionMessageRefresh.Size = new System.Drawing.Size(75, 23);
      this.btnSessionMessageRefresh.TabIndex = 1;
      this.btnSessionMessageRefresh.Text = "Refresh";
      this.btnSessionMessageRefresh.UseVisualStyleBackColor = true;
      this.btnSessionMessageRefresh.Click += new System.EventHandler(this.btnSessionMessageRefresh_Click);
      // 
      // dgvSessionMessage
      // 
      this.dgvSessionMessage.AllowUserToAddRows = false;
      this.dgvSessionMessage.AutoGenerateColumns = false;
      this.dgvSessionMessage.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
      this.dgvSessionMessage.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvSessionMessage.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dateTimeDataGridViewTextBoxColumn1,
            this.messageDataGridViewTextBoxColumn1});
      this.dgvSessionMessage.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
      this.dgvSessionMessage.DataSource = this.bsSessionMessage;
      this.dgvSessionMessage.Location = new System.Drawing.Point(13, 19);
      this.dgvSessionMessage.MultiSelect = false;
      this.dgvSessionMessage.Name = "dgvSessionMessage";
      this.dgvSessionMessage.ReadOnly = true;
      this.dgvSessionMessage.RowTemplate.Height = 24;
      this.dgvSessionMessage.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvSessionMessage.Size = new System.Drawing.Size(691, 486);
      this.dgvSessionMessage.TabIndex = 0;
      // 
      // dateTimeDataGridViewTextBoxColumn1
      // 
      this.dateTimeDataGridViewTextBoxColumn1.DataPropertyName = "DateTime";
      this.dateTimeDataGridViewTextBoxColumn1.HeaderText = "DateTime";
      this.dateTimeDataGridViewTextBoxColumn1.Name = "dateTimeDataGridViewTextBoxColumn1";
      this.dateTimeDataGridViewTextBoxColumn1.ReadOnly = true;
      this.dateTimeDataGridViewTextBoxColumn1.Width = 78;
      // 
      // messageDataGridViewTextBoxColumn1
      // 
      this.messageDataGridViewTextBoxColumn1.DataPropertyName = "Message";
      this.messageDataGridViewTextBoxColumn1.HeaderText = "Message";
      this.messageDataGridViewTextBoxColumn1.Name = "messageDataGridViewTextBoxColumn1";
      this.messageDataGridViewTextBoxColumn1.ReadOnly = true;
      this.messageDataGridViewTextBoxColumn1.Width = 75;
      // 
      // bsSessionMessage
      // 
      this.bsSessionMessage.DataSource = typeof(Leap.Timesheet.ObjectModel.LogItem);
      // 
      // tabPgMaintenance
      // 
      this.tabPgMaintenance.Controls.Add(this.chBxClearAll);
      this.tabPgMaintenance.Controls.Add(this.btnClear);
      this.tabPgMaintenance.Controls.Add(this.label14);
      this.tabPgMaintenance.Controls.Add(this.label15);
      this.tabPgMaintenance.Controls.Add(this.datetimeClearTo);
      this.tabPgMaintenance.Controls.Add(this.datetimeClearFrom);
      this.tabPgMaintenance.Controls.Add(this.label16);
      this.tabPgMaintenance.Location = new System.Drawing.Point(4, 22);
      this.tabPgMaintenance.Name = "tabPgMaintenance";
      this.tabPgMaintenance.Padding = new System.Windows.Forms.Padding(3);
      this.tabPgMaintenance.Size = new System.Drawing.Size(792, 525);
      this.tabPgMaintenance.TabIndex = 1;
      this.tabPgMaintenance.Text = "Maintenance";
      this.tabPgMaintenance.UseVisualStyleBackColor = true;
      // 
      // chBxClearAll
      // 
      this.chBxClearAll.AutoSize = true;
      this.chBxClearAll.Location = new System.Drawing.Point(75, 21);
      this.chBxClearAll.Name = "chBxClearAll";
      this.chBxClearAll.Size = new System.Drawing.Size(37, 17);
      this.chBxClearAll.TabIndex = 32;
      this.chBxClearAll.Text = "All";
      this.chBxClearAll.UseVisualStyleBackColor = true;
      // 
      // btnClear
      // 
      this.btnClear.Location = new System.Drawing.Point(402, 17);
      this.btnClear.Name = "btnClear";
      this.btnClear.Size = new System.Drawing.Size(75, 23);
      this.btnClear.TabIndex = 31;
      this.btnClear.Text = "Clear";
      this.btnClear.UseVisualStyleBackColor = true;
      this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(6, 22);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(56, 13);
      this.label14.TabIndex = 29;
      this.label14.Text = "Clear logs:";
      // 
      // label15
      // 
      this.label15.AutoSize = true;
      this.label15.Location = new System.Drawing.Point(270, 25);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(23, 13);
      this.label15.TabIndex = 28;
      this.label15.Text = "To:";
      // 
      // datetimeClearTo
      // 
      this.datetimeClearTo.Location = new System.Drawing.Point(295, 19);
      this.datetimeClearTo.Name = "datetimeClearTo";
      this.datetimeClearTo.Size = new System.Drawing.Size(88, 20);
      this.datetimeClearTo.TabIndex = 27;
      // 
      // datetimeClearFrom
      // 
      this.datetimeClearFrom.Location = new System.Drawing.Point(176, 19);
      this.datetimeClearFrom.Name = "datetimeClearFrom";
      this.datetimeClearFrom.Size = new System.Drawing.Size(88, 20);
      this.datetimeClearFrom.TabIndex = 26;
      // 
      // label16
      // 
      this.label16.AutoSize = true;
      this.label16.Location = new System.Drawing.Point(118, 22);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(61, 13);
      this.label16.TabIndex = 25;
      this.label16.Text = "Dates from:";
      // 
      // tabPgConnection
      // 
      this.tabPgConnection.Controls.Add(this.gbSysTest);
      this.tabPgConnection.Controls.Add(this.gbConnection);
      this.tabPgConnection.Location = new System.Drawing.Point(4, 22);
      this.tabPgConnection.Name = "tabPgConnection";
      this.tabPgConnection.Size = new System.Drawing.Size(792, 525);
      this.tabPgConnection.TabIndex = 3;
      this.tabPgConnection.Text = "Help Desk";
      this.tabPgConnection.UseVisualStyleBackColor = true;
      // 
      // gbSysTest
      // 
      this.gbSysTest.Controls.Add(this.btnSystemTest);
      this.gbSysTest.Controls.Add(this.dgvSystemTest);
      this.gbSysTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.gbSysTest.Location = new System.Drawing.Point(15, 154);
      this.gbSysTest.Margin = new System.Windows.Forms.Padding(2);
      this.gbSysTest.Name = "gbSysTest";
      this.gbSysTest.Padding = new System.Windows.Forms.Padding(2);
      this.gbSysTest.Size = new System.Drawing.Size(766, 355);
      this.gbSysTest.TabIndex = 8;
      this.gbSysTest.TabStop = false;
      this.gbSysTest.Text = "System Test";
      // 
      // btnSystemTest
      // 
      this.btnSystemTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnSystemTest.Location = new System.Drawing.Point(675, 37);
      this.btnSystemTest.Margin = new System.Windows.Forms.Padding(2);
      this.btnSystemTest.Name = "btnSystemTest";
      this.btnSystemTest.Size = new System.Drawing.Size(75, 44);
      this.btnSystemTest.TabIndex = 1;
      this.btnSystemTest.Text = "Test";
      this.btnSystemTest.UseVisualStyleBackColor = true;
      this.btnSystemTest.Click += new System.EventHandler(this.btnSystemTest_Click);
      // 
      // dgvSystemTest
      // 
      this.dgvSystemTest.AllowUserToAddRows = false;
      this.dgvSystemTest.AllowUserToDeleteRows = false;
      this.dgvSystemTest.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvSystemTest.Location = new System.Drawing.Point(15, 37);
      this.dgvSystemTest.Margin = new System.Windows.Forms.Padding(2);
      this.dgvSystemTest.Name = "dgvSystemTest";
      this.dgvSystemTest.ReadOnly = true;
      this.dgvSystemTest.RowTemplate.Height = 24;
      this.dgvSystemTest.Size = new System.Drawing.Size(656, 304);
      this.dgvSystemTest.TabIndex = 0;
      // 
      // gbConnection
      // 
      this.gbConnection.Controls.Add(this.lbConnectionStatusTitile);
      this.gbConnection.Controls.Add(this.btnConnRefresh);
      this.gbConnection.Controls.Add(this.lbConn);
      this.gbConnection.Controls.Add(this.lbPtsConnId);
      this.gbConnection.Controls.Add(this.lbPtsConnIdStatus);
      this.gbConnection.Controls.Add(this.label20);
      this.gbConnection.Controls.Add(this.lbLacConnId);
      this.gbConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.gbConnection.Location = new System.Drawing.Point(15, 17);
      this.gbConnection.Margin = new System.Windows.Forms.Padding(2);
      this.gbConnection.Name = "gbConnection";
      this.gbConnection.Padding = new System.Windows.Forms.Padding(2);
      this.gbConnection.Size = new System.Drawing.Size(486, 119);
      this.gbConnection.TabIndex = 7;
      this.gbConnection.TabStop = false;
      this.gbConnection.Text = "Connection Status";
      // 
      // lbConnectionStatusTitile
      // 
      this.lbConnectionStatusTitile.AutoSize = true;
      this.lbConnectionStatusTitile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbConnectionStatusTitile.Location = new System.Drawing.Point(46, 36);
      this.lbConnectionStatusTitile.Name = "lbConnectionStatusTitile";
      this.lbConnectionStatusTitile.Size = new System.Drawing.Size(56, 17);
      this.lbConnectionStatusTitile.TabIndex = 0;
      this.lbConnectionStatusTitile.Text = "Status: ";
      // 
      // btnConnRefresh
      // 
      this.btnConnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnConnRefresh.Location = new System.Drawing.Point(398, 64);
      this.btnConnRefresh.Name = "btnConnRefresh";
      this.btnConnRefresh.Size = new System.Drawing.Size(75, 46);
      this.btnConnRefresh.TabIndex = 6;
      this.btnConnRefresh.Text = "Refresh";
      this.btnConnRefresh.UseVisualStyleBackColor = true;
      this.btnConnRefresh.Click += new System.EventHandler(this.btnConnRefresh_Click);
      // 
      // lbConn
      // 
      this.lbConn.AutoSize = true;
      this.lbConn.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbConn.Location = new System.Drawing.Point(170, 36);
      this.lbConn.Name = "lbConn";
      this.lbConn.Size = new System.Drawing.Size(94, 17);
      this.lbConn.TabIndex = 1;
      this.lbConn.Text = "Disconnected";
      // 
      // lbPtsConnId
      // 
      this.lbPtsConnId.AutoSize = true;
      this.lbPtsConnId.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbPtsConnId.Location = new System.Drawing.Point(170, 90);
      this.lbPtsConnId.Name = "lbPtsConnId";
      this.lbPtsConnId.Size = new System.Drawing.Size(21, 17);
      this.lbPtsConnId.TabIndex = 5;
      this.lbPtsConnId.Text = "-1";
      // 
      // lbPtsConnIdStatus
      // 
      this.lbPtsConnIdStatus.AutoSize = true;
      this.lbPtsConnIdStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbPtsConnIdStatus.Location = new System.Drawing.Point(46, 90);
      this.lbPtsConnIdStatus.Name = "lbPtsConnIdStatus";
      this.lbPtsConnIdStatus.Size = new System.Drawing.Size(133, 17);
      this.lbPtsConnIdStatus.TabIndex = 2;
      this.lbPtsConnIdStatus.Text = "PTS Connection Id: ";
      // 
      // label20
      // 
      this.label20.AutoSize = true;
      this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label20.Location = new System.Drawing.Point(45, 63);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(132, 17);
      this.label20.TabIndex = 4;
      this.label20.Text = "LAC Connection Id: ";
      // 
      // lbLacConnId
      // 
      this.lbLacConnId.AutoSize = true;
      this.lbLacConnId.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbLacConnId.Location = new System.Drawing.Point(170, 64);
      this.lbLacConnId.Name = "lbLacConnId";
      this.lbLacConnId.Size = new System.Drawing.Size(21, 17);
      this.lbLacConnId.TabIndex = 3;
      this.lbLacConnId.Text = "-1";
      // 
      // tabPgDataAnalyser
      // 
      this.tabPgDataAnalyser.Controls.Add(this.btnCancel);
      this.tabPgDataAnalyser.Controls.Add(this.btnLogin);
      this.tabPgDataAnalyser.Controls.Add(this.tbPassword);
      this.tabPgDataAnalyser.Controls.Add(this.lbPassword);
      this.tabPgDataAnalyser.Controls.Add(this.dgwResult);
      this.tabPgDataAnalyser.Controls.Add(this.btnClose);
      this.tabPgDataAnalyser.Controls.Add(this.btnQuery);
      this.tabPgDataAnalyser.Controls.Add(this.tbQuery);
      this.tabPgDataAnalyser.Controls.Add(this.tbDisplay);
      this.tabPgDataAnalyser.Controls.Add(this.twFolders);
      this.tabPgDataAnalyser.Location = new System.Drawing.Point(4, 22);
      this.tabPgDataAnalyser.Margin = new System.Windows.Forms.Padding(2);
      this.tabPgDataAnalyser.Name = "tabPgDataAnalyser";
      this.tabPgDataAnalyser.Size = new System.Drawing.Size(792, 525);
      this.tabPgDataAnalyser.TabIndex = 4;
      this.tabPgDataAnalyser.Text = "Data Analyser";
      this.tabPgDataAnalyser.UseVisualStyleBackColor = true;
      this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabPgDataAnalyser_Enter);
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(636, 491);
      this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 9;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnLogin
      // 
      this.btnLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnLogin.Location = new System.Drawing.Point(476, 196);
      this.btnLogin.Margin = new System.Windows.Forms.Padding(2);
      this.btnLogin.Name = "btnLogin";
      this.btnLogin.Size = new System.Drawing.Size(86, 34);
      this.btnLogin.TabIndex = 8;
      this.btnLogin.Text = "Submit";
      this.btnLogin.UseVisualStyleBackColor = true;
      this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
      // 
      // tbPassword
      // 
      this.tbPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tbPassword.Location = new System.Drawing.Point(253, 155);
      this.tbPassword.Margin = new System.Windows.Forms.Padding(2);
      this.tbPassword.Name = "tbPassword";
      this.tbPassword.PasswordChar = '*';
      this.tbPassword.Size = new System.Drawing.Size(311, 23);
      this.tbPassword.TabIndex = 0;
      // 
      // lbPassword
      // 
      this.lbPassword.AutoSize = true;
      this.lbPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbPassword.Location = new System.Drawing.Point(254, 120);
      this.lbPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.lbPassword.Name = "lbPassword";
      this.lbPassword.Size = new System.Drawing.Size(82, 17);
      this.lbPassword.TabIndex = 6;
      this.lbPassword.Text = "Password:";
      // 
      // dgwResult
      // 
      this.dgwResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgwResult.Location = new System.Drawing.Point(152, 13);
      this.dgwResult.Margin = new System.Windows.Forms.Padding(2);
      this.dgwResult.Name = "dgwResult";
      this.dgwResult.RowTemplate.Height = 24;
      this.dgwResult.Size = new System.Drawing.Size(633, 439);
      this.dgwResult.TabIndex = 5;
      // 
      // btnClose
      // 
      this.btnClose.Location = new System.Drawing.Point(712, 491);
      this.btnClose.Margin = new System.Windows.Forms.Padding(2);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(75, 23);
      this.btnClose.TabIndex = 4;
      this.btnClose.Text = "Close";
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // btnQuery
      // 
      this.btnQuery.Location = new System.Drawing.Point(636, 491);
      this.btnQuery.Margin = new System.Windows.Forms.Padding(2);
      this.btnQuery.Name = "btnQuery";
      this.btnQuery.Size = new System.Drawing.Size(75, 23);
      this.btnQuery.TabIndex = 3;
      this.btnQuery.Text = "Query";
      this.btnQuery.UseVisualStyleBackColor = true;
      this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
      // 
      // tbQuery
      // 
      this.tbQuery.Location = new System.Drawing.Point(152, 457);
      this.tbQuery.Margin = new System.Windows.Forms.Padding(2);
      this.tbQuery.Name = "tbQuery";
      this.tbQuery.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.tbQuery.Size = new System.Drawing.Size(634, 20);
      this.tbQuery.TabIndex = 2;
      // 
      // tbDisplay
      // 
      this.tbDisplay.Location = new System.Drawing.Point(152, 13);
      this.tbDisplay.Margin = new System.Windows.Forms.Padding(2);
      this.tbDisplay.MaxLength = 327670000;
      this.tbDisplay.Multiline = true;
      this.tbDisplay.Name = "tbDisplay";
      this.tbDisplay.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.tbDisplay.Size = new System.Drawing.Size(634, 440);
      this.tbDisplay.TabIndex = 1;
      // 
      // twFolders
      // 
      this.twFolders.HideSelection = false;
      this.twFolders.Location = new System.Drawing.Point(18, 13);
      this.twFolders.Margin = new System.Windows.Forms.Padding(2);
      this.twFolders.Name = "twFolders";
      this.twFolders.Size = new System.Drawing.Size(130, 464);
      this.twFolders.TabIndex = 0;
      // 
      // btnOk
      // 
      this.btnOk.Location = new System.Drawing.Point(737, 569);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 1;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // LogView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(824, 604);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.tabControl1);
      this.ForeColor = System.Drawing.SystemColors.ControlText;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "LogView";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "System Info";
      this.TopMost = true;
      this.tabControl1.ResumeLayout(false);
      this.tabPgVersion.ResumeLayout(false);
      this.tabPgVersion.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvVersions)).EndInit();
      this.tabPgLogMessages.ResumeLayout(false);
      this.tabPgLogMessages.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvLogs)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.logItemBindingSource)).EndInit();
      this.tabPgSessionMessage.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvSessionMessage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bsSessionMessage)).EndInit();
      this.tabPgMaintenance.ResumeLayout(false);
      this.tabPgMaintenance.PerformLayout();
      this.tabPgConnection.ResumeLayout(false);
      this.gbSysTest.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvSystemTest)).EndInit();
      this.gbConnection.ResumeLayout(false);
      this.gbConnection.PerformLayout();
      this.tabPgDataAnalyser.ResumeLayout(false);
      this.tabPgDataAnalyser.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgwResult)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPgLogMessages;
    private System.Windows.Forms.TabPage tabPgMaintenance;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.DataGridView dgvLogs;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.DateTimePicker dateTimePickerTo;
    private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox txtbxMsg;
    private System.Windows.Forms.TextBox txtbxType;
    private System.Windows.Forms.TextBox txtbxTime;
    private System.Windows.Forms.TextBox txtbxDate;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.TextBox txtbxStackTrace;
    private System.Windows.Forms.TextBox txtbxExceptionType;
    private System.Windows.Forms.TextBox txtbxExceptionMsg;
    private System.Windows.Forms.TextBox txtbxInnerExcepMsg;
    private System.Windows.Forms.TextBox txtbxInnerExceType;
    private System.Windows.Forms.ComboBox comBxLogType;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.RadioButton radBtnShowAllLogs;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.BindingSource logItemBindingSource;
    private System.Windows.Forms.DataGridViewTextBoxColumn dateTimeDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn typeDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn messageDataGridViewTextBoxColumn;
    private System.Windows.Forms.Button btnRefresh;
    private System.Windows.Forms.Button btnClear;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.DateTimePicker datetimeClearTo;
    private System.Windows.Forms.DateTimePicker datetimeClearFrom;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.CheckBox chBxClearAll;
    private System.Windows.Forms.TabPage tabPgSessionMessage;
    private System.Windows.Forms.DataGridView dgvSessionMessage;
    private System.Windows.Forms.BindingSource bsSessionMessage;
    private System.Windows.Forms.DataGridViewTextBoxColumn dateTimeDataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn messageDataGridViewTextBoxColumn1;
    private System.Windows.Forms.Button btnSessionMessageRefresh;
    private System.Windows.Forms.Button btnExport;
    private System.Windows.Forms.TabPage tabPgConnection;
    private System.Windows.Forms.Label lbPtsConnId;
    private System.Windows.Forms.Label label20;
    private System.Windows.Forms.Label lbLacConnId;
    private System.Windows.Forms.Label lbPtsConnIdStatus;
    private System.Windows.Forms.Label lbConn;
    private System.Windows.Forms.Label lbConnectionStatusTitile;
    private System.Windows.Forms.Button btnConnRefresh;
    private System.Windows.Forms.TabPage tabPgDataAnalyser;
    private System.Windows.Forms.TreeView twFolders;
    private System.Windows.Forms.TextBox tbDisplay;
    private System.Windows.Forms.TextBox tbQuery;
    private System.Windows.Forms.DataGridView dgwResult;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.Button btnQuery;
    private System.Windows.Forms.Button btnLogin;
    private System.Windows.Forms.TextBox tbPassword;
    private System.Windows.Forms.Label lbPassword;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.GroupBox gbConnection;
    private System.Windows.Forms.GroupBox gbSysTest;
    private System.Windows.Forms.Button btnSystemTest;
    private System.Windows.Forms.DataGridView dgvSystemTest;
    private System.Windows.Forms.TabPage tabPgVersion;
    private System.Windows.Forms.DataGridView dgvVersions;
    private System.Windows.Forms.Label lbTSVersion;
    private System.Windows.Forms.Label lbCompVersions;
    private System.Windows.Forms.Label lbOSVersionData;
    private System.Windows.Forms.Label lbTSVersionData;
    private System.Windows.Forms.Label lbOSVersion;
    private System.Windows.Forms.Label lbImageRunTimeRunTimeVersion;
    private System.Windows.Forms.Label lbImageRunTimeVersionData;
    private System.Windows.Forms.Label lbSeperator;
  }
}
