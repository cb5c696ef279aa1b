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
        /// Both flags throw if the type attribute is missing, since Type would be null.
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
        /// Matches only when the runtime type is exactly IColumnRelation, which no instance can
        /// have, so this always returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj.GetType() == typeof(IColumnRelation) ? Equals((IColumnRelation)obj) : false;
        }

        public bool Equals(Relation relation)
        {
            return this.Source.Equals(relation.Source) && this.Target.Equals(relation.Target);
        }

        /// <summary>
        /// True when one of the sources has the same id and parent id as the given element.
        /// </summary>
        public bool Equals(IColumnRelation col)
        {
            return Source.Contains(col);
        }

        public override int GetHashCode()
        {
            var hashCode = 1748489632;
            hashCode = hashCode * -1521134295 + EqualityComparer<Target>.Default.GetHashCode(Target);
            hashCode = hashCode * -1521134295 + EqualityComparer<List<Source>>.Default.GetHashCode(Source);
            return hashCode;
        }
    }
}
