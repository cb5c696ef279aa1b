/*
 * Gives the source end of a relation its own element type; all of its attributes come from
 * RelationElement.
 */
using System.Xml.Serialization;

namespace SQLParser.DataLineage.Xml;

[XmlRoot(ElementName="source")]
public class Source : RelationElement
{


}
