/*
 * Maps a filter element holding one expression child; id and location both default to empty
 * strings, so absent attributes read as empty rather than null.
 */
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    [XmlRoot(ElementName = "filter")]
    public class Filter
    {
        [XmlElement(ElementName = "expression")]
        public Expression Expression { get; set; }
        [XmlAttribute(AttributeName = "id", Namespace = "")]
        public string Id { get; set; } = "";
        [XmlAttribute(AttributeName = "location", Namespace = "")]
        public string Location { get; set; } = "";
    }
}
