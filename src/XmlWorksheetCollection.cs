/*
 * Wraps the list of worksheet entries as a WorksheetCollection root, with each item written as a
 * Worksheet element, and initializes the list as empty.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Leap.Timesheet.Providers
{
    [XmlRoot("WorksheetCollection")]
    public class XmlWorksheetCollection
    {
        private List<XmlWorksheet> _worksheets = new List<XmlWorksheet>();
        [XmlArrayItem(typeof(XmlWorksheet), ElementName="Worksheet")]
        public List<XmlWorksheet> Worksheets
        {
            get { return _worksheets; }
            set { _worksheets = value; }
        }
    }
}
