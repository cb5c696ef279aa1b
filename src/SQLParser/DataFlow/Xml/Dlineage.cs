/*
 * Root of the lineage XML. Table, view, resultset and relation elements appear repeated directly
 * under it, and each kind is gathered into its own list. AppendTables and AppendColumnRelations
 * check these lists for null before use.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SQLParser.DataFlow.Xml
{
    [XmlRoot(ElementName = "dlineage")]
    public class Dlineage
    {
        [XmlElement(ElementName = "table")]
        public List<Table> Table { get; set; }
        [XmlElement(ElementName = "view")]
        public List<View> View { get; set; }
        [XmlElement(ElementName = "resultset")]
        public List<Resultset> Resultset { get; set; }
        [XmlElement(ElementName = "relation")]
        public List<Relation> Relation { get; set; }
    }

}
