using System.Collections.Generic;
using System.Xml.Serialization;

namespace SQLParser.DataFlow.Xml
{
    /// <summary>
    /// View element of the analyzer report; it is turned into a model table flagged as a view.
    /// </summary>
    [XmlRoot(ElementName = "view")]
    public class View
    {
        [XmlElement(ElementName = "column")]
        public List<Column> Column { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
        [XmlAttribute(AttributeName = "coordinate")]
        public string Coordinate { get; set; }
    }
}
