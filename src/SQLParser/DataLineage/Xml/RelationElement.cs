/*
 * Holds the column, table and coordinate attributes shared by the ends of a relation; Source
 * derives from it.
 */
using System.Xml.Serialization;

namespace SQLParser.DataLineage.Xml;

public class RelationElement
{
    [XmlAttribute(AttributeName = "column")]
    public string Column { get; set; }

    [XmlAttribute(AttributeName = "table")]
    public string Table { get; set; }

    [XmlAttribute(AttributeName = "coordinate")]
    public string Coordinate { get; set; }
}
