/*
 * Maps a code element whose text, an action's code, becomes Value.
 */
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.ProcessSubElements
{
    [XmlRoot(ElementName = "code")]
    public class Code
    {
        [XmlText]
        public string Value { get; set; }
    }
}
