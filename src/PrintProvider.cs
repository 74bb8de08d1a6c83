/*
 * Turns a memo-style print request into a PrintMemoStyleDocument carrying the records, the chosen
 * field names and the printer settings. It then prints it at once, one page per record.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using Leap.Timesheet.ObjectModel;

namespace Leap.Timesheet.Providers
{
    public class PrintProvider : ObjectModel.PrintProvider
    {
        public override void PrintMemoStyle(List<TimeEntry> timeEntries, PrinterSettings settings, IList<string> fields)
        {
            // Settings are set before Print, so the job goes to the chosen printer and options;
            // Print then drives OnBeginPrint and the per-page callbacks.
            var document = new PrintMemoStyleDocument(timeEntries, fields) { PrinterSettings = settings };
            document.Print();
        }

        public override void PrintMemoStyle(List<CostRecovery> costRecoveries, PrinterSettings settings, IList<string> fields)
        {
            var document = new PrintMemoStyleDocument(costRecoveries, fields) { PrinterSettings = settings };
            document.Print();
        }
    }
}
