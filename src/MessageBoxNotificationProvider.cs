/*
 * Reports messages to the user through modal message boxes owned by the application's main form,
 * picking the icon and buttons per kind of message. GiveYesNoWarning hands back the raw
 * DialogResult, while GetConfirmation reduces a Yes/No question to true only when Yes is clicked.
 */
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Providers
{
    public class MessageBoxNotificationProvider : ShellNotificationProvider
    {
        public override void GiveWarning(string message, string title)
        {
            MessageBox.Show(Application.Instance.MainForm, message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public override DialogResult GiveYesNoWarning(string message, string title)
        {
            return MessageBox.Show(Application.Instance.MainForm, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        public override bool GetConfirmation(string question, string title)
        {
            return (MessageBox.Show(Application.Instance.MainForm, question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
        }

        public override void GiveInformation(string message, string title)
        {
            MessageBox.Show(Application.Instance.MainForm, message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
