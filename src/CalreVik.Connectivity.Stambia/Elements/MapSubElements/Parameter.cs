/*
 * Maps a name and value parameter element of a template, with an id that stays an empty string
 * when the attribute is missing.
 */
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    [XmlRoot(ElementName = "parameter")]
    public class Parameter
    {
        [XmlAttribute(AttributeName = "name", Namespace = "")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "value", Namespace = "")]
        public string Value { get; set; }
        [XmlAttribute(AttributeName = "id", Namespace = "")]
        public string Id { get; set; } = "";
    }
}
