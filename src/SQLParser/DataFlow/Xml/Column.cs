/*
 * Maps a column element of the lineage XML with its id, name and coordinate attributes;
 * AddColumnsToTable registers each column by name and id.
 */
using System.Xml.Serialization;

namespace SQLParser.DataFlow.Xml
{
    [XmlRoot(ElementName = "column")]
    public class Column
    {
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "coordinate")]
        public string Coordinate { get; set; }
    }

}
