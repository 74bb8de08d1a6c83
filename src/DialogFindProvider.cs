/*
 * Answers the FindProvider lookups by handing each request to one of four search dialogs. Each
 * overload forwards to the matching dialog, filling in defaults for missing arguments: an empty
 * search value, a null matter and Task.Empty as the current task. The staff lookups set the
 * dialog's ExcludeWorksheetStaff flag before every search.
 */
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;
using Task = Leap.Timesheet.ObjectModel.Task;

namespace Leap.Timesheet.Providers {
	public class DialogFindProvider : FindProvider {

        /// <summary>
        /// The dialogs are created along with the provider and reused for every lookup, so any
        /// state they hold carries over from one call to the next.
        /// </summary>
        private readonly FindMatterDialog _findMatterDialog = new FindMatterDialog();
        private readonly FindTaskDialog _findTaskDialog = new FindTaskDialog();
        private readonly FindStaffDialog _findStaffDialog = new FindStaffDialog();
        private readonly FindPaymentMethodDialog _findPaymentMethodDialog = new FindPaymentMethodDialog();

        public override Matter FindMatter() {
            return _findMatterDialog.FindMatter("");
        }

        public override Matter FindMatter(string searchValue) {
            return _findMatterDialog.FindMatter(searchValue);
        }

        public override Task FindTask() {
            // With no matter and no search text, the task search is unfiltered and has no current
            // task.
            return _findTaskDialog.FindTask(null, Task.Empty, "");
        }

        public override Task FindTask(string searchValue) {
            return _findTaskDialog.FindTask(null, Task.Empty, searchValue);
        }
        
        public override Task FindTask(Matter relatedMatter) {
            return _findTaskDialog.FindTask(relatedMatter, Task.Empty, "");
        }
        
        public override Task FindTask(Matter relatedMatter, string searchValue) {
            return _findTaskDialog.FindTask(relatedMatter, Task.Empty, searchValue);
        }

        public override Task FindTask(Matter relatedMatter, Task oCurrentTask, string searchValue) {
            return _findTaskDialog.FindTask(relatedMatter, oCurrentTask, searchValue);
        }

        public override Staff FindStaff() {
            // The flag is reset to false here because the shared dialog would otherwise keep
            // whatever an earlier FindStaff(true) call left on it.
            _findStaffDialog.ExcludeWorksheetStaff = false;
            return _findStaffDialog.Find();
        }

        public override Staff FindStaff(bool excludeWorksheetStaff) {
            _findStaffDialog.ExcludeWorksheetStaff = excludeWorksheetStaff;
            return _findStaffDialog.Find();
        }

        public override PaymentMethod FindPaymentMethod(string searchValue) {
            return _findPaymentMethodDialog.FindPaymentMethod(searchValue);
        }

    }

}
