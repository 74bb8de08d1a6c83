/*
 * Prints time entries or cost recoveries one per page as a labelled memo. A header and a heavy
 * rule sit just above the top margin, and the fields are listed below in the order the field list
 * gives. Which list the document holds decides which drawing routine OnPrintPage runs. _index is
 * shared between pages: OnBeginPrint resets it, each page draws the record at _index and moves it
 * on, and HasMorePages keeps the print job going until every record has had its page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Leap.Timesheet.ObjectModel;

namespace Leap.Timesheet.Providers
{
    public class PrintMemoStyleDocument : PrintDocument
    {
        /// <summary>
        /// Position of the next record to print, which is also the page being drawn; it is reset
        /// per print job and advanced once per page.
        /// </summary>
        private int _index;
        private readonly List<TimeEntry> _timeEntries;
        private readonly List<CostRecovery> _costRecoveries;
        private readonly Font _dataFont = new Font(FontFamily.GenericSansSerif, 10);
        private readonly Font _labelFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
        private readonly Font _headerFont = new Font("Arial", 12, FontStyle.Bold);
        private readonly Brush _textBrush = Brushes.Black;
        /// <summary>
        /// NoClip lets wrapped description or comment text draw past the measured rectangle instead
        /// of being cut off at its edge.
        /// </summary>
        private readonly StringFormat _wrapFormat = new StringFormat(StringFormatFlags.NoClip);
        /// <summary>
        /// Field names chosen for printing; they are matched against the switch cases, so their
        /// order sets the row order, and any name without a case is ignored.
        /// </summary>
        private readonly IList<string> _fields;

        /// <summary>
        /// Leaves _timeEntries null, and that null is what makes OnPrintPage route every page to
        /// DrawCostRecoveryMemo.
        /// </summary>
        public PrintMemoStyleDocument(List<CostRecovery> costRecoveries, IList<string> fields)
        {
            _costRecoveries = costRecoveries;
            _fields = fields;
        }

        /// <summary>
        /// Leaves _costRecoveries null; the non-null time entry list routes pages to
        /// DrawTimeEntryMemo.
        /// </summary>
        public PrintMemoStyleDocument(List<TimeEntry> timeEntries, IList<string> fields)
        {
            _timeEntries = timeEntries;
            _fields = fields;
        }

        /// <summary>
        /// Prints the one entry with the fields of the visible time entry columns.
        /// </summary>
        public PrintMemoStyleDocument(TimeEntry timeEntry)
        {
            // Wrapping the single entry in a one-element list lets it share the multi-page path,
            // which then prints exactly one page.
            _timeEntries = new List<TimeEntry> { timeEntry };
            _fields = Application.Instance.Columns.VisibleColumns;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Resetting here means printing the same document a second time starts again from the
            // first record rather than finding _index already past the end.
            _index = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // The base call raises the PrintPage event for any outside handlers before this class
            // draws its own content on the same page.
            base.OnPrintPage(e);

            // Exactly one of the two lists is set by the constructors, so this null test picks the
            // record type for the whole job.
            if (_timeEntries != null)
            {
                DrawTimeEntryMemo(e);
            }
            else
            {
                DrawCostRecoveryMemo(e);
            }
        }

        /// <summary>
        /// Draws the record at _index and then flags whether another page follows; each page holds
        /// exactly one entry, however many fields it has.
        /// </summary>
        private void DrawTimeEntryMemo(PrintPageEventArgs e)
        {
            var timeEntryCount = _timeEntries.Count;

            // Past the end, nothing is drawn; with an empty list the job still emits one blank
            // page, because HasMorePages stays false.
            if (_index >= timeEntryCount)
            {
                return;
            }

            int top;
            int headerTop;
            int recordTop;
            int left = e.MarginBounds.Left;
            // Data column starts a quarter of the printable width in from the left margin, and
            // labels take the space before it. For example, left 100 and width 600 give a data
            // column at 250.
            int right = Convert.ToInt32(e.MarginBounds.Width*0.25) + left;

            var timeEntry = _timeEntries[_index];
            // The sample text is measured only to get the line height of the header font.
            var headerSize = e.Graphics.MeasureString("Testing", _headerFont);
            var height = Convert.ToInt32(headerSize.Height);
            // Header and rule go into the top margin. For example, top 100 and a header height of
            // 19 put the header at 71 and the 3-pixel rule at 90, leaving the fields to start at
            // 100.
            headerTop = e.MarginBounds.Top - (10 + height);
            recordTop = e.MarginBounds.Top - 10;
            e.Graphics.DrawString("Leap Time Sheet Entry", _headerFont, _textBrush, left, headerTop);
            using (var pen = new Pen(Brushes.Black, 3)) e.Graphics.DrawLine(pen, new Point(left, recordTop), new Point(e.MarginBounds.Right, recordTop));
            top = e.MarginBounds.Top;

            // calc primary height
            var testSizef = e.Graphics.MeasureString("Testing", _dataFont);
            // This height is the standard step between rows; single-line fields advance by it, and
            // group-ending fields add 10 more.
            var testHeight = Convert.ToInt32(testSizef.Height);

            // Each case draws one row at the current top and then moves top down, so every case
            // has to advance top or the next row would overprint it.
            foreach (var field in _fields)
            {
                switch (field)
                {
                    #region "Non-Configurable Record Fields"
                    case "MatterNumber":
                        DrawLabelAndData(e, top, left, right, "FileNumber", timeEntry.Matter.FileNumber);
                        top += testHeight;
                        break;
                    case "Client":
                        DrawLabelAndData(e, top, left, right, "Client", timeEntry.Matter.ClientName);
                        // The extra 10 leaves a gap that separates groups of rows; Value,
                        // Description, Comment and EnteredByInitials do the same.
                        top += testHeight + 10;
                        break;
                    case "Matter":
                        DrawLabelAndData(e, top, left, right, "Matter", timeEntry.Matter.ShortDescription);
                        top += testHeight;
                        break;
                    case "TaskCode":
                        // A missing task becomes null data, and DrawLabelAndData then prints the
                        // label alone.
                        DrawLabelAndData(e, top, left, right, "Task Code", timeEntry.Task == null ? null : timeEntry.Task.Code);
                        top += testHeight;
                        break;
                    case "Description":
                        // Special handling for description field
                        e.Graphics.DrawString("Billing Description", _labelFont, _textBrush, left, top);

                        // Measuring with a width limit gives the wrapped size, so a long
                        // description is as tall as all its wrapped lines and no wider than the
                        // space right of the data column.
                        var labelSize = e.Graphics.MeasureString(timeEntry.Description, _dataFont, e.MarginBounds.Right - right);

                        //textbox
                        e.Graphics.DrawString(timeEntry.Description, _dataFont, _textBrush, new RectangleF(new PointF(right, top), labelSize), _wrapFormat);
                        // Moves down by the wrapped height, but by at least one row. For example,
                        // three wrapped lines of about 16 each give 48 + 10 = 58, while an empty
                        // text still takes testHeight + 10.
                        top += Math.Max(Convert.ToInt32(labelSize.Height), testHeight) + 10;
                        break;
                    case "Comment":
                        // Special handling for comment field
                        e.Graphics.DrawString("Comment", _labelFont, _textBrush, left, top);

                        // Same wrap-and-measure approach as the description, applied to the
                        // comments text.
                        var commentLabelSize = e.Graphics.MeasureString(timeEntry.Comments, _dataFont, e.MarginBounds.Right - right);

                        //textbox
                        e.Graphics.DrawString(timeEntry.Comments, _dataFont, _textBrush, new RectangleF(new PointF(right, top), commentLabelSize), _wrapFormat);
                        top += Math.Max(Convert.ToInt32(commentLabelSize.Height), testHeight) + 10;
                        break;
                    case "Units":
                        DrawLabelAndData(e, top, left, right, "Units", timeEntry.Units.ToString());
                        top += testHeight;
                        break;
                    case "HoursQuantity":
                        DrawLabelAndData(e, top, left, right, "Hours/Quantity", timeEntry.HoursQuantity.ToString());
                        top += testHeight;
                        break;
                    case "Elapsed":
                        DrawLabelAndData(e, top, left, right, "Elapsed", timeEntry.ElapsedTimeSpan.ToString());
                        top += testHeight;
                        break;
                    case "Rate":
                        // Format "c" renders the rate as currency under the current culture, as
                        // Total does below.
                        DrawLabelAndData(e, top, left, right, "Rate", timeEntry.Rate.ToString("c"));
                        top += testHeight;
                        break;
                    case "Value":
                        DrawLabelAndData(e, top, left, right, "Total", timeEntry.Total.ToString("c"));
                        top += testHeight + 10;
                        break;
                    case "DateStart":
                        // The date uses a fixed day/month/year pattern, not the culture's format.
                        DrawLabelAndData(e, top, left, right, "Date", timeEntry.GetDateStartInFormat("dd/MM/yyyy"));
                        top += testHeight;
                        break;
                    case "TimeStart":
                        DrawLabelAndData(e, top, left, right, "Time", timeEntry.TimeStart);
                        top += testHeight;
                        break;
                    case "UseRate":
                        DrawLabelAndData(e, top, left, right, "Use rate", timeEntry.RateName);
                        top += testHeight;
                        break;
                    case "Initials":
                        // Special handling for staff name
                        e.Graphics.DrawString("For", _labelFont, _textBrush, left, top);

                        // The label is always printed; the name is drawn only when a staff member
                        // is attached.
                        if (timeEntry.Staff != null)
                        {
                            e.Graphics.DrawString(timeEntry.Staff.FullName, _dataFont, _textBrush, right, top);

                        }
                        top += testHeight;
                        break;
                    case "EnteredByInitials":
                        // Special handling for entered by name
                        e.Graphics.DrawString("Entered By", _labelFont, _textBrush, left, top);

                        if (timeEntry.StaffEnteredBy != null)
                        {
                            e.Graphics.DrawString(timeEntry.StaffEnteredBy.FullName, _dataFont, _textBrush, right, top);

                        }
                        top += testHeight + 10;
                        break;

                    case "IsBillable":
                        // Boolean flags print as Yes or No, so a row always shows data even when
                        // the flag is false.
                        DrawLabelAndData(e, top, left, right, "Billable", timeEntry.IsBillable ? "Yes" : "No");
                        top += testHeight;
                        break;
                    case "IsFirmTime":
                        DrawLabelAndData(e, top, left, right, "Firm Time", timeEntry.IsFirmTime ? "Yes" : "No");
                        top += testHeight;
                        break;
                    case "IsFixedFee":
                        DrawLabelAndData(e, top, left, right, "Fixed Fee", timeEntry.IsFixedFee ? "Yes" : "No");
                        top += testHeight;
                        break;
                    case "IncludesTax":
                        DrawLabelAndData(e, top, left, right, "Includes Tax", timeEntry.IncludesTax ? "Yes" : "No");
                        top += testHeight;
                        break;
                    case "Hold":
                        DrawLabelAndData(e, top, left, right, "Hold", timeEntry.IsHeld ? "Yes" : "No");
                        top += testHeight;
                        break;
                    #endregion
                    #region "Configurable Record Fields"
                    case "UnitLength":
                        DrawLabelAndData(e, top, left, right, "Unit Length", timeEntry.UnitLength.ToString());
                        top += testHeight;
                        break;
                        #endregion
                }
            }

            // Advancing before the check below makes HasMorePages mean another record remains. For
            // example, with 3 entries the page for index 2 moves _index to 3 and ends the job.
            _index++;

            if (_index < timeEntryCount)
            {
                e.HasMorePages = true;
            }
        }

        /// <summary>
        /// Label always goes at the left column; the data is skipped when it is null or empty,
        /// which leaves a bare label row.
        /// </summary>
        private void DrawLabelAndData(PrintPageEventArgs e, int top, int labelleft, int dataleft, string label, string data)
        {
            e.Graphics.DrawString(label, _labelFont, _textBrush, labelleft, top);

            if (!string.IsNullOrEmpty(data))
            {
                e.Graphics.DrawString(data, _dataFont, _textBrush, dataleft, top);
            }
        }

        /// <summary>
        /// Cost recovery counterpart of DrawTimeEntryMemo, with the same page-per-record, header,
        /// column and row-spacing rules, but with its own field names such as Quantity, Each,
        /// Reimburse, Payment and IsFirmCost.
        /// </summary>
        private void DrawCostRecoveryMemo(PrintPageEventArgs e)
        {

            int top;
            int left = e.MarginBounds.Left;
            int right = Convert.ToInt32(e.MarginBounds.Width * 0.25) + left;

            var costRecoveryCount = _costRecoveries.Count;

            // Same end-of-list guard as for time entries; an empty list still produces one blank
            // page.
            if (_index >= costRecoveryCount)
            {
                return;
            }

            var costRecovery = _costRecoveries[_index];
            var headerSize = e.Graphics.MeasureString("Testing", _headerFont);
            var height = Convert.ToInt32(headerSize.Height);
            int headerTop = e.MarginBounds.Top - (10 + height);
            int recordTop = e.MarginBounds.Top - 10;
            e.Graphics.DrawString("Leap Cost Recovery Entry", _headerFont, _textBrush, left, headerTop);
            using (var pen = new Pen(Brushes.Black, 3)) e.Graphics.DrawLine(pen, new Point(left, recordTop), new Point(e.MarginBounds.Right, recordTop));
            top = e.MarginBounds.Top;

            // calc primary height
            var testSizef = e.Graphics.MeasureString("Testing", _dataFont);
            var testHeight = Convert.ToInt32(testSizef.Height);

            foreach (var field in _fields)
            {
                switch (field)
                {
                    case "MatterNumber":
                        e.Graphics.DrawString("FileNumber:", _labelFont, _textBrush, left, top);
                        // Several rows here call DrawString directly, not DrawLabelAndData, and
                        // their labels carry a trailing colon.
                        e.Graphics.DrawString(costRecovery.Matter.FileNumber, _dataFont, _textBrush, right, top);
                        top += testHeight;
                        break;
                    case "Client":
                        e.Graphics.DrawString("Client:", _labelFont, _textBrush, left, top);
                        e.Graphics.DrawString(costRecovery.Matter.ClientName, _dataFont, _textBrush, right, top);
                        top += testHeight + 10;
                        break;
                    case "Matter":
                        e.Graphics.DrawString("Matter:", _labelFont, _textBrush, left, top);
                        e.Graphics.DrawString(costRecovery.Matter.ShortDescription, _dataFont, _textBrush, right, top);
                        top += testHeight;
                        break;
                    case "TaskCode":
                        // A null task, like a null payment method below, leaves only the label
                        // printed.
                        DrawLabelAndData(e, top, left, right, "Task Code", costRecovery.Task == null ? null : costRecovery.Task.Code);
                        top += testHeight;
                        break;
                    case "Description":
                        // Special handling for description field
                        e.Graphics.DrawString("Billing Description", _labelFont, _textBrush, left, top);

                        // Wrapped height is measured against the width right of the data column,
                        // as in the time entry memo.
                        var labelSize = e.Graphics.MeasureString(costRecovery.Description, _dataFont, e.MarginBounds.Right - right);

                        //textbox
                        e.Graphics.DrawString(costRecovery.Description, _dataFont, _textBrush, new RectangleF(new PointF(right, top), labelSize), _wrapFormat);
                        top += Math.Max(Convert.ToInt32(labelSize.Height), testHeight) + 10;
                        break;
                    case "Quantity":
                        e.Graphics.DrawString("Quantity", _labelFont, _textBrush, left, top);
                        e.Graphics.DrawString(costRecovery.Quantity.ToString(), _dataFont, _textBrush, right, top);
                        top += testHeight;
                        break;
                    case "Each":
                        e.Graphics.DrawString("Each", _labelFont, _textBrush, left, top);
                        // Unit price and total both use the culture's currency format.
                        e.Graphics.DrawString(costRecovery.Each.ToString("c"), _dataFont, _textBrush, right, top);
                        top += testHeight;
                        break;
                    case "Value":
                        e.Graphics.DrawString("Total", _labelFont, _textBrush, left, top);
                        e.Graphics.DrawString(costRecovery.Total.ToString("c"), _dataFont, _textBrush, right, top);
                        top += testHeight + 10;
                        break;
                    case "Reimburse":
                        // Whatever the PersonalExpense value's ToString returns is printed under
                        // the label Type.
                        DrawLabelAndData(e, top, left, right, "Type", costRecovery.PersonalExpense.ToString());
                        top += testHeight;
                        break;
                    case "Payment":
                        DrawLabelAndData(e, top, left, right, "Payment Method", costRecovery.PaymentMethod == null ? null : costRecovery.PaymentMethod.MethodTypeName);
                        top += testHeight;
                        break;
                    case "DateStart":
                        e.Graphics.DrawString("Date:", _labelFont, _textBrush, left, top);
                        // Same fixed day/month/year pattern as the time entry date.
                        e.Graphics.DrawString(costRecovery.GetDateStartInFormat("dd/MM/yyyy"), _dataFont, _textBrush, right, top);
                        top += testHeight;
                        break;
                    case "Comment":
                        // Special handling for comment field
                        e.Graphics.DrawString("Comment", _labelFont, _textBrush, left, top);
                        var commentLabelSize = e.Graphics.MeasureString(costRecovery.Comments, _dataFont, e.MarginBounds.Right - right);

                        //textbox
                        e.Graphics.DrawString(costRecovery.Comments, _dataFont, _textBrush, new RectangleF(new PointF(right, top), commentLabelSize), _wrapFormat);
                        // Advances past the wrapped comment, by at least one row plus the group
                        // gap.
                        top += Math.Max(Convert.ToInt32(commentLabelSize.Height), testHeight) + 10;
                        break;
                    case "Initials":
                        // Special handling for staff name
                        e.Graphics.DrawString("For:", _labelFont, _textBrush, left, top);

                        if (costRecovery.Staff != null)
                        {
                            e.Graphics.DrawString(costRecovery.Staff.FullName, _dataFont, _textBrush, right, top);

                        }
                        top += testHeight;
                        break;
                    case "EnteredByInitials":
                        // Special handling for entered by name
                        e.Graphics.DrawString("Entered By:", _labelFont, _textBrush, left, top);

                        if (costRecovery.StaffEnteredBy != null)
                        {
                            e.Graphics.DrawString(costRecovery.StaffEnteredBy.FullName, _dataFont, _textBrush, right, top);

                        }
                        top += testHeight + 10;
                        break;

                    case "IsBillable":
                        DrawLabelAndData(e, top, left, right, "Billable", costRecovery.IsBillable ? "Yes" : "No");
                        top += testHeight;
                        break;
                    case "IsFirmCost":
                        DrawLabelAndData(e, top, left, right, "Firm Cost", costRecovery.IsFirmCost ? "Yes" : "No");
                        top += testHeight;
                        break;
                    case "IncludesTax":
                        DrawLabelAndData(e, top, left, right, "Includes Tax", costRecovery.IncludesTax ? "Yes" : "No");
                        top += testHeight;
                        break;
                    case "Hold":
                        DrawLabelAndData(e, top, left, right, "Hold", costRecovery.IsHeld ? "Yes" : "No");
                        top += testHeight;
                        break;
                }
            }

            // Same advance-then-test order as in DrawTimeEntryMemo, so the last record's page ends
            // the job.
            _index++;
            if (_index < costRecoveryCount)
            {
                e.HasMorePages = true;
            }

        }
    }
}
