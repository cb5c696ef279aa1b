/*
 * Maps a template element: name, targetId and id attributes, plus its parameter children, which
 * use this namespace's map Parameter type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    [XmlRoot(ElementName = "template")]
    public class Template
    {
        [XmlAttribute(AttributeName = "name", Namespace = "")]
        public string Name { get; set; }
        /// <summary>
        /// The XML attribute named Process is what fills Ref; a ref attribute on the element is not
        /// bound to anything.
        /// </summary>
        [XmlAttribute(AttributeName = "Process", Namespace = "")]
        public string Ref { get; set; }
        [XmlAttribute(AttributeName = "targetId", Namespace = "")]
        public string TargetId { get; set; }
        [XmlAttribute(AttributeName = "id", Namespace = "")]
        public string Id { get; set; } = "";
        [XmlElement(ElementName = "parameter")]
        public List<Parameter> Parameters;
    }
}
