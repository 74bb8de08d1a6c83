/*
 * Lets the user move column names between a visible list and a hidden list, reorder the visible
 * ones, and set whether a column is highlighted when entered. The two lists given to the
 * constructor are changed in place and handed back through VisibleColumns and HiddenColumns, so
 * closing the dialog does not undo those moves. Each move handler edits the lists, rebuilds both
 * list boxes from them and then restores a selection. The highlight checkbox writes straight to a
 * Column object, taken from the cost recovery columns when the selected view is named "Cost
 * Recoveries" and from the regular columns otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;
using View = Leap.Timesheet.ObjectModel.View;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Providers {

    /// <summary>
    /// EditColumnsDialog class for Edit Columns Dialog. The Edit Columns Dialog provided means the end user can determine what 
    /// columns to display in Grid Views and Worksheets aswell as the order of the columns.
    /// </summary>
    public class EditColumnsDialog : Form {

        /// <summary>
        /// Compared with the selected view's name to decide which column set to look names up in.
        /// </summary>
        private const string CostRecoveriesViewName = "Cost Recoveries";

        /// <summary>
        /// Same list instances the caller passed in; every move changes the caller's lists
        /// directly.
        /// </summary>
        private readonly List<string> _visibleColumns;
        private readonly List<string> _hiddenColumns;

        private IContainer components;
        private ListBox lbSelectedColumns;
        private ListBox lbNonSelectedColumns;
        private Button btnUp;
        private Button btnDown;
        private Button btnLeft;
        private Button btnRight;
        private Label label1;
        private Button btnOkay;
        private Button btnCancel;
        private Label label2;
        private CheckBox cbFieldHighlight;
    
        #region Constructor/Dispose
        /// <summary>
        /// Create a new instance of a EditColumnsDialog class
        /// </summary>
        /// <param name="visibleColumns">List&lt;string&gt; object containing the currently selected columns</param>
        /// <param name="nonVisibleColumns">List&lt;string&gt; object containing the currently non-selected columns</param>
        public EditColumnsDialog(List<string> visibleColumns, List<string> nonVisibleColumns) {
            // Must run before PopulateList, because the list boxes are created here.
            InitializeComponent();
            _visibleColumns = visibleColumns;
            _hiddenColumns = nonVisibleColumns;
            PopulateList();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Properties
        public List<string> VisibleColumns {
            get { return _visibleColumns; }
        }

        public List<string> HiddenColumns {
            get { return _hiddenColumns; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Rebuilds both boxes from the lists; clearing the items drops the selection, which is why
        /// the handlers set SelectedIndex again afterwards.
        /// </summary>
        private void PopulateList() {
            lbNonSelectedColumns.Items.Clear();
            foreach (string columnName in _hiddenColumns) {
                lbNonSelectedColumns.Items.Add(columnName);
            }
            lbSelectedColumns.Items.Clear();
            foreach (string columnName in _visibleColumns) {
                lbSelectedColumns.Items.Add(columnName);
            }
        }

        private static string SelectedViewName() {
            View selectedView = Application.Instance.Views.ViewSelected;
            // With no view selected the name is empty, so the regular column set is used.
            return selectedView != null ? selectedView.Name : string.Empty;
        }

        private static Column FindColumn(string columnName) {
            if (SelectedViewName().Equals(CostRecoveriesViewName)) {
                return Application.Instance.CostRecoveryColumns.FindByName(columnName);
            }
            return Application.Instance.Columns.FindByName(columnName);
        }
        #endregion

        #region Event Handlers
        private void btnRight_Click(object sender, EventArgs e) {
            string columnName = (string)lbSelectedColumns.SelectedItem;
            int index = lbSelectedColumns.SelectedIndex;
            // When nothing is selected the cast yields null and the lists are left unchanged,
            // though both boxes are still rebuilt.
            if (!string.IsNullOrEmpty(columnName)) {
                _visibleColumns.Remove(columnName);
                _hiddenColumns.Add(columnName);
            }
            PopulateList();
            if (_visibleColumns.Count > 0) {
                // Keeps the same position, clamped to the new last item: with 5 visible columns
                // and index 4 moved out, 4 remain and index 4 is not below 3, so index 3 is
                // selected; moving out index 1 selects the column that slid into slot 1.
                lbSelectedColumns.SelectedIndex = index < _visibleColumns.Count - 1 ? index : _visibleColumns.Count - 1;
            } else {
                // Nothing is left to select, so the button is turned off directly.
                btnRight.Enabled = false;
            }
        }

        private void btnLeft_Click(object sender, EventArgs e) {
            string columnName = (string)lbNonSelectedColumns.SelectedItem;
            int index = lbNonSelectedColumns.SelectedIndex;
            if (!string.IsNullOrEmpty(columnName)) {
                _hiddenColumns.Remove(columnName);
                _visibleColumns.Add(columnName);
            }
            PopulateList();
            if (_hiddenColumns.Count > 0) {
                lbNonSelectedColumns.SelectedIndex = index < _hiddenColumns.Count - 1 ? index : _hiddenColumns.Count - 1;
            } else {
                btnLeft.Enabled = false;
            }
        }

        private void btnUp_Click(object sender, EventArgs e) {
            string columnName = (string)lbSelectedColumns.SelectedItem;
            int index = lbSelectedColumns.SelectedIndex;
            _visibleColumns.Remove(columnName);
            // btnUp is enabled only when the index is above 0, so index - 1 is a valid slot; at
            // index 2 the column is removed and reinserted at 1.
            _visibleColumns.Insert(index - 1, columnName);
            PopulateList();
            lbSelectedColumns.SelectedIndex = index - 1;
        }

        private void btnDown_Click(object sender, EventArgs e) {
            string columnName = (string)lbSelectedColumns.SelectedItem;
            int index = lbSelectedColumns.SelectedIndex;
            _visibleColumns.Remove(columnName);
            // btnDown is enabled only when the item is not last, and the removal shortens the list
            // by one, so index + 1 is at most Count: with 5 items and index 3 the column is
            // reinserted at 4, the end.
            _visibleColumns.Insert(index + 1, columnName);
            PopulateList();
            lbSelectedColumns.SelectedIndex = index + 1;
        }

        private void lbNonSelectedColumns_SelectedValueChanged(object sender, EventArgs e) {
            btnLeft.Enabled = lbNonSelectedColumns.SelectedIndex >= 0;
        }

        private void lbSelectedColumns_SelectedValueChanged(object sender, EventArgs e) {
            string selectedName = (string)lbSelectedColumns.SelectedItem;
            Column column;
            string compulsoryName;
            if (SelectedViewName().Equals(CostRecoveriesViewName)) {
                Columns costRecoveryColumns = Application.Instance.CostRecoveryColumns;
                column = costRecoveryColumns.FindByName(selectedName);
                compulsoryName = costRecoveryColumns.CompulsoryColumns.Find(name => name == selectedName);
            } else {
                column = Application.Instance.Columns.FindByName(selectedName);
                compulsoryName = Application.Instance.Columns.CompulsoryColumns.Find(name => name == selectedName);
            }

            bool highlighted = false;
            bool editable = false;
            // Memo columns and read-only columns are never offered the highlight option.
            if (column != null && !(column is MemoColumn)) {
                highlighted = column.HighlightWhenEntered;
                editable = !column.IsReadOnly;
            }

            if (editable) {
                cbFieldHighlight.Enabled = true;
                cbFieldHighlight.Checked = highlighted;
            } else {
                // Setting Checked raises CheckedChanged; the handler leaves the column alone while
                // the checkbox is disabled, so the stored highlight setting is kept.
                cbFieldHighlight.Enabled = false;
                // Setting Checked here raises CheckedChanged, but that handler ignores changes
                // while the checkbox is disabled.
                cbFieldHighlight.Checked = false;
            }

            int selectedIndex = lbSelectedColumns.SelectedIndex;
            // Find returns null for a column that is not compulsory; compulsory columns cannot be
            // moved to the hidden list.
            btnRight.Enabled = string.IsNullOrEmpty(compulsoryName) && selectedIndex >= 0;
            btnUp.Enabled = selectedIndex > 0;
            btnDown.Enabled = selectedIndex >= 0 && selectedIndex != lbSelectedColumns.Items.Count - 1;
        }

        private void lbNonSelectedColumns_Enter(object sender, EventArgs e) {
            // Entering one box clears the other box's selection; its SelectedValueChanged handler
            // then turns off that side's move buttons.
            lbSelectedColumns.SelectedIndex = -1;
        }

        private void lbSelectedColumns_Enter(object sender, EventArgs e) {
            lbNonSelectedColumns.SelectedIndex = -1;
        }

        private void cbFieldHighlight_CheckedChanged(object sender, EventArgs e) {
            // Uses the same view-based choice of column set as the selection handler, so the flag
            // is written to the column that was shown.
            Column column = FindColumn((string)lbSelectedColumns.SelectedItem);
            if (column != null && cbFieldHighlight.Enabled) {
                column.HighlightWhenEntered = cbFieldHighlight.Checked;
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The move buttons and checkbox start disabled until a selection enables them, and OK and
        /// Cancel close the dialog through their DialogResult values.
        /// </summary>
        private void InitializeComponent() {
            this.lbSelectedColumns = new ListBox();
            this.lbNonSelectedColumns = new ListBox();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.btnLeft = new Button();
            this.btnRight = new Button();
            this.label1 = new Label();
            this.btnOkay = new Button();
            this.btnCancel = new Button();
            this.label2 = new Label();
            this.cbFieldHighlight = new CheckBox();
            this.SuspendLayout();
            // 
            // lbSelectedColumns
            // 
            this.lbSelectedColumns.FormattingEnabled = true;
            this.lbSelectedColumns.ItemHeight = 16;
            this.lbSelectedColumns.Location = new Point(16, 38);
            this.lbSelectedColumns.Margin = new Padding(4, 4, 4, 4);
            this.lbSelectedColumns.Name = "lbSelectedColumns";
            this.lbSelectedColumns.Size = new Size(199, 244);
            this.lbSelectedColumns.TabIndex = 0;
            this.lbSelectedColumns.Enter += new EventHandler(this.lbSelectedColumns_Enter);
            this.lbSelectedColumns.SelectedValueChanged += new EventHandler(this.lbSelectedColumns_SelectedValueChanged);
            // 
            // lbNonSelectedColumns
            // 
            this.lbNonSelectedColumns.FormattingEnabled = true;
            this.lbNonSelectedColumns.ItemHeight = 16;
            this.lbNonSelectedColumns.Location = new Point(297, 38);
            this.lbNonSelectedColumns.Margin = new Padding(4, 4, 4, 4);
            this.lbNonSelectedColumns.Name = "lbNonSelectedColumns";
            this.lbNonSelectedColumns.Size = new Size(207, 244);
            this.lbNonSelectedColumns.TabIndex = 1;
            this.lbNonSelectedColumns.Enter += new EventHandler(this.lbNonSelectedColumns_Enter);
            this.lbNonSelectedColumns.SelectedValueChanged += new EventHandler(this.lbNonSelectedColumns_SelectedValueChanged);
            // 
            // btnUp
            // 
            this.btnUp.Enabled = false;
            this.btnUp.Location = new Point(224, 38);
            this.btnUp.Margin = new Padding(4, 4, 4, 4);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(65, 28);
            this.btnUp.TabIndex = 2;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Enabled = false;
            this.btnDown.Location = new Point(224, 74);
            this.btnDown.Margin = new Padding(4, 4, 4, 4);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(65, 28);
            this.btnDown.TabIndex = 3;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.Enabled = false;
            this.btnLeft.Location = new Point(224, 140);
            this.btnLeft.Margin = new Padding(4, 4, 4, 4);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new Size(65, 28);
            this.btnLeft.TabIndex = 4;
            this.btnLeft.Text = "<";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new EventHandler(this.btnLeft_Click);
            // 
            // btnRight
            // 
            this.btnRight.Enabled = false;
            this.btnRight.Location = new Point(224, 176);
            this.btnRight.Margin = new Padding(4, 4, 4, 4);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new Size(65, 28);
            this.btnRight.TabIndex = 5;
            this.btnRight.Text = ">";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new EventHandler(this.btnRight_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 18);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(125, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "Selected Columns:";
            // 
            // btnOkay
            // 
            this.btnOkay.DialogResult = DialogResult.OK;
            this.btnOkay.Location = new Point(297, 290);
            this.btnOkay.Margin = new Padding(4, 4, 4, 4);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new Size(100, 28);
            this.btnOkay.TabIndex = 7;
            this.btnOkay.Text = "OK";
            this.btnOkay.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(405, 290);
            this.btnCancel.Margin = new Padding(4, 4, 4, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 28);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(293, 18);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(89, 17);
            this.label2.TabIndex = 9;
            this.label2.Text = "Not Selected";
            // 
            // cbFieldHighlight
            // 
            this.cbFieldHighlight.AutoSize = true;
            this.cbFieldHighlight.Enabled = false;
            this.cbFieldHighlight.Location = new Point(16, 297);
            this.cbFieldHighlight.Margin = new Padding(4, 4, 4, 4);
            this.cbFieldHighlight.Name = "cbFieldHighlight";
            this.cbFieldHighlight.Size = new Size(205, 21);
            this.cbFieldHighlight.TabIndex = 10;
            this.cbFieldHighlight.Text = "Highlight field when entered";
            this.cbFieldHighlight.UseVisualStyleBackColor = true;
            this.cbFieldHighlight.CheckedChanged += new EventHandler(this.cbFieldHighlight_CheckedChanged);
            // 
            // EditColumnsDialog
            // 
            this.AcceptButton = this.btnOkay;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(525, 330);
            this.Controls.Add(this.cbFieldHighlight);
            this.Controls.Add(this.lbNonSelectedColumns);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOkay);
            this.Controls.Add(this.lbSelectedColumns);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditColumnsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Columns";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
    
}
