/*
 * Modal picker over Application.Instance.Tasks that keeps tasks whose Code or Description holds
 * the search text, ignoring case, and shows both in two columns. FindTask stores the caller's
 * current task, seeds the search box, fills the list and shows the dialog; typing rebuilds the
 * list through TextChanged. The chosen row's Tag gives the result, and any exit without a selected
 * row gives back the stored current task, so the caller's value stays as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;
using Application = Leap.Timesheet.ObjectModel.Application;
using Task = Leap.Timesheet.ObjectModel.Task;

namespace Leap.Timesheet.Providers
{
    /// <summary>
    /// Lists the application's tasks whose code or description holds the search text, and returns
    /// the one chosen.
    /// </summary>
    public class FindTaskDialog : Form
    {
        /// <summary>
        /// Set at the start of each FindTask call and read only as it returns, as the fallback
        /// result.
        /// </summary>
        private Task _currentTask;

        private IContainer components;
        private TextBox txtFind;
        private ListView lvwTasks;
        private ColumnHeader columnHeaderCode;
        private ColumnHeader columnHeaderDescription;
        private Label lblNoResults;
        private Button btnOK;
        private Button btnCancel;

        public FindTaskDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The dialog is reused, so each call starts from the given search text with no row
        /// selected, unless the search matched rows: then the first is selected so Return takes it.
        /// The object model ties no task to a matter, so relatedMatter does not narrow the list.
        /// </summary>
        /// <returns>The chosen task; on Cancel, or OK with no row chosen, currentTask</returns>
        public Task FindTask(Matter relatedMatter, Task currentTask, string searchValue)
        {
            _currentTask = currentTask;
            txtFind.Text = searchValue ?? "";
            // Run even when setting Text already ran it, since an unchanged text raises no
            // TextChanged and the old rows would stay.
            Populate();
            if (txtFind.Text.Length > 0 && lvwTasks.Items.Count > 0)
            {
                lvwTasks.Items[0].Selected = true;
            }
            RefreshControls();
            if (ShowDialog() == DialogResult.OK && lvwTasks.SelectedItems.Count > 0)
            {
                return (Task)lvwTasks.SelectedItems[0].Tag;
            }
            return _currentTask;
        }

        private void Populate()
        {
            string match = txtFind.Text.ToLower();
            lvwTasks.BeginUpdate();
            lvwTasks.Items.Clear();
            foreach (Task task in Application.Instance.Tasks)
            {
                if (Contains(task.Code, match) || Contains(task.Description, match))
                {
                    // The first string fills the Code column and the second the Description
                    // subitem, in the order of the column headers.
                    ListViewItem item = new ListViewItem(new string[] { task.Code, task.Description });
                    item.Tag = task;
                    lvwTasks.Items.Add(item);
                }
            }
            lvwTasks.EndUpdate();
            lblNoResults.Visible = lvwTasks.Items.Count == 0;
        }

        /// <summary>
        /// Lowercases the field to match the search, which Populate has already lowercased; a null
        /// field never matches, so a task is listed when either field holds the text, e.g. "rev"
        /// matches code "REV" or description "Review".
        /// </summary>
        private static bool Contains(string value, string match)
        {
            return value != null && value.ToLower().Contains(match);
        }

        private void RefreshControls()
        {
            btnOK.Enabled = lvwTasks.SelectedItems.Count > 0;
        }

        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            Populate();
            RefreshControls();
        }

        private void txtFind_KeyDown(object sender, KeyEventArgs e)
        {
            // Down moves focus from the search box to the first row, so Return, which triggers the
            // AcceptButton, can take it without the mouse.
            if (e.KeyCode == Keys.Down && lvwTasks.Items.Count > 0)
            {
                lvwTasks.Focus();
                lvwTasks.Items[0].Selected = true;
            }
        }

        private void lvwTasks_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshControls();
        }

        private void lvwTasks_DoubleClick(object sender, EventArgs e)
        {
            if (lvwTasks.SelectedItems.Count > 0)
            {
                DialogResult = DialogResult.OK;
            }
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
            this.txtFind = new TextBox();
            this.lvwTasks = new ListView();
            this.columnHeaderCode = new ColumnHeader();
            this.columnHeaderDescription = new ColumnHeader();
            this.lblNoResults = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // txtFind
            // 
            this.txtFind.Location = new Point(12, 12);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new Size(328, 20);
            this.txtFind.TabIndex = 0;
            this.txtFind.TextChanged += new EventHandler(this.txtFind_TextChanged);
            this.txtFind.KeyDown += new KeyEventHandler(this.txtFind_KeyDown);
            // 
            // lvwTasks
            // 
            this.lvwTasks.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderCode,
            this.columnHeaderDescription});
            this.lvwTasks.FullRowSelect = true;
            this.lvwTasks.HideSelection = false;
            this.lvwTasks.Location = new Point(12, 38);
            this.lvwTasks.MultiSelect = false;
            this.lvwTasks.Name = "lvwTasks";
            this.lvwTasks.Size = new Size(328, 220);
            this.lvwTasks.TabIndex = 1;
            this.lvwTasks.UseCompatibleStateImageBehavior = false;
            this.lvwTasks.View = System.Windows.Forms.View.Details;
            this.lvwTasks.SelectedIndexChanged += new EventHandler(this.lvwTasks_SelectedIndexChanged);
            this.lvwTasks.DoubleClick += new EventHandler(this.lvwTasks_DoubleClick);
            // 
            // columnHeaderCode
            // 
            this.columnHeaderCode.Text = "Code";
            this.columnHeaderCode.Width = 80;
            // 
            // columnHeaderDescription
            // 
            this.columnHeaderDescription.Text = "Description";
            this.columnHeaderDescription.Width = 220;
            // 
            // lblNoResults
            // 
            this.lblNoResults.AutoSize = true;
            this.lblNoResults.BackColor = Color.White;
            this.lblNoResults.Location = new Point(17, 64);
            this.lblNoResults.Name = "lblNoResults";
            this.lblNoResults.TabIndex = 4;
            this.lblNoResults.Text = "No results for this search";
            this.lblNoResults.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(184, 264);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(265, 264);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FindTaskDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(352, 299);
            this.Controls.Add(this.lblNoResults);
            this.Controls.Add(this.lvwTasks);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindTaskDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Task Selection";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
