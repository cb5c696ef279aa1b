/*
 * Maps a source element of a lineage relation: the id and parent id that locate the column, its
 * column name, parent name, coordinate, and for constants the value. Equality and hashing use only
 * Id and Parent_id. The same column seen in different relations therefore compares equal, which
 * lets the parser find one relation's target among another relation's sources.
 */
using System;
using System.Xml.Serialization;

namespace SQLParser.DataFlow.Xml
{
    [XmlRoot(ElementName = "source")]
    public class Source : IColumnRelation
    {
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "column")]
        public string Column { get; set; }
        [XmlAttribute(AttributeName = "parent_id")]
        public string Parent_id { get; set; }
        [XmlAttribute(AttributeName = "parent_name")]
        public string Parent_name { get; set; }
        [XmlAttribute(AttributeName = "coordinate")]
        public string Coordinate { get; set; }
        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }

        public override bool Equals(object obj)
        {
            if (obj.GetType() == typeof(Target))
                return Equals((IColumnRelation)obj);
            if (obj.GetType() == typeof(Source))
                return Equals((IColumnRelation)obj);
            return obj.GetType() == typeof(IColumnRelation) ? Equals((IColumnRelation)obj) : false;
        }

        /// <summary>
        /// Column name, coordinate and value are ignored, so a Target with the same Id and
        /// Parent_id counts as equal.
        /// </summary>
        public bool Equals(IColumnRelation iColumnRelation)
        {
            return this.Id == iColumnRelation.Id && this.Parent_id == iColumnRelation.Parent_id;
        }

        public override int GetHashCode()
        {
            var hashCode = 1731693435;
            hashCode = hashCode * -1521134295 + Id.GetHashCode();
            hashCode = hashCode * -1521134295 + Parent_id.GetHashCode();
            return hashCode;
        }

        public bool IsSqlStar
        {
            get
            {
                // A star column is one whose column text is exactly *.
                return Column != null && Column.Equals("*", StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }

}
