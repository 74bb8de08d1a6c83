using System.Collections.Generic;

namespace Leap.Timesheet.ObjectModel
{
    public class Column
    {
        public Column(string key, int width, bool isReadOnly)
        {
            Key = key;
            Width = width;
            IsReadOnly = isReadOnly;
        }

        public string Key { get; private set; }
        public int Width { get; set; }
        public bool HighlightWhenEntered { get; set; }
        public bool IsReadOnly { get; set; }
    }

    /// <summary>
    /// A column of free text over several lines.
    /// </summary>
    public class MemoColumn : Column
    {
        public MemoColumn(string key, int width) : base(key, width, false)
        {
        }
    }

    /// <summary>
    /// The time-entry grid's columns in their order. Keys not shown are the hidden columns.
    /// </summary>
    public class Columns : ObjectCollection<Column>
    {
        private readonly List<string> _compulsoryColumns = new List<string> { "MatterNumber", "DateStart" };

        public bool IsColumnsLoaded { get; set; }

        public virtual IList<string> AllKeys
        {
            get { return ColumnSource.TimeEntryKeys; }
        }

        public List<string> CompulsoryColumns
        {
            get { return _compulsoryColumns; }
        }

        public List<string> VisibleColumns
        {
            get { return ToList().ConvertAll(c => c.Key); }
        }

        public List<string> HiddenColumns
        {
            get
            {
                List<string> visible = VisibleColumns;
                return new List<string>(AllKeys).FindAll(key => !visible.Contains(key));
            }
        }

        public Column FindByName(string name)
        {
            return ToList().Find(c => c.Key == name);
        }
    }

    public class CostRecoveryColumns : Columns
    {
        public bool IsCostRecoveryColumnsLoaded { get; set; }

        public override IList<string> AllKeys
        {
            get { return ColumnSource.CostRecoveryKeys; }
        }
    }

    /// <summary>
    /// Knows every column key: the field names of time entries and cost recoveries.
    /// </summary>
    public static class ColumnSource
    {
        public static readonly string[] TimeEntryKeys =
        {
            "MatterNumber", "Client", "Matter", "TaskCode", "Description", "Comment", "Units", "HoursQuantity",
            "Elapsed", "Rate", "Value", "DateStart", "TimeStart", "UseRate", "Initials", "EnteredByInitials",
            "IsBillable", "IsFirmTime", "IsFixedFee", "IncludesTax", "Hold", "UnitLength"
        };

        public static readonly string[] CostRecoveryKeys =
        {
            "MatterNumber", "Client", "Matter", "TaskCode", "Description", "Quantity", "Each", "Value",
            "Reimburse", "Payment", "DateStart", "Comment", "Initials", "EnteredByInitials", "IsBillable",
            "IsFirmCost", "IncludesTax", "Hold"
        };

        /// <summary>
        /// Shown from the matter, the staff or computed, so never typed into.
        /// </summary>
        private static readonly string[] ReadOnlyKeys = { "Client", "Matter", "HoursQuantity", "Elapsed", "Initials", "EnteredByInitials" };

        /// <summary>
        /// A new column for a key of the parent's set, or null for a key the set does not know.
        /// </summary>
        public static Column GetColumn(Columns parent, string key, int width, bool highlightWhenEntered = false)
        {
            if (!parent.AllKeys.Contains(key))
                return null;
            Column column = key == "Description" || key == "Comment"
                ? new MemoColumn(key, width)
                : new Column(key, width, System.Array.IndexOf(ReadOnlyKeys, key) >= 0);
            column.HighlightWhenEntered = highlightWhenEntered;
            return column;
        }

        /// <summary>
        /// The column of the list with the key, given the width and highlight, or null.
        /// </summary>
        public static Column GetColumn(List<Column> colList, string key, int width, bool highlightWhenEntered = false)
        {
            Column column = colList.Find(c => c.Key == key);
            if (column != null)
            {
                column.Width = width;
                column.HighlightWhenEntered = highlightWhenEntered;
            }
            return column;
        }

        public static List<Column> GetAllCostRecoveryColumns(CostRecoveryColumns parent)
        {
            var columns = new List<Column>();
            foreach (string key in CostRecoveryKeys)
                columns.Add(GetColumn(parent, key, 80));
            return columns;
        }
    }
}
