/*
 * Pairs the source and target ends of one column-level lineage link, each read from its own child
 * element.
 */
using System.Xml.Serialization;

namespace SQLParser.DataLineage.Xml;

[XmlRoot(ElementName="relation")]
public class Relation {

    [XmlElement(ElementName="source")] 
    public Source Source { get; set; }

    [XmlElement(ElementName="target")] 
    public Target Target { get; set; }
}
