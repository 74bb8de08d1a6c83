using System;
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;
using Task = Leap.Timesheet.ObjectModel.Task;

namespace Leap.Timesheet.Providers
{
    public class FindTaskDialog : Form
    {
        public Task FindTask(Matter relatedMatter, Task currentTask, string searchValue) { throw new NotImplementedException("gaps.md section B"); }
    }

    public class FindPaymentMethodDialog : Form
    {
        public PaymentMethod FindPaymentMethod(string searchValue) { throw new NotImplementedException("gaps.md section B"); }
    }

    public class SelectDateDialog : Form
    {
        public DateTime SelectDate() { throw new NotImplementedException("gaps.md section B"); }
    }

    public class SelectRangeDialog : Form
    {
        public DateTimeRange SelectDateRange() { throw new NotImplementedException("gaps.md section B"); }
    }

    public class ServerPreferencesDialog : Form
    {
        public ServerPreferencesDialog() { throw new NotImplementedException("gaps.md section B"); }
    }

    public class AutoTextDialog : Form
    {
        public AutoTextDialog(AutoTextCollection autoTextCollection) { throw new NotImplementedException("gaps.md section B"); }
    }
}
