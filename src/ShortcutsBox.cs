/*
 * Dialog that lists shortcut keys beside their operations; all of its layout and text come from
 * InitializeComponent.
 */
using System.Windows.Forms;

namespace Leap.Timesheet.Providers
{
    public partial class ShortcutsBox : Form
    {
        public ShortcutsBox()
        {
            InitializeComponent();
        }        
    }
}
