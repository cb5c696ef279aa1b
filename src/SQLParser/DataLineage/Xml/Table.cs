/*
 * Maps a table element of the lineage XML with its columns and name; the isView attribute is kept
 * as raw text rather than converted to a bool.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SQLParser.DataLineage.Xml
{
    [XmlRoot(ElementName = "table")]
    public class Table
    {
        [XmlElement(ElementName = "column")]
        public List<Column> Column { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "isView")]
        public string IsView { get; set; }
    }
}
