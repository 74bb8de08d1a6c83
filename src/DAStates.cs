/*
 * Defines four states, login, idle, loading and completed, as an internal enumeration.
 */
using System.Windows.Forms;

using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.Common;
using Leap.Timesheet.Webservices;
using Leap.Timesheet.SqlCeDataAccess;

namespace Leap.Timesheet.Providers
{
    enum DAStates
    {
        Login,
        Idle,
        Loading,
        Completed
    }
}
