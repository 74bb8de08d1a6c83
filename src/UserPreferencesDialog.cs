/*
 * Shows a modal preferences form over the shared user settings. The constructor copies the current
 * settings into the controls. The OK handler writes the controls back, rebuilds the application's
 * column list, and saves. Cancel closes the form without writing anything back. The Server
 * Settings button hands off to the options provider, whatever the result of this form.
 */
using System;
using System.Windows.Forms;
using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Providers
{
    public class UserPreferencesDialog : Form
    {
        /// <summary>
        /// Day count stored for "Last 3 months"; it is also passed to the financial-year helper.
        /// </summary>
        private const int DefaultDays = 90;

        /// <summary>
        /// The dialog reads and changes the service's UserSettings object in place, then asks the
        /// service to persist it.
        /// </summary>
        private readonly UserSettingsService _userSettingsService;

        private System.ComponentModel.IContainer components;
        private CheckBox cbStartTimerOnCreation;
        private CheckBox cbSingleActiveTimer;
        private Button btnOK;
        private Button btnCancel;
        private CheckBox cbStopTimerOnUnits;
        private GroupBox groupBox1;
        private GroupBox groupBox3;
        private CheckBox cbxUseLastMatter;
        private GroupBox groupBox2;
        private Label label2;
        private Label label1;
        private NumericUpDown numUpDwnCacheDays;
        private GroupBox groupBox4;
        private CheckBox cBxWarnDeleteTimeEntry;
        private GroupBox groupBox5;
        private CheckBox cBxAmountReadOnly;
        private GroupBox groupBox6;
        private RadioButton radBtnEverything;
        private RadioButton radBtnCurrentFinYear;
        private RadioButton radBtnLastThreeMonths;
        private Label label4;
        private Button btnServerSettings;
        private Label lbWarnForDeletion2;
        private Label lbWarnDeleteDiffUser;

        public UserPreferencesDialog(UserSettingsService userSettingsService)
        {
            // Must run first, because the control fields are null until it creates them.
            InitializeComponent();

            _userSettingsService = userSettingsService;

            cbSingleActiveTimer.Checked = _userSettingsService.UserSettings.SingleActive;
            cbStartTimerOnCreation.Checked = _userSettingsService.UserSettings.StartOnNew;
            cbStopTimerOnUnits.Checked = _userSettingsService.UserSettings.StopOnUnits;
            cbxUseLastMatter.Checked = _userSettingsService.UserSettings.UseLastMatter;
            cBxWarnDeleteTimeEntry.Checked = _userSettingsService.UserSettings.WarnDeletingTimeEntry;
            cBxAmountReadOnly.Checked = _userSettingsService.UserSettings.AmountColumnReadOnly;

            // A stored value of zero or less leaves the designer default of 30 in the spinner.
            if (_userSettingsService.UserSettings.CacheDays > 0)
            {
                numUpDwnCacheDays.Value = _userSettingsService.UserSettings.CacheDays;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _userSettingsService.UserSettings.SingleActive = cbSingleActiveTimer.Checked;
            _userSettingsService.UserSettings.StartOnNew = cbStartTimerOnCreation.Checked;
            _userSettingsService.UserSettings.StopOnUnits = cbStopTimerOnUnits.Checked;
            _userSettingsService.UserSettings.UseLastMatter = cbxUseLastMatter.Checked;
            // The spinner runs from 0 to 30, so the cast never truncates a fraction and never goes
            // out of int range.
            _userSettingsService.UserSettings.CacheDays = (int) numUpDwnCacheDays.Value;
            _userSettingsService.UserSettings.WarnDeletingTimeEntry = cBxWarnDeleteTimeEntry.Checked;
            _userSettingsService.UserSettings.AmountColumnReadOnly = cBxAmountReadOnly.Checked;
            ChangedAmountColumnReadOnly();

            // If no radio button is checked, DownloadDays keeps whatever value it had before.
            if (radBtnLastThreeMonths.Checked)
                _userSettingsService.UserSettings.DownloadDays = DefaultDays;
            else if (radBtnCurrentFinYear.Checked)
                _userSettingsService.UserSettings.DownloadDays =
                    DateUtilities.GetDaysForCurrentFinancialYear(DateTime.Today, DefaultDays);
            else if (radBtnEverything.Checked)
                _userSettingsService.UserSettings.DownloadDays = 0;

            // A failed save is only logged; the settings changed above stay in memory, and the
            // dialog still closes with OK.
            try
            {
                _userSettingsService.SaveSettings(true);
            }
            catch (Exception ex)
            {
                LogHelper.LogError("Failed to save user settings - ", ex); 
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Takes a copy of the columns first, because Clear empties the live collection. It then
        /// sets IsReadOnly on the first column whose key is "Value" and re-adds every column in its
        /// original order. Without a "Value" column the list is still rebuilt, just unchanged.
        /// </summary>
        private void ChangedAmountColumnReadOnly()
        {
            var copyList = Application.Instance.Columns.ToList();
            foreach (var item in copyList)
            {
                if(item.Key == "Value")
                {
                    item.IsReadOnly = cBxAmountReadOnly.Checked;
                    break;
                }
            }

            Application.Instance.Columns.Clear();
            foreach (var col in copyList)
            {
                Application.Instance.Columns.Add(col);
            }
        }

        private void btnServerSettings_Click(object sender, EventArgs e)
        {
            // Runs straight away and is not undone by pressing Cancel here.
            Application.Instance.OptionsProvider.EditServerSettings();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. AcceptButton and CancelButton tie Enter to OK and Esc to Cancel, and
        /// btnCancel's DialogResult closes the form without running any handler.
        /// </summary>
        private void InitializeComponent()
        {
            cbStartTimerOnCreation = new System.Windows.Forms.CheckBox();
            cbSingleActiveTimer = new System.Windows.Forms.CheckBox();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            cbStopTimerOnUnits = new System.Windows.Forms.CheckBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            cbxUseLastMatter = new System.Windows.Forms.CheckBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            numUpDwnCacheDays = new System.Windows.Forms.NumericUpDown();
            groupBox4 = new System.Windows.Forms.GroupBox();
            cBxWarnDeleteTimeEntry = new System.Windows.Forms.CheckBox();
            groupBox5 = new System.Windows.Forms.GroupBox();
            cBxAmountReadOnly = new System.Windows.Forms.CheckBox();
            groupBox6 = new System.Windows.Forms.GroupBox();
            radBtnEverything = new System.Windows.Forms.RadioButton();
            radBtnCurrentFinYear = new System.Windows.Forms.RadioButton();
            radBtnLastThreeMonths = new System.Windows.Forms.RadioButton();
            label4 = new System.Windows.Forms.Label();
            btnServerSettings = new System.Windows.Forms.Button();
            lbWarnDeleteDiffUser = new System.Windows.Forms.Label();
            lbWarnForDeletion2 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numUpDwnCacheDays).BeginInit();
            groupBox4.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox6.SuspendLayout();
            SuspendLayout();
            // 
            // cbStartTimerOnCreation
            // 
            cbStartTimerOnCreation.AutoSize = true;
            cbStartTimerOnCreation.Location = new System.Drawing.Point(8, 23);
            cbStartTimerOnCreation.Margin = new System.Windows.Forms.Padding(4);
            cbStartTimerOnCreation.Name = "cbStartTimerOnCreation";
            cbStartTimerOnCreation.Size = new System.Drawing.Size(223, 21);
            cbStartTimerOnCreation.TabIndex = 0;
            cbStartTimerOnCreation.Text = "Start Timer on New Time Entry";
            cbStartTimerOnCreation.UseVisualStyleBackColor = true;
            // 
            // cbSingleActiveTimer
            // 
            cbSingleActiveTimer.AutoSize = true;
            cbSingleActiveTimer.Location = new System.Drawing.Point(8, 80);
            cbSingleActiveTimer.Margin = new System.Windows.Forms.Padding(4);
            cbSingleActiveTimer.Name = "cbSingleActiveTimer";
            cbSingleActiveTimer.Size = new System.Drawing.Size(196, 21);
            cbSingleActiveTimer.TabIndex = 1;
            cbSingleActiveTimer.Text = "One Active Timer Running";
            cbSingleActiveTimer.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            btnOK.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom
                                                                 | System.Windows.Forms.AnchorStyles.Right));
            btnOK.Location = new System.Drawing.Point(180, 614);
            btnOK.Margin = new System.Windows.Forms.Padding(4);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(100, 28);
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom
                                                                     | System.Windows.Forms.AnchorStyles.Right));
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(288, 614);
            btnCancel.Margin = new System.Windows.Forms.Padding(4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(100, 28);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // cbStopTimerOnUnits
            // 
            cbStopTimerOnUnits.AutoSize = true;
            cbStopTimerOnUnits.Location = new System.Drawing.Point(8, 52);
            cbStopTimerOnUnits.Margin = new System.Windows.Forms.Padding(4);
            cbStopTimerOnUnits.Name = "cbStopTimerOnUnits";
            cbStopTimerOnUnits.Size = new System.Drawing.Size(186, 21);
            cbStopTimerOnUnits.TabIndex = 5;
            cbStopTimerOnUnits.Text = "Stop Timer Automatically";
            cbStopTimerOnUnits.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(cbStartTimerOnCreation);
            groupBox1.Controls.Add(cbStopTimerOnUnits);
            groupBox1.Controls.Add(cbSingleActiveTimer);
            groupBox1.Location = new System.Drawing.Point(16, 15);
            groupBox1.Margin = new System.Windows.Forms.Padding(4);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(4);
            groupBox1.Size = new System.Drawing.Size(372, 123);
            groupBox1.TabIndex = 6;
            groupBox1.TabStop = false;
            groupBox1.Text = "Timer Settings";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(cbxUseLastMatter);
            groupBox3.Location = new System.Drawing.Point(16, 145);
            groupBox3.Margin = new System.Windows.Forms.Padding(4);
            groupBox3.Name = "groupBox3";
            groupBox3.Padding = new System.Windows.Forms.Padding(4);
            groupBox3.Size = new System.Drawing.Size(372, 64);
            groupBox3.TabIndex = 8;
            groupBox3.TabStop = false;
            groupBox3.Text = "New Time Entry Default";
            // 
            // cbxUseLastMatter
            // 
            cbxUseLastMatter.AutoSize = true;
            cbxUseLastMatter.Location = new System.Drawing.Point(8, 23);
            cbxUseLastMatter.Margin = new System.Windows.Forms.Padding(4);
            cbxUseLastMatter.Name = "cbxUseLastMatter";
            cbxUseLastMatter.Size = new System.Drawing.Size(151, 21);
            cbxUseLastMatter.TabIndex = 7;
            cbxUseLastMatter.Text = "Repeat Last Matter";
            cbxUseLastMatter.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(label1);
            groupBox2.Controls.Add(numUpDwnCacheDays);
            groupBox2.Location = new System.Drawing.Point(17, 362);
            groupBox2.Margin = new System.Windows.Forms.Padding(4);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new System.Windows.Forms.Padding(4);
            groupBox2.Size = new System.Drawing.Size(371, 79);
            groupBox2.TabIndex = 9;
            groupBox2.TabStop = false;
            groupBox2.Text = "Start Up Settings";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(169, 34);
            label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(42, 17);
            label2.TabIndex = 2;
            label2.Text = "days.";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(8, 34);
            label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(98, 17);
            label1.TabIndex = 1;
            label1.Text = "Cache the last";
            // 
            // numUpDwnCacheDays
            // 
            numUpDwnCacheDays.Location = new System.Drawing.Point(111, 32);
            numUpDwnCacheDays.Margin = new System.Windows.Forms.Padding(4);
            numUpDwnCacheDays.Maximum = new decimal(new int[] 
            {
                30,
                0,
                0,
                0
            });
            numUpDwnCacheDays.Name = "numUpDwnCacheDays";
            numUpDwnCacheDays.Size = new System.Drawing.Size(51, 22);
            numUpDwnCacheDays.TabIndex = 0;
            numUpDwnCacheDays.Value = new decimal(new int[] 
            {
                30,
                0,
                0,
                0
            });
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(lbWarnForDeletion2);
            groupBox4.Controls.Add(lbWarnDeleteDiffUser);
            groupBox4.Controls.Add(cBxWarnDeleteTimeEntry);
            groupBox4.Location = new System.Drawing.Point(17, 210);
            groupBox4.Margin = new System.Windows.Forms.Padding(4);
            groupBox4.Name = "groupBox4";
            groupBox4.Padding = new System.Windows.Forms.Padding(4);
            groupBox4.Size = new System.Drawing.Size(371, 72);
            groupBox4.TabIndex = 10;
            groupBox4.TabStop = false;
            groupBox4.Text = "Deleting Time Entry and Cost Recovery";
            // 
            // cBxWarnDeleteTimeEntry
            // 
            cBxWarnDeleteTimeEntry.AutoSize = true;
            cBxWarnDeleteTimeEntry.Location = new System.Drawing.Point(8, 28);
            cBxWarnDeleteTimeEntry.Margin = new System.Windows.Forms.Padding(4);
            cBxWarnDeleteTimeEntry.Name = "cBxWarnDeleteTimeEntry";
            cBxWarnDeleteTimeEntry.Size = new System.Drawing.Size(18, 17);
            cBxWarnDeleteTimeEntry.TabIndex = 7;
            cBxWarnDeleteTimeEntry.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(cBxAmountReadOnly);
            groupBox5.Location = new System.Drawing.Point(17, 290);
            groupBox5.Margin = new System.Windows.Forms.Padding(4);
            groupBox5.Name = "groupBox5";
            groupBox5.Padding = new System.Windows.Forms.Padding(4);
            groupBox5.Size = new System.Drawing.Size(371, 64);
            groupBox5.TabIndex = 11;
            groupBox5.TabStop = false;
            groupBox5.Text = "Columns Read/Write";
            // 
            // cBxAmountReadOnly
            // 
            cBxAmountReadOnly.AutoSize = true;
            cBxAmountReadOnly.Location = new System.Drawing.Point(8, 23);
            cBxAmountReadOnly.Margin = new System.Windows.Forms.Padding(4);
            cBxAmountReadOnly.Name = "cBxAmountReadOnly";
            cBxAmountReadOnly.Size = new System.Drawing.Size(149, 21);
            cBxAmountReadOnly.TabIndex = 7;
            cBxAmountReadOnly.Text = "'Value' is read only";
            cBxAmountReadOnly.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            groupBox6.Controls.Add(radBtnEverything);
            groupBox6.Controls.Add(radBtnCurrentFinYear);
            groupBox6.Controls.Add(radBtnLastThreeMonths);
            groupBox6.Controls.Add(label4);
            groupBox6.Location = new System.Drawing.Point(17, 448);
            groupBox6.Margin = new System.Windows.Forms.Padding(4);
            groupBox6.Name = "groupBox6";
            groupBox6.Padding = new System.Windows.Forms.Padding(4);
            groupBox6.Size = new System.Drawing.Size(371, 161);
            groupBox6.TabIndex = 14;
            groupBox6.TabStop = false;
            groupBox6.Text = "Download Settings";
            // 
            // radBtnEverything
            // 
            radBtnEverything.AutoSize = true;
            radBtnEverything.Location = new System.Drawing.Point(61, 126);
            radBtnEverything.Margin = new System.Windows.Forms.Padding(4);
            radBtnEverything.Name = "radBtnEverything";
            radBtnEverything.Size = new System.Drawing.Size(96, 21);
            radBtnEverything.TabIndex = 4;
            radBtnEverything.Text = "Everything";
            radBtnEverything.UseVisualStyleBackColor = true;
            // 
            // radBtnCurrentFinYear
            // 
            radBtnCurrentFinYear.AutoSize = true;
            radBtnCurrentFinYear.Location = new System.Drawing.Point(61, 96);
            radBtnCurrentFinYear.Margin = new System.Windows.Forms.Padding(4);
            radBtnCurrentFinYear.Name = "radBtnCurrentFinYear";
            radBtnCurrentFinYear.Size = new System.Drawing.Size(170, 21);
            radBtnCurrentFinYear.TabIndex = 3;
            radBtnCurrentFinYear.Text = "Current Financial Year";
            radBtnCurrentFinYear.UseVisualStyleBackColor = true;
            // 
            // radBtnLastThreeMonths
            // 
            radBtnLastThreeMonths.AutoSize = true;
            radBtnLastThreeMonths.Location = new System.Drawing.Point(61, 66);
            radBtnLastThreeMonths.Margin = new System.Windows.Forms.Padding(4);
            radBtnLastThreeMonths.Name = "radBtnLastThreeMonths";
            radBtnLastThreeMonths.Size = new System.Drawing.Size(118, 21);
            radBtnLastThreeMonths.TabIndex = 2;
            radBtnLastThreeMonths.Text = "Last 3 months";
            radBtnLastThreeMonths.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(8, 32);
            label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(327, 17);
            label4.TabIndex = 1;
            label4.Text = "Synchronise time entries and cost recoveries from:";
            // 
            // btnServerSettings
            // 
            btnServerSettings.Location = new System.Drawing.Point(17, 614);
            btnServerSettings.Margin = new System.Windows.Forms.Padding(4);
            btnServerSettings.Name = "btnServerSettings";
            btnServerSettings.Size = new System.Drawing.Size(129, 28);
            btnServerSettings.TabIndex = 15;
            btnServerSettings.Text = "Server Settings...";
            btnServerSettings.UseVisualStyleBackColor = true;
            btnServerSettings.Click += new System.EventHandler(btnServerSettings_Click);
            // 
            // lbWarnDeleteDiffUser
            // 
            lbWarnDeleteDiffUser.AutoSize = true;
            lbWarnDeleteDiffUser.Location = new System.Drawing.Point(34, 28);
            lbWarnDeleteDiffUser.Name = "lbWarnDeleteDiffUser";
            lbWarnDeleteDiffUser.Size = new System.Drawing.Size(281, 17);
            lbWarnDeleteDiffUser.TabIndex = 8;
            lbWarnDeleteDiffUser.Text = "Warn if time entry or cost recovery that was";
            lbWarnDeleteDiffUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbWarnForDeletion2
            // 
            lbWarnForDeletion2.AutoSize = true;
            lbWarnForDeletion2.Location = new System.Drawing.Point(34, 45);
            lbWarnForDeletion2.Name = "lbWarnForDeletion2";
            lbWarnForDeletion2.Size = new System.Drawing.Size(175, 17);
            lbWarnForDeletion2.TabIndex = 9;
            lbWarnForDeletion2.Text = "created by a different user";
            lbWarnForDeletion2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UserPreferencesDialog
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(404, 657);
            Controls.Add(btnServerSettings);
            Controls.Add(groupBox6);
            Controls.Add(groupBox5);
            Controls.Add(groupBox2);
            Controls.Add(groupBox4);
            Controls.Add(groupBox3);
            Controls.Add(groupBox1);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Margin = new System.Windows.Forms.Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UserPreferencesDialog";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "User Preferences";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numUpDwnCacheDays).EndInit();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            ResumeLayout(false);

        }

        #endregion
    }
}
