/*
 * Holds a single staff id that XML serialization writes as a Worksheet element, and keeps a
 * parameterless constructor for the serializer.
 */
using System.Xml.Serialization;

namespace Leap.Timesheet.Providers
{
    [XmlRoot("Worksheet")]
    public class XmlWorksheet
    {
        private int _staffId;
        [XmlElement()]
        public int StaffId
        {
            get { return _staffId; }
            set { _staffId = value; }
        }

        public XmlWorksheet()
        {
        }

        public XmlWorksheet(int staffId)
        {
            _staffId = staffId;
        }
    }
}
