/*
 * Maps a source element: name, ref, alias and id attributes, with each srcField child listed in
 * SrcField.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    /// <summary>
    /// Element source dans le .map de stambia
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("source")]
    public class SourceMap
    {
        [XmlAttribute(AttributeName = "name", Namespace = "")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "ref", Namespace = "")]
        public string Ref { get; set; }
        [XmlAttribute(AttributeName = "alias", Namespace = "")]
        public string Alias { get; set; }
        [XmlAttribute(AttributeName = "id", Namespace = "")]
        public string Id { get; set; } = "";
        [XmlElement(ElementName = "srcField")]
        public List<SrcField> SrcField;
    }
}
