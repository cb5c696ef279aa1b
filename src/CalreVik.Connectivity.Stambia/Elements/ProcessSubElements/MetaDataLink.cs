/*
 * Maps a metaDataLink element; ActionCode passes its target string to StambiaXmlHelper to get the
 * file id and uid it uses to look up a schema.
 */
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.ProcessSubElements
{
    [XmlRoot(ElementName = "metaDataLink")]
    public class MetaDataLink
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "target")]
        public string Target { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; } = "";
    }
}
