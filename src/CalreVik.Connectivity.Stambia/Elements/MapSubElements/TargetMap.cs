/*
 * Maps a target element: name, alias, ref, connection and id attributes, with each trgField child
 * listed in TrgField.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    /// <summary>
    /// Element target dans le .map de stambia
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("target")]
    public class TargetMap
    {
        [XmlAttribute(AttributeName = "name", Namespace = "")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "alias", Namespace = "")]
        public string Alias { get; set; }
        [XmlAttribute(AttributeName = "ref", Namespace = "")]
        public string Ref { get; set; }
        [XmlAttribute(AttributeName = "connection", Namespace = "")]
        public string Connection { get; set; }
        /// <summary>
        /// Empty by default, so a target without an id attribute reads as an empty string.
        /// </summary>
        [XmlAttribute(AttributeName = "id", Namespace = "")]
        public string Id { get; set; } = "";
        /// <summary>
        /// Bound as a public field; XmlSerializer reads the trgField child elements into it in
        /// document order.
        /// </summary>
        [XmlElement(ElementName = "trgField")]
        public List<TrgField> TrgField;
    }
}
