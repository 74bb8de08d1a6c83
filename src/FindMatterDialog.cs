/*
 * Shows a modal dialog where the user picks a matter from the active matters, filtered by typed
 * text. FindMatter loads the list and the starting text, then shows the dialog. OnShown binds the
 * grid and runs the first search. After that, each edit restarts a 300 ms timer, and its tick runs
 * Search again. Search refills the bound results while _searching blocks selection handling, then
 * sets _matter and the OK button from the grid selection. If the dialog is not accepted,
 * FindMatter returns the matter of the active time entry or cost recovery row, or Matter.Empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Leap.Timesheet.Common.Controls;
using Leap.Timesheet.ObjectModel;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Providers {
	/// <summary>
	/// Find Matter Dialog
	/// </summary>
	public class FindMatterDialog : Form {
		/// <summary>
		/// Debounce timer: every keystroke restarts it, so Search runs only after typing pauses for
		/// 300 ms.
		/// </summary>
		private readonly Timer _timer;

		private readonly BindingListCollection<Matter> _results = new BindingListCollection<Matter>();
		/// <summary>
		/// Set only by FindMatter, and Search loops over it, so FindMatter must run before the
		/// dialog is shown.
		/// </summary>
		private List<Matter> _matterList;
		private Matter _matter;
		private bool _searching;
		/// <summary>
		/// True from FindMatter until the first SetFocus. It stops the initial text from arming the
		/// timer and lets SetFocus act only once.
		/// </summary>
		private bool _firstRun;

		private IContainer components;
		private Button btnCancel;
		private Button btnOK;
		private TextBox txtFind;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private FindDataGridView dataGridView1;
		private Label lblNoResults;
		private RadioButton rbAllMatters;
		private RadioButton radioButton2;
		private Button butSearch;
		private DataGridViewTextBoxColumn TaskColumn;
		private DataGridViewTextBoxColumn TypeColumn;
		private DataGridViewTextBoxColumn ClientLongNameColumn;
		private DataGridViewTextBoxColumn DescriptionColumn;
		private DataGridViewTextBoxColumn FillColumn;

		/// <summary>
		/// FindMatterDialog Constructor
		/// </summary>
		public FindMatterDialog() {
			InitializeComponent();
			_timer = new Timer();
			_timer.Interval = 300;
			_timer.Tick += OnTick;
			// The grid gets only the designer columns, which bind to Matter properties by
			// DataPropertyName.
			dataGridView1.AutoGenerateColumns = false;
			dataGridView1.SelectionChanged += dataGridView1_SelectionChanged;
		}

		/// <summary>
		/// OnShown form event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnShown(EventArgs e) {
			base.OnShown(e);
			// The first Search uses the text that FindMatter put in the box.
			dataGridView1.DataSource = _results;
			Search();
			txtFind.Focus();
		}

		/// <summary>
		/// With starting text that has matches, for example FindMatter("smith") finding two, focus
		/// moves to the grid with row 0 selected. Otherwise the text box keeps focus with no row
		/// selected.
		/// </summary>
		private void SetFocus() {
			if (!_firstRun) {
				return;
			}
			_firstRun = false;
			if (!string.IsNullOrEmpty(txtFind.Text) && dataGridView1.Rows.Count > 0) {
				dataGridView1.Focus();
				dataGridView1.Rows[0].Selected = true;
			}
			else {
				txtFind.Focus();
				dataGridView1.ClearSelection();
			}
		}

		private void OnTick(object sender, EventArgs e) {
			// Stopping first means one pause gives one search.
			_timer.Stop();
			Search();
		}

		private void Search() {
			Cursor.Current = Cursors.WaitCursor;
			_searching = true;
			lblNoResults.Visible = false;
			_results.Clear();

			// Empty text lists every active matter; other text is lowercased before ContainsText.
			string match = txtFind.Text.ToLower();
			if (string.IsNullOrEmpty(match)) {
				foreach (Matter matter in _matterList) {
					_results.Add(matter);
				}
			}
			else {
				foreach (Matter matter in _matterList) {
					if (matter.ContainsText(match)) {
						_results.Add(matter);
					}
				}
			}

			// The grid has no selection after a refill, so OK stays disabled until a row is chosen.
			if (_results.Count > 0) {
				dataGridView1.ClearSelection();
			} else {
				lblNoResults.Text = "No results for this search";
				lblNoResults.Visible = true;
			}

			_searching = false;
			// Called after _searching is cleared, so _matter and OK match the refilled grid, which
			// has no selection, so OK is disabled.
			dataGridView1_SelectionChanged(dataGridView1, EventArgs.Empty);
			Cursor.Current = Cursors.Default;
			// Runs last so it sees the final row count.
			SetFocus();
		}

		private bool PassesSearchFilter(Matter matter) {
			string match = txtFind.Text.ToLower();
			if (string.IsNullOrEmpty(match)) {
				return true;
			}
			return matter.ContainsText(match);
		}

		private void txtFind_TextChanged(object sender, EventArgs e) {
			// While _firstRun is set, the text assigned in FindMatter does not start the timer,
			// because OnShown already searches it.
			if (!_firstRun) {
				_timer.Stop();
				_timer.Start();
			}
		}

		/// <summary>
		/// Selection events raised while Search clears and refills the bound list are ignored;
		/// Search calls this once the list is refilled.
		/// </summary>
		private void dataGridView1_SelectionChanged(object sender, EventArgs e) {
			if (!_searching) {
				if (dataGridView1.SelectedRows.Count > 0) {
					_matter = (Matter) dataGridView1.SelectedRows[0].DataBoundItem;
					btnOK.Enabled = (_matter != null);
				} else {
					_matter = null;
					btnOK.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Loads the matter list and do the matter search
		/// </summary>
		/// <param name="searchValue">Text to search on</param>
		/// <returns>Matter or null</returns>
		public Matter FindMatter(string searchValue) {
			_firstRun = true;
			_matterList = Application.Instance.Matters.ActivedMatters;
			txtFind.Text = searchValue;
			if (ShowDialog() == DialogResult.OK) {
				return _matter;
			}
			// Time entries are checked before cost recoveries, and only the grid marked as
			// selected counts.
			if(Application.Instance.ViewGrid.IsSelected && Application.Instance.ActiveRow != null)
			{
                var timeEntry = (TimeEntry)Application.Instance.ActiveRow;
			    return timeEntry.Matter;
			}
            if (Application.Instance.CostRecoveryGridView.IsSelected && Application.Instance.CostRecoveryActiveRow != null)
			{
                var costRecovery = (CostRecovery)Application.Instance.CostRecoveryActiveRow;
			    return costRecovery.Matter;
			}

			return Matter.Empty;
		}

		private void dataGridView1_KeyDown(object sender, KeyEventArgs e) {
			// Enter accepts only when a matter is selected; Up on the first row sends focus back
			// to the search box.
			if (e.KeyCode == Keys.Return && _matter != null) {
				DialogResult = DialogResult.OK;
			}
			else if (e.KeyCode == Keys.Up) {
				if (dataGridView1.CurrentCellAddress.Y == 0) {
					txtFind.Focus();
					dataGridView1.ClearSelection();
				}
			}
		}

		private void txtFind_KeyDown(object sender, KeyEventArgs e) {
			// Down moves into the grid at row 0, and Enter searches right away instead of waiting
			// for the timer.
			if (e.KeyCode == Keys.Down) {
				if (dataGridView1.Rows.Count > 0) {
					dataGridView1.Focus();
					dataGridView1.Rows[0].Selected = true;
				}
			}
			else if (e.KeyCode == Keys.Return) {
				butSearch_Click(this, new EventArgs());
			}
		}

		private void dataGridView1_MouseDoubleClick(object sender, MouseEventArgs e) {
			if (_matter != null) {
				DialogResult = DialogResult.OK;
			}
		}

		private void butSearch_Click(object sender, EventArgs e) {
			// Empty text is ignored here, but clearing the box by typing still reaches Search
			// through the timer and lists all matters.
			if (txtFind.Text.Length > 0) {
				Search();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed</param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
			btnCancel = new Button();
			btnOK = new Button();
			txtFind = new TextBox();
			lblNoResults = new Label();
			rbAllMatters = new RadioButton();
			radioButton2 = new RadioButton();
			dataGridView1 = new FindDataGridView();
			TaskColumn = new DataGridViewTextBoxColumn();
			TypeColumn = new DataGridViewTextBoxColumn();
			ClientLongNameColumn = new DataGridViewTextBoxColumn();
			DescriptionColumn = new DataGridViewTextBoxColumn();
			FillColumn = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
			butSearch = new Button();
			((ISupportInitialize) dataGridView1).BeginInit();
			SuspendLayout();
			// 
			// btnCancel
			// 
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(508, 376);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 7;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(427, 376);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 6;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			// 
			// txtFind
			// 
			txtFind.Location = new Point(12, 10);
			txtFind.Margin = new Padding(0, 1, 0, 0);
			txtFind.Name = "txtFind";
			txtFind.Size = new Size(283, 20);
			txtFind.TabIndex = 8;
			txtFind.KeyDown += txtFind_KeyDown;
			txtFind.TextChanged += txtFind_TextChanged;
			// 
			// lblNoResults
			// 
			lblNoResults.AutoSize = true;
			lblNoResults.BackColor = Color.White;
			lblNoResults.Location = new Point(17, 81);
			lblNoResults.Name = "lblNoResults";
			lblNoResults.Size = new Size(35, 13);
			lblNoResults.TabIndex = 16;
			lblNoResults.Text = "label1";
			// 
			// rbAllMatters
			// 
			rbAllMatters.AutoSize = true;
			rbAllMatters.Checked = true;
			rbAllMatters.Location = new Point(12, 33);
			rbAllMatters.Name = "rbAllMatters";
			rbAllMatters.Size = new Size(111, 17);
			rbAllMatters.TabIndex = 17;
			rbAllMatters.TabStop = true;
			rbAllMatters.Text = "All Current Matters";
			rbAllMatters.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			radioButton2.AutoSize = true;
			radioButton2.Enabled = false;
			radioButton2.Location = new Point(129, 33);
			radioButton2.Name = "radioButton2";
			radioButton2.Size = new Size(60, 17);
			radioButton2.TabIndex = 18;
			radioButton2.Text = "Recent";
			radioButton2.UseVisualStyleBackColor = true;
			// 
			// dataGridView1
			// 
			dataGridView1.AllowUserToAddRows = false;
			dataGridView1.AllowUserToDeleteRows = false;
			dataGridView1.AllowUserToResizeRows = false;
			dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dataGridView1.BackgroundColor = Color.White;
			dataGridView1.BorderStyle = BorderStyle.Fixed3D;
			dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
			dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			dataGridView1.ColumnHeadersHeight = 18;
			dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
				TaskColumn,
				TypeColumn,
				ClientLongNameColumn,
				DescriptionColumn,
				FillColumn});
			dataGridView1.EnableHeadersVisualStyles = false;
			dataGridView1.Location = new Point(12, 56);
			dataGridView1.MultiSelect = false;
			dataGridView1.Name = "dataGridView1";
			dataGridView1.ReadOnly = true;
			rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			rowHeaderStyle.BackColor = Color.White;
			rowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			rowHeaderStyle.WrapMode = DataGridViewTriState.True;
			dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
			dataGridView1.RowHeadersVisible = false;
			dataGridView1.RowHeadersWidth = 4;
			dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGridView1.Size = new Size(571, 314);
			dataGridView1.TabIndex = 9;
			dataGridView1.MouseDoubleClick += dataGridView1_MouseDoubleClick;
			dataGridView1.KeyDown += dataGridView1_KeyDown;
			// 
			// TaskColumn
			// 
			TaskColumn.DataPropertyName = "FileNumber";
			TaskColumn.HeaderText = "Matter No.";
			TaskColumn.Name = "TaskColumn";
			TaskColumn.ReadOnly = true;
			TaskColumn.Width = 76;
			// 
			// TypeColumn
			// 
			TypeColumn.DataPropertyName = "ClientName";
			TypeColumn.HeaderText = "Client (Short)";
			TypeColumn.Name = "TypeColumn";
			TypeColumn.ReadOnly = true;
			TypeColumn.Width = 88;
			// 
			// ClientLongNameColumn
			// 
			ClientLongNameColumn.DataPropertyName = "ClientLongName";
			ClientLongNameColumn.HeaderText = "Client (full)";
			ClientLongNameColumn.Name = "ClientLongNameColumn";
			ClientLongNameColumn.ReadOnly = true;
			// 
			// DescriptionColumn
			// 
			DescriptionColumn.DataPropertyName = "ShortDescription";
			DescriptionColumn.HeaderText = "Matter Description";
			DescriptionColumn.Name = "DescriptionColumn";
			DescriptionColumn.ReadOnly = true;
			DescriptionColumn.Width = 325;
			// 
			// FillColumn
			// 
			FillColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			FillColumn.HeaderText = "";
			FillColumn.Name = "FillColumn";
			FillColumn.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn1
			// 
			dataGridViewTextBoxColumn1.DataPropertyName = "Code";
			dataGridViewTextBoxColumn1.HeaderText = "Code";
			dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			dataGridViewTextBoxColumn1.ReadOnly = true;
			dataGridViewTextBoxColumn1.Width = 50;
			// 
			// dataGridViewTextBoxColumn2
			// 
			dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewTextBoxColumn2.DataPropertyName = "Description";
			dataGridViewTextBoxColumn2.HeaderText = "Description";
			dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			dataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn3
			// 
			dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
			dataGridViewTextBoxColumn3.DataPropertyName = "Description";
			dataGridViewTextBoxColumn3.HeaderText = "Matter Category";
			dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			dataGridViewTextBoxColumn3.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn4
			// 
			dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
			dataGridViewTextBoxColumn4.HeaderText = "Matter Type";
			dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			dataGridViewTextBoxColumn4.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn5
			// 
			dataGridViewTextBoxColumn5.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewTextBoxColumn5.HeaderText = "Staff";
			dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
			dataGridViewTextBoxColumn5.ReadOnly = true;
			// 
			// butSearch
			// 
			butSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			butSearch.Location = new Point(307, 7);
			butSearch.Name = "butSearch";
			butSearch.Size = new Size(75, 23);
			butSearch.TabIndex = 19;
			butSearch.Text = "Search";
			butSearch.UseVisualStyleBackColor = true;
			butSearch.Click += butSearch_Click;
			// 
			// FindMatterDialog
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CausesValidation = false;
			ClientSize = new Size(591, 411);
			Controls.Add(butSearch);
			Controls.Add(lblNoResults);
			Controls.Add(radioButton2);
			Controls.Add(rbAllMatters);
			Controls.Add(dataGridView1);
			Controls.Add(txtFind);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			DoubleBuffered = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FindMatterDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Matter Selection";
			((ISupportInitialize) dataGridView1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
