/*
 * Maps a datastore element of a mapping document for XmlSerializer: its name, ref, alias and id
 * attributes, and every repeated field child gathered into the Field list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    /// <summary>
    /// Element datastore dans le .map de stambia
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("datastore")]
    public class Datastore
    {
        [XmlAttribute(AttributeName = "name", Namespace = "")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "ref", Namespace = "")]
        public string Ref { get; set; }
        [XmlAttribute(AttributeName = "alias", Namespace = "")]
        public string Alias { get; set; }
        /// <summary>
        /// Starts as an empty string, so an element without an id attribute reads back as empty
        /// rather than null.
        /// </summary>
        [XmlAttribute(AttributeName = "id", Namespace = "")]
        public string Id { get; set; } = "";
        [XmlElement(ElementName = "field")]
        public List<Field> Field;
    }
}
