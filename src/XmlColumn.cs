/*
 * Holds one column's key, width and highlight flag, which XmlSerializer writes as attributes of a
 * Column element. The serializer uses the public parameterless constructor; the other constructor
 * sets all three values at once.
 */
using System.Xml.Serialization;
using Leap.Timesheet.ObjectModel;
namespace Leap.Timesheet.Providers {
    [XmlRoot("Column")]
    public class XmlColumn {
        public XmlColumn() { }

        public XmlColumn(string key, int width, bool bIsHighlighted) {
            _key = key;
            _width = width;
            _highlightWhenEntered = bIsHighlighted;
        }

        [XmlAttribute]
        public string Key { get { return _key; } set { _key = value; } }
        
        [XmlAttribute]
        public int Width { get { return _width; }  set { _width = value; } }
      
        [XmlAttribute]
        public bool HighlightWhenEntered { get { return _highlightWhenEntered; } set { _highlightWhenEntered = value; } }
        

        private string _key;
        private int _width;
        /// <summary>
        /// If the attribute is absent when reading, the flag stays false.
        /// </summary>
        private bool _highlightWhenEntered = false;
    }
}
