/*
 * Modal picker over Application.Instance.PaymentMethods that keeps only those whose MethodTypeName
 * holds the search text, ignoring case. FindPaymentMethod seeds the search box, fills the list and
 * shows the dialog; typing rebuilds the list through TextChanged, and each row's Tag carries its
 * PaymentMethod back as the result. OK is enabled only while a row is selected, and the Down key
 * or a double-click give keyboard and mouse routes to a choice.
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
    /// Lists the application's payment methods whose name holds the search text, and returns the
    /// one chosen.
    /// </summary>
    public class FindPaymentMethodDialog : Form
    {
        private IContainer components;
        private TextBox txtFind;
        private ListView lvwMethods;
        private ColumnHeader columnHeaderName;
        private Label lblNoResults;
        private Button btnOK;
        private Button btnCancel;

        public FindPaymentMethodDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The dialog is reused, so each call starts from the given search text with no row
        /// selected, unless the search matched rows: then the first is selected so Return takes it.
        /// </summary>
        /// <returns>The chosen payment method; on Cancel, or OK with no row chosen, null</returns>
        public PaymentMethod FindPaymentMethod(string searchValue)
        {
            txtFind.Text = searchValue ?? "";
            // Called even though setting Text may already have run Populate, because an unchanged
            // text raises no TextChanged and the list would keep the previous call's rows.
            Populate();
            // Populate cleared the items, so nothing is selected yet; a search of "ca" with two
            // matches selects the first and enables OK, while an empty search lists every method
            // with none selected and OK disabled.
            if (txtFind.Text.Length > 0 && lvwMethods.Items.Count > 0)
            {
                lvwMethods.Items[0].Selected = true;
            }
            RefreshControls();
            if (ShowDialog() == DialogResult.OK && lvwMethods.SelectedItems.Count > 0)
            {
                return (PaymentMethod)lvwMethods.SelectedItems[0].Tag;
            }
            return null;
        }

        private void Populate()
        {
            // An empty search matches every method, as every string contains the empty string;
            // methods with a null name are never listed.
            string match = txtFind.Text.ToLower();
            lvwMethods.BeginUpdate();
            lvwMethods.Items.Clear();
            foreach (PaymentMethod method in Application.Instance.PaymentMethods)
            {
                if (method.MethodTypeName != null && method.MethodTypeName.ToLower().Contains(match))
                {
                    ListViewItem item = new ListViewItem(method.MethodTypeName);
                    item.Tag = method;
                    lvwMethods.Items.Add(item);
                }
            }
            lvwMethods.EndUpdate();
            lblNoResults.Visible = lvwMethods.Items.Count == 0;
        }

        private void RefreshControls()
        {
            btnOK.Enabled = lvwMethods.SelectedItems.Count > 0;
        }

        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            Populate();
            RefreshControls();
        }

        private void txtFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down && lvwMethods.Items.Count > 0)
            {
                lvwMethods.Focus();
                lvwMethods.Items[0].Selected = true;
            }
        }

        private void lvwMethods_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshControls();
        }

        private void lvwMethods_DoubleClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog with OK; the check keeps a double-click
            // with no row selected from closing it.
            if (lvwMethods.SelectedItems.Count > 0)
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
            this.lvwMethods = new ListView();
            this.columnHeaderName = new ColumnHeader();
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
            // lvwMethods
            // 
            this.lvwMethods.Columns.AddRange(new ColumnHeader[] {
            this.columnHeaderName});
            this.lvwMethods.FullRowSelect = true;
            this.lvwMethods.HideSelection = false;
            this.lvwMethods.Location = new Point(12, 38);
            this.lvwMethods.MultiSelect = false;
            this.lvwMethods.Name = "lvwMethods";
            this.lvwMethods.Size = new Size(328, 220);
            this.lvwMethods.TabIndex = 1;
            this.lvwMethods.UseCompatibleStateImageBehavior = false;
            this.lvwMethods.View = System.Windows.Forms.View.Details;
            this.lvwMethods.SelectedIndexChanged += new EventHandler(this.lvwMethods_SelectedIndexChanged);
            this.lvwMethods.DoubleClick += new EventHandler(this.lvwMethods_DoubleClick);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Payment Method";
            this.columnHeaderName.Width = 300;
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
            // FindPaymentMethodDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(352, 299);
            this.Controls.Add(this.lblNoResults);
            this.Controls.Add(this.lvwMethods);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindPaymentMethodDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Payment Method Selection";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
