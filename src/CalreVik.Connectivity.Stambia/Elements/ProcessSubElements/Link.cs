/*
 * Maps a link element by its id and targetId attributes; ActionCode records each link's TargetId
 * as a child process.
 */
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.ProcessSubElements
{
    [XmlRoot(ElementName = "link")]
    public class Link
    {
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "targetId")]
        public string TargetId { get; set; }
    }
}
