/*
 * Maps a relation element of the lineage XML: one target, its sources, and the type and id
 * attributes. Equality serves two purposes. Against another Relation it compares the sources in
 * order and the target. Against a source or target it tells whether that column is one of the
 * sources, which the parser uses to chain one relation's target to the next relation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SQLParser.DataFlow.Xml
{
    [XmlRoot(ElementName = "relation")]
    public class Relation
    {
        [XmlElement(ElementName = "target")]
        public Target Target { get; set; }
        [XmlElement(ElementName = "source")]
        public List<Source> Source { get; set; }
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Compares the type attribute ignoring case; the parser keeps dataflow relations, and
        /// constant relations when they have sources.
        /// </summary>
        public bool IsDataFlow
        {
            get
            {
                return Type.Equals("dataflow", StringComparison.CurrentCultureIgnoreCase);
            }
        }
        public bool IsConstant
        {
            get
            {
                return Type.Equals("constant", StringComparison.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>
        /// A Relation is compared by its sources and target; a source or target argument is
        /// compared through Equals(IColumnRelation).
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Relation)
                return Equals((Relation)obj);
            return obj is IColumnRelation ? Equals((IColumnRelation)obj) : false;
        }

        /// <summary>
        /// Sources match when both lists are the same reference, including both null, or are equal
        /// element by element in the same order, so [S1, S2] and [S2, S1] differ.
        /// </summary>
        public bool Equals(Relation relation)
        {
            return (this.Source == relation.Source || (this.Source != null && relation.Source != null && this.Source.SequenceEqual(relation.Source))) && Equals(this.Target, relation.Target);
        }

        /// <summary>
        /// Membership goes through Source.Equals, which compares only Id and Parent_id.
        /// </summary>
        public bool Equals(IColumnRelation col)
        {
            return Source.Contains(col);
        }

        public override int GetHashCode()
        {
            var hashCode = 1748489632;
            hashCode = hashCode * -1521134295 + EqualityComparer<Target>.Default.GetHashCode(Target);
            if (Source != null)
                foreach (Source src in Source)
                    hashCode = hashCode * -1521134295 + src.GetHashCode();
            return hashCode;
        }
    }
}
