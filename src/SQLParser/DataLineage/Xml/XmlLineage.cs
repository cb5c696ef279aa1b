/*
 * XmlSerializer mapping for the lineage XML that DataLineageParser deserializes. The
 * dlineageRelation root holds repeated table and relation elements. Tables carry name, isView and
 * column children; relations hold a source and a target with column, table and coordinate
 * attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SQLParser.DataLineage.Xml
{
    [XmlRoot(ElementName = "column")]
    public class Column
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "dlineageRelation")]
    public class DlineageRelation
    {
        /// <summary>
        /// XmlElement on a list maps each repeated table element directly, with no wrapping
        /// element.
        /// </summary>
        [XmlElement(ElementName = "table")]
        public List<Table> Table { get; set; }

        [XmlElement(ElementName = "relation")]
        public List<Relation> Relation { get; set; }
    }

    [XmlRoot(ElementName = "relation")]
    public class Relation
    {
        [XmlElement(ElementName = "source")]
        public Source Source { get; set; }

        [XmlElement(ElementName = "target")]
        public Target Target { get; set; }
    }
    
    /// <summary>
    /// Source and Target share these three attributes and differ only in their element names.
    /// </summary>
    public class RelationElement
    {
        [XmlAttribute(AttributeName = "column")]
        public string Column { get; set; }

        [XmlAttribute(AttributeName = "table")]
        public string Table { get; set; }

        [XmlAttribute(AttributeName = "coordinate")]
        public string Coordinate { get; set; }
    }

    [XmlRoot(ElementName = "source")]
    public class Source : RelationElement
    {
    }

    [XmlRoot(ElementName = "table")]
    public class Table
    {
        [XmlElement(ElementName = "column")]
        public List<Column> Column { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Kept as a string; DataLineageParser converts it with Convert.ToBoolean, treating a
        /// missing attribute as false.
        /// </summary>
        [XmlAttribute(AttributeName = "isView")] 
        public string IsView { get; set; }
    }

    [XmlRoot(ElementName = "target")]
    public class Target : RelationElement
    {
    }
}
