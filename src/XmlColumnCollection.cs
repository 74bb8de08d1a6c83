using System.Collections.Generic;
using System.Xml.Serialization;
using Leap.Timesheet.ObjectModel;

namespace Leap.Timesheet.Providers {
    /// <summary>
    /// XmlColumnCollection class for Deserialising the Column Collection info
    /// </summary>
    [XmlRoot("ColumnCollection")]
    public class XmlColumnCollection {
        private List<XmlColumn> _columns = new List<XmlColumn>();

        [XmlAttribute("CreatedByVersion")]
        public string CreatedByVersion { get; set; }

        /// <summary>
        /// A missing Columns element leaves the initial empty list in place, so readers never get
        /// null from this property.
        /// </summary>
        [XmlArrayItem(typeof(XmlColumn))]
        public List<XmlColumn> Columns { 
            get { return _columns; }
            set { _columns = value; }
        }

        /// <summary>
        /// Create a new instance of a XmlColumnCollection class for deserialsation purposes
        /// </summary>
        public XmlColumnCollection() {
            // A file with no CreatedByVersion attribute leaves this as an empty string rather than
            // null.
            CreatedByVersion = string.Empty;
        }
    }
}
