/*
 * Maps a resultset element of the lineage XML with its columns and its id, name, type and
 * coordinate attributes; AppendTables registers it as a result-set table only when it has columns.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SQLParser.DataFlow.Xml
{
    [XmlRoot(ElementName = "resultset")]
    public class Resultset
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
