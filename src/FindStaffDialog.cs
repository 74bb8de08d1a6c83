/*
 * Shows a modal list of staff members and returns the one the user picks, or null. Find builds the
 * candidate list from the application's staff, drops worksheet staff when ExcludeWorksheetStaff is
 * set, then Populate fills the list view from _list. The OK button is enabled only while a row is
 * selected: RefreshControls runs after populating and again on every selection change.
 * SelectedStaff reads the chosen Staff back from the selected row's Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;

namespace Leap.Timesheet.Providers
{
    public partial class FindStaffDialog : Form
    {
        /// <summary>
        /// Candidates for the current Find call; Populate reads it, so it must be set before
        /// Populate runs.
        /// </summary>
        private List<Staff> _list;

        public FindStaffDialog()
        {
            this.InitializeComponent();
            // Keeps the OK button's enabled state in step with the selection.
            this.lvwStaffMembers.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        // BEGIN: Handle Events -------------------------------------------

        /// <summary>
        /// Handles the SelectedIndexChanged event of the lvwStaffMembers control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            this.RefreshControls();
        }

        // BEGIN: Helper Functions ----------------------------------------

        /// <summary>
        /// Enables or disables the <see cref="btnOK"/> control as required,
        /// based on the selected item in the list view.
        /// </summary>
        private void RefreshControls()
        {
            // With MultiSelect off, the count is 0 or 1.
            this.btnOK.Enabled = (this.lvwStaffMembers.SelectedItems.Count > 0);
        }

        // BEGIN: Public Functions ------------------------------------------------

        public Staff Find() 
        {
            _list = Timesheet.ObjectModel.Application.Instance.StaffMembers.ToList();

            // Set this before calling Find; it is read only here.
            if (this.ExcludeWorksheetStaff)
            {
                foreach (Staff staff in Timesheet.ObjectModel.Application.Instance.Worksheets.WorksheetStaffMembers)
                {
                    // List.Remove drops the first entry equal to staff and does nothing if there
                    // is none.
                    _list.Remove(staff);
                }
            }

            this.Populate();
            // Newly added rows are unselected, so this starts the dialog with OK disabled.
            this.RefreshControls();
            // Only btnOK carries DialogResult.OK; Cancel or closing the window returns null.
            if (this.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            else
            {
                // Guards SelectedStaff, which indexes the first selected item and would fail with
                // none.
                if (this.lvwStaffMembers.SelectedItems.Count == 0)
                {
                    this.btnOK.Enabled = false;
                    return null;
                }
                else
                {
                    return this.SelectedStaff;
                }
            }
        }

        public bool ExcludeWorksheetStaff { get; set; }

        private void Populate()
        {
            this.lvwStaffMembers.Items.Clear();

            foreach (Staff staff in _list)
            {
                ListViewItem listViewItem = new ListViewItem(new string[] { staff.Initials, staff.Username });
                listViewItem.Tag = staff;
                this.lvwStaffMembers.Items.Add(listViewItem);
            }

            // Sorts rows by the first column's text, the initials.
            this.lvwStaffMembers.Sorting = SortOrder.Ascending;
        }

        public Staff SelectedStaff
        {
            get
            {
                // Precondition: at least one item must be selected.
                return this.lvwStaffMembers.SelectedItems[0].Tag as Staff;
            }
        }
    }
}
