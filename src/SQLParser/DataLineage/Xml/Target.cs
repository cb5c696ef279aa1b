/*
 * Maps a target element; all its members come from RelationElement.
 */
using System.Xml.Serialization;

namespace SQLParser.DataLineage.Xml
{
    [XmlRoot(ElementName = "target")]
    public class Target : RelationElement
    {
    }
}
