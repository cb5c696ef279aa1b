/*
 * Maps a query element: alias, staging area and id attributes, plus field children that reuse the
 * Field type datastores use, including its expression and insert flag.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.MapSubElements
{
    [XmlRoot(ElementName = "query")]
    public class Query
    {
        [XmlAttribute(AttributeName = "alias")]
        public string Alias { get; set; }
        [XmlAttribute(AttributeName = "stagingArea")]
        public string StagingArea { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; } = "";
        [XmlElement(ElementName = "field")]
        public List<Field> Fields { get; set; }
    }
}
