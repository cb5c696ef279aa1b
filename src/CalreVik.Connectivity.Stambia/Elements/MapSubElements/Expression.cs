/*
 * Maps an expression element: its text becomes Value, location and id come from attributes, and
 * one nested expression element fills SubExpression, so expressions can nest to any depth.
 */
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    [XmlRoot(ElementName = "expression")]
    public class Expression
    {
        [XmlAttribute(AttributeName = "location")]
        public string Location { get; set; }
        [XmlText]
        public string Value { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; } = "";
        [XmlElement(ElementName = "expression")]
        public Expression SubExpression;
    }
}
