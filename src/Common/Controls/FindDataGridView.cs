using System.ComponentModel;
using System.Windows.Forms;

namespace Leap.Timesheet.Common.Controls
{
    /// <summary>
    /// A grid whose Return key reaches KeyDown instead of moving to the next row, so a find
    /// dialog can accept the selected row.
    /// </summary>
    public class FindDataGridView : DataGridView
    {
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                OnKeyDown(new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Where Return is an input key (Mono), OnKeyDown has raised KeyDown before this runs;
        /// the row stays where it is.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                return true;
            return base.ProcessDataGridViewKey(e);
        }
    }

    /// <summary>
    /// The list a find dialog binds its grid to.
    /// </summary>
    public class BindingListCollection<T> : BindingList<T>
    {
    }
}
