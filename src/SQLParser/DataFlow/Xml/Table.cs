using System.Collections.Generic;
using System.Xml.Serialization;

namespace SQLParser.DataFlow.Xml
{
    /// <summary>
    /// Table element of the analyzer report, with string ids as the other elements of this folder.
    /// </summary>
    [XmlRoot(ElementName = "table")]
    public class Table
    {
        [XmlElement(ElementName = "column")]
        public List<Column> Column { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
        [XmlAttribute(AttributeName = "alias")]
        public string Alias { get; set; }
        [XmlAttribute(AttributeName = "coordinate")]
        public string Coordinate { get; set; }
    }
}
