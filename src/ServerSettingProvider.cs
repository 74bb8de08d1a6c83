/*
 * Shows the server preferences dialog modally, returns its result and disposes the dialog once it
 * closes.
 */
using System.Windows.Forms;
namespace Leap.Timesheet.Providers {
    public class ServerSettingProvider : ObjectModel.ServerSettingProvider {
        public override DialogResult ShowServerSettingDialog() {
            using (ServerPreferencesDialog dialog = new ServerPreferencesDialog())
                return dialog.ShowDialog();
        }
    }
}
