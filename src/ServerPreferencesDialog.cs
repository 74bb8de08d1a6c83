/*
 * Lets the user edit the two server addresses held in the application's shared ServerSettings. The
 * constructor copies the stored addresses into the text boxes. The Test buttons check the trimmed
 * text through the matching data provider without storing it. Closing with OK writes both trimmed
 * addresses back into the shared settings object and has the configuration provider save it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Providers
{
    /// <summary>
    /// Edits the addresses of the accounting server and the timesheet server, tests each, and
    /// saves both on OK.
    /// </summary>
    public class ServerPreferencesDialog : Form
    {
        private IContainer components;
        private Label lblLaAddress;
        private TextBox txtLaAddress;
        private Button btnTestLa;
        private Label lblLaStatus;
        private Label lblLtsAddress;
        private TextBox txtLtsAddress;
        private Button btnTestLts;
        private Label lblLtsStatus;
        private Button btnOK;
        private Button btnCancel;

        public ServerPreferencesDialog()
        {
            InitializeComponent();
            ServerSettings settings = Application.Instance.ServerSettings;
            txtLaAddress.Text = settings.Address;
            // ServerSettings never hands out a null TimesheetServer, so this read needs no check.
            txtLtsAddress.Text = settings.TimesheetServer.Address;
        }

        /// <summary>
        /// The settings change only when the dialog closes with OK, whether through the button or
        /// the Return key.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The close box and the Escape key end with Cancel, so only OK reaches this branch.
            if (DialogResult == DialogResult.OK)
            {
                ServerSettings settings = Application.Instance.ServerSettings;
                // Trimming keeps leading and trailing spaces out of the stored address, the same
                // trimmed text the Test buttons checked.
                settings.Address = txtLaAddress.Text.Trim();
                settings.TimesheetServer.Address = txtLtsAddress.Text.Trim();
                // The save runs before base.OnFormClosing raises FormClosing, so handlers of that
                // event find the new settings already stored.
                Application.Instance.ConfigurationProvider.SaveServerSettings(settings);
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Tests the address as typed, which need not be saved yet. The call blocks until the
        /// server answers or the provider's timeout ends.
        /// </summary>
        private static void ShowTest(Label status, Func<bool> test)
        {
            status.Text = "Testing...";
            // Forces the label to repaint now, because the test below blocks the UI thread and no
            // paint would happen until it returns.
            status.Refresh();
            Cursor.Current = Cursors.WaitCursor;
            bool connected = test();
            Cursor.Current = Cursors.Default;
            // Only a true result counts as success; the status stays until the next test or an
            // edit of its address.
            status.ForeColor = connected ? Color.DarkGreen : Color.Red;
            status.Text = connected ? "Connection succeeded" : "Connection failed";
        }

        private void btnTestLa_Click(object sender, EventArgs e)
        {
            string address = txtLaAddress.Text.Trim();
            ShowTest(lblLaStatus, () => Application.Instance.LaDataProvider.TestConnection(address));
        }

        private void btnTestLts_Click(object sender, EventArgs e)
        {
            string address = txtLtsAddress.Text.Trim();
            ShowTest(lblLtsStatus, () => Application.Instance.LtsDataProvider.TestConnection(address));
        }

        private void txtLaAddress_TextChanged(object sender, EventArgs e)
        {
            // Clears the old result on any edit, so a status never describes an address other than
            // the one shown.
            lblLaStatus.Text = "";
        }

        private void txtLtsAddress_TextChanged(object sender, EventArgs e)
        {
            lblLtsStatus.Text = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblLaAddress = new Label();
            this.txtLaAddress = new TextBox();
            this.btnTestLa = new Button();
            this.lblLaStatus = new Label();
            this.lblLtsAddress = new Label();
            this.txtLtsAddress = new TextBox();
            this.btnTestLts = new Button();
            this.lblLtsStatus = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblLaAddress
            // 
            this.lblLaAddress.AutoSize = true;
            this.lblLaAddress.Location = new Point(12, 12);
            this.lblLaAddress.Name = "lblLaAddress";
            this.lblLaAddress.TabIndex = 0;
            this.lblLaAddress.Text = "Accounting server address:";
            // 
            // txtLaAddress
            // 
            this.txtLaAddress.Location = new Point(12, 30);
            this.txtLaAddress.Name = "txtLaAddress";
            this.txtLaAddress.Size = new Size(300, 20);
            this.txtLaAddress.TabIndex = 1;
            this.txtLaAddress.TextChanged += new EventHandler(this.txtLaAddress_TextChanged);
            // 
            // btnTestLa
            // 
            this.btnTestLa.Location = new Point(318, 28);
            this.btnTestLa.Name = "btnTestLa";
            this.btnTestLa.Size = new Size(75, 23);
            this.btnTestLa.TabIndex = 2;
            this.btnTestLa.Text = "Test";
            this.btnTestLa.UseVisualStyleBackColor = true;
            this.btnTestLa.Click += new EventHandler(this.btnTestLa_Click);
            // 
            // lblLaStatus
            // 
            this.lblLaStatus.AutoSize = true;
            this.lblLaStatus.Location = new Point(12, 54);
            this.lblLaStatus.Name = "lblLaStatus";
            this.lblLaStatus.TabIndex = 3;
            // 
            // lblLtsAddress
            // 
            this.lblLtsAddress.AutoSize = true;
            this.lblLtsAddress.Location = new Point(12, 80);
            this.lblLtsAddress.Name = "lblLtsAddress";
            this.lblLtsAddress.TabIndex = 4;
            this.lblLtsAddress.Text = "Timesheet server address:";
            // 
            // txtLtsAddress
            // 
            this.txtLtsAddress.Location = new Point(12, 98);
            this.txtLtsAddress.Name = "txtLtsAddress";
            this.txtLtsAddress.Size = new Size(300, 20);
            this.txtLtsAddress.TabIndex = 5;
            this.txtLtsAddress.TextChanged += new EventHandler(this.txtLtsAddress_TextChanged);
            // 
            // btnTestLts
            // 
            this.btnTestLts.Location = new Point(318, 96);
            this.btnTestLts.Name = "btnTestLts";
            this.btnTestLts.Size = new Size(75, 23);
            this.btnTestLts.TabIndex = 6;
            this.btnTestLts.Text = "Test";
            this.btnTestLts.UseVisualStyleBackColor = true;
            this.btnTestLts.Click += new EventHandler(this.btnTestLts_Click);
            // 
            // lblLtsStatus
            // 
            this.lblLtsStatus.AutoSize = true;
            this.lblLtsStatus.Location = new Point(12, 122);
            this.lblLtsStatus.Name = "lblLtsStatus";
            this.lblLtsStatus.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(237, 150);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(318, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ServerPreferencesDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(405, 185);
            this.Controls.Add(this.lblLaAddress);
            this.Controls.Add(this.txtLaAddress);
            this.Controls.Add(this.btnTestLa);
            this.Controls.Add(this.lblLaStatus);
            this.Controls.Add(this.lblLtsAddress);
            this.Controls.Add(this.txtLtsAddress);
            this.Controls.Add(this.btnTestLts);
            this.Controls.Add(this.lblLtsStatus);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerPreferencesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Server Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
