/*
 * Each request builds a fresh dialog and returns whatever that dialog's SelectDate or
 * SelectDateRange call yields, so no dialog or chosen value is kept between requests.
 */
using System;
namespace Leap.Timesheet.Providers
{
    public class DialogDateSelectionProvider : ObjectModel.DateSelectionProvider
    {
        public override DateTime SelectDate()
        {
            var selectDateDialog = new SelectDateDialog();
            return selectDateDialog.SelectDate();
        }
        public override ObjectModel.DateTimeRange SelectDateRange()
        {
            var selectRangeDialog = new SelectRangeDialog();
            return selectRangeDialog.SelectDateRange();
        }
    }
}
