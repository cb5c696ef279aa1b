/*
 * Maps a srcField element of a source, with name and ref attributes and an id that defaults to an
 * empty string when absent.
 */
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    [XmlRoot(ElementName = "srcField")]
    public class SrcField
    {
        [XmlAttribute(AttributeName = "name", Namespace = "")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "ref", Namespace = "")]
        public string Ref { get; set; }
        [XmlAttribute(AttributeName = "id", Namespace = "")]
        public string Id { get; set; } = "";
    }
}
