/*
 * Maps a column element's name attribute for XmlSerializer.
 */
using System.Xml.Serialization;

namespace SQLParser.DataLineage.Xml;

[XmlRoot(ElementName="column")]
public class Column {

    [XmlAttribute(AttributeName="name")] 
    public string Name { get; set; }
}
