/*
 * Maps a field element: name, ref, parent and id attributes, an insert flag read as an XML
 * boolean, and one nested expression.
 */
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    /// <summary>
    /// This root name applies only when a Field is a document's root; as a child of a datastore or
    /// query, the lowercase field name from their XmlElement attribute is used.
    /// </summary>
    [XmlRoot(ElementName = "Field")]
    public class Field
    {
        [XmlAttribute(AttributeName = "name", Namespace = "")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "ref", Namespace = "")]
        public string Ref { get; set; }
        [XmlAttribute(AttributeName = "insert")]
        public bool Insert { get; set; }
        [XmlAttribute(AttributeName = "id", Namespace = "")]
        public string Id { get; set; } = "";
        [XmlElement(ElementName = "expression")]
        public Expression Expression { get; set; }
        [XmlAttribute(AttributeName = "parent")]
        public string Parent { get; set; }
    }
}
