/*
 * Maps a srcRef element whose only content, its text, becomes Value.
 */
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    [XmlRoot(ElementName = "srcRef")]
    public class SrcRef
    {
        [XmlText]
        public string Value { get; set; }
    }
}
