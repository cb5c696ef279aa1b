/*
 * Maps a trgField element: name, ref, mapping and id attributes, with every srcRef child gathered
 * in document order into SrcRefs, each one carrying only the text of a single reference.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    [XmlRoot(ElementName = "trgField")]
    public class TrgField
    {
        [XmlAttribute(AttributeName = "name", Namespace = "")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "ref", Namespace = "")]
        public string Ref { get; set; }
        [XmlAttribute(AttributeName = "mapping", Namespace = "")]
        public string Mapping { get; set; }
        [XmlAttribute(AttributeName = "id", Namespace = "")]
        public string Id { get; set; } = "";
        [XmlElement(ElementName = "srcRef")]
        public List<SrcRef> SrcRefs { get; set; }
    }
}
