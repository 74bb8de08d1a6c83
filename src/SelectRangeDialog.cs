/*
 * Shows a modal dialog with from and to date pickers and returns them as a DateTimeRange. Both
 * pickers share one ValueChanged handler that keeps OK disabled while the range would run
 * backwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;

namespace Leap.Timesheet.Providers
{
    /// <summary>
    /// Asks for a from and a to date, both starting on today.
    /// </summary>
    public class SelectRangeDialog : Form
    {
        private IContainer components;
        private Label lblFrom;
        private Label lblTo;
        private DateTimePicker dtpFrom;
        private DateTimePicker dtpTo;
        private Button btnOK;
        private Button btnCancel;

        public SelectRangeDialog()
        {
            InitializeComponent();
            dtpFrom.Value = DateTime.Today;
            // Both pickers start on the same day, so the range starts valid and OK starts enabled.
            dtpTo.Value = DateTime.Today;
        }

        /// <returns>The two dates without a time of day; null when cancelled</returns>
        public DateTimeRange SelectDateRange()
        {
            if (ShowDialog() == DialogResult.OK)
            {
                return new DateTimeRange(dtpFrom.Value.Date, dtpTo.Value.Date);
            }
            // Null, not an empty range, signals a cancel; callers must check for it.
            return null;
        }

        /// <summary>
        /// OK is offered only while the to date is not before the from date.
        /// </summary>
        private void dtp_ValueChanged(object sender, EventArgs e)
        {
            // Compares dates only, so a same-day range is allowed. For example, from the 10th to
            // the 9th disables OK, and moving either picker back into order enables it again.
            btnOK.Enabled = dtpTo.Value.Date >= dtpFrom.Value.Date;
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
            this.lblFrom = new Label();
            this.lblTo = new Label();
            this.dtpFrom = new DateTimePicker();
            this.dtpTo = new DateTimePicker();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new Point(12, 16);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.TabIndex = 0;
            this.lblFrom.Text = "From:";
            // 
            // dtpFrom
            // 
            this.dtpFrom.Format = DateTimePickerFormat.Short;
            this.dtpFrom.Location = new Point(60, 12);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new Size(120, 20);
            this.dtpFrom.TabIndex = 1;
            this.dtpFrom.ValueChanged += new EventHandler(this.dtp_ValueChanged);
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new Point(12, 46);
            this.lblTo.Name = "lblTo";
            this.lblTo.TabIndex = 2;
            this.lblTo.Text = "To:";
            // 
            // dtpTo
            // 
            this.dtpTo.Format = DateTimePickerFormat.Short;
            this.dtpTo.Location = new Point(60, 42);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new Size(120, 20);
            this.dtpTo.TabIndex = 3;
            this.dtpTo.ValueChanged += new EventHandler(this.dtp_ValueChanged);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(24, 76);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(105, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SelectRangeDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(194, 111);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.dtpTo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectRangeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Date Range";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
