/*
 * Shows a small modal dialog with one date picker, OK and Cancel, and hands the picked day back to
 * the caller of SelectDate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Leap.Timesheet.Providers
{
    /// <summary>
    /// Asks for one date, starting on today. A date picker rather than a calendar, since Mono's
    /// calendar control draws no day numbers.
    /// </summary>
    public class SelectDateDialog : Form
    {
        private IContainer components;
        private DateTimePicker dtpDate;
        private Button btnOK;
        private Button btnCancel;

        public SelectDateDialog()
        {
            InitializeComponent();
            // Set after InitializeComponent, which creates the picker; before that call dtpDate is
            // null.
            dtpDate.Value = DateTime.Today;
        }

        /// <returns>The chosen date without a time of day; DateTime.MinValue when cancelled</returns>
        public DateTime SelectDate()
        {
            if (ShowDialog() == DialogResult.OK)
            {
                // Date drops any time part the picker carries, so callers can compare whole days.
                return dtpDate.Value.Date;
            }
            // A caller must test for MinValue to tell a cancel from a picked date.
            return DateTime.MinValue;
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
            this.dtpDate = new DateTimePicker();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // dtpDate
            // 
            this.dtpDate.Format = DateTimePickerFormat.Short;
            this.dtpDate.Location = new Point(12, 12);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new Size(156, 20);
            this.dtpDate.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(12, 44);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(93, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SelectDateDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(180, 79);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectDateDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Date";
            this.ResumeLayout(false);
        }
    }
}
