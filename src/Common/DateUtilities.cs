using System;

namespace Leap.Timesheet.Common
{
    public static class DateUtilities
    {
        /// <summary>
        /// The days from 1 July, when the financial year starts, up to and including the given
        /// day, but never fewer than the default.
        /// </summary>
        public static int GetDaysForCurrentFinancialYear(DateTime today, int defaultDays)
        {
            var start = new DateTime(today.Month >= 7 ? today.Year : today.Year - 1, 7, 1);
            return Math.Max((today.Date - start).Days + 1, defaultDays);
        }
    }
}
