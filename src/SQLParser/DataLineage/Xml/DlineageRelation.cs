/*
 * Root of the lineage XML read by XmlSerializer; the repeated table and relation elements sit
 * directly under the root, with no wrapper elements.
 */
using System.Xml.Serialization;

namespace SQLParser.DataLineage.Xml;

[XmlRoot(ElementName="dlineageRelation")]
public class DlineageRelation {

    [XmlElement(ElementName="table")] 
    public List<Table> Table { get; set; }

    [XmlElement(ElementName="relation")] 
    public List<Relation> Relation { get; set; }
}
