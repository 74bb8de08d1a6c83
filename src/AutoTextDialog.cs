/*
 * Edits auto-text entries in a list view backed by a private list of copies that the constructor
 * fills from the collection. Every add, change or remove edits that list and then rebuilds the
 * whole view through Populate, which keeps rows and items at the same indexes and ends in
 * RefreshControls to reset the buttons. Only closing with OK writes the copies back into the
 * collection and saves them; Cancel or closing the window leaves both as they were.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Providers
{
    /// <summary>
    /// Adds, changes and removes auto-text entries. The edits are made on copies, so the
    /// collection and the saved file change only on OK.
    /// </summary>
    public class AutoTextDialog : Form
    {
        /// <summary>
        /// Held only so OnFormClosing can write the edited entries back into it.
        /// </summary>
        private readonly AutoTextCollection _autoTextCollection;
        /// <summary>
        /// Working copies; row i of the list view shows _items[i] after every rebuild.
        /// </summary>
        private readonly List<AutoText> _items = new List<AutoText>();

        private IContainer components;
        private ListView lvwAutoText;
        private ColumnHeader columnHeaderKey;
        private ColumnHeader columnHeaderText;
        private Label lblKey;
        private TextBox txtKey;
        private Label lblText;
        private TextBox txtText;
        private Button btnAdd;
        private Button btnUpdate;
        private Button btnRemove;
        private Button btnOK;
        private Button btnCancel;

        public AutoTextDialog(AutoTextCollection autoTextCollection)
        {
            InitializeComponent();
            _autoTextCollection = autoTextCollection;
            foreach (AutoText autoText in autoTextCollection.Items)
            {
                _items.Add(new AutoText { Key = autoText.Key, Text = autoText.Text });
            }
            Populate(-1);
        }

        private void Populate(int selectedIndex)
        {
            lvwAutoText.BeginUpdate();
            lvwAutoText.Items.Clear();
            foreach (AutoText autoText in _items)
            {
                lvwAutoText.Items.Add(new ListViewItem(new string[] { autoText.Key, autoText.Text }));
            }
            lvwAutoText.EndUpdate();
            if (selectedIndex >= 0)
            {
                // Selecting a row raises SelectedIndexChanged, which copies that entry into the
                // text boxes.
                lvwAutoText.Items[selectedIndex].Selected = true;
            }
            RefreshControls();
        }

        private int SelectedIndex
        {
            // MultiSelect is off, so at most one index is selected; -1 means none.
            get { return lvwAutoText.SelectedIndices.Count > 0 ? lvwAutoText.SelectedIndices[0] : -1; }
        }

        /// <summary>
        /// Index of the entry with the key, ignoring case, or -1.
        /// </summary>
        private int IndexOfKey(string key)
        {
            return _items.FindIndex(a => string.Equals(a.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A key must not be empty and may be used by one entry only.
        /// </summary>
        private void RefreshControls()
        {
            string key = txtKey.Text.Trim();
            int selected = SelectedIndex;
            int existing = IndexOfKey(key);
            // The key is trimmed and compared without case, so with "att" selected, typing "ATT"
            // enables Change but not Add, and typing the key of another entry enables neither.
            btnAdd.Enabled = key.Length > 0 && existing < 0;
            btnUpdate.Enabled = selected >= 0 && key.Length > 0 && (existing < 0 || existing == selected);
            btnRemove.Enabled = selected >= 0;
        }

        private void lvwAutoText_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selected = SelectedIndex;
            if (selected >= 0)
            {
                txtKey.Text = _items[selected].Key;
                txtText.Text = _items[selected].Text;
            }
            RefreshControls();
        }

        private void txtKey_TextChanged(object sender, EventArgs e)
        {
            RefreshControls();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Only the key is trimmed; the text is kept as typed, and the new entry is selected
            // after the rebuild.
            _items.Add(new AutoText { Key = txtKey.Text.Trim(), Text = txtText.Text });
            Populate(_items.Count - 1);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            int selected = SelectedIndex;
            // Changes the copy in place; the button is enabled only with a row selected, so the
            // index here is not -1.
            _items[selected].Key = txtKey.Text.Trim();
            _items[selected].Text = txtText.Text;
            Populate(selected);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            _items.RemoveAt(SelectedIndex);
            // Clearing the key box raises TextChanged, and the rebuild with no selection leaves
            // Change and Remove disabled.
            txtKey.Text = "";
            txtText.Text = "";
            Populate(-1);
        }

        /// <summary>
        /// On OK the collection takes the edited entries and they are saved for LoadAutoText.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // DialogResult is OK only through the OK button; any other close skips both the
            // write-back and the save.
            if (DialogResult == DialogResult.OK)
            {
                _autoTextCollection.Items.Clear();
                // The copies themselves go into the collection, replacing all earlier entries.
                _autoTextCollection.Items.AddRange(_items);
                Application.Instance.ConfigurationProvider.SaveAutoText(_autoTextCollection.Items);
            }
            base.OnFormClosing(e);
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
            this.lvwAutoText = new ListView();
            this.columnHeaderKey = new ColumnHeader();
            this.columnHeaderText = new ColumnHeader();
            this.lblKey = new Label();
            this.txtKey = new TextBox();
            this.lblText = new Label();
            this.txtText = new TextBox();
            this.btnAdd = new Button();
            this.btnUpdate = new Button();
            this.btnRemove = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lvwAutoText
            // 
            this.lvwAutoText.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderKey,
            this.columnHeaderText});
            this.lvwAutoText.FullRowSelect = true;
            this.lvwAutoText.HideSelection = false;
            this.lvwAutoText.Location = new Point(12, 12);
            this.lvwAutoText.MultiSelect = false;
            this.lvwAutoText.Name = "lvwAutoText";
            this.lvwAutoText.Size = new Size(400, 180);
            this.lvwAutoText.TabIndex = 0;
            this.lvwAutoText.UseCompatibleStateImageBehavior = false;
            this.lvwAutoText.View = System.Windows.Forms.View.Details;
            this.lvwAutoText.SelectedIndexChanged += new EventHandler(this.lvwAutoText_SelectedIndexChanged);
            // 
            // columnHeaderKey
            // 
            this.columnHeaderKey.Text = "Key";
            this.columnHeaderKey.Width = 80;
            // 
            // columnHeaderText
            // 
            this.columnHeaderText.Text = "Text";
            this.columnHeaderText.Width = 300;
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new Point(12, 203);
            this.lblKey.Name = "lblKey";
            this.lblKey.TabIndex = 1;
            this.lblKey.Text = "Key:";
            // 
            // txtKey
            // 
            this.txtKey.Location = new Point(50, 200);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new Size(100, 20);
            this.txtKey.TabIndex = 2;
            this.txtKey.TextChanged += new EventHandler(this.txtKey_TextChanged);
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new Point(12, 229);
            this.lblText.Name = "lblText";
            this.lblText.TabIndex = 3;
            this.lblText.Text = "Text:";
            // 
            // txtText
            // 
            this.txtText.Location = new Point(50, 226);
            this.txtText.Name = "txtText";
            this.txtText.Size = new Size(362, 20);
            this.txtText.TabIndex = 4;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new Point(175, 198);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new Point(256, 198);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(75, 23);
            this.btnUpdate.TabIndex = 6;
            this.btnUpdate.Text = "Change";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new Point(337, 198);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.TabIndex = 7;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(256, 258);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(337, 258);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // AutoTextDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(424, 293);
            this.Controls.Add(this.lvwAutoText);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.txtText);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoTextDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto Text";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
