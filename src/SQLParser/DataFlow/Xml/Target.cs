/*
 * Binds the attributes of a target element in data-flow XML and compares relations by Id and
 * Parent_id alone, so column text, parent name and coordinate never affect equality or hashing.
 */
using System;
using System.Xml.Serialization;

namespace SQLParser.DataFlow.Xml
{
    /// <summary>
    /// Target side of a relation; it equals a Source or a Target with the same id and parent id.
    /// </summary>
    [XmlRoot(ElementName = "target")]
    public class Target : IColumnRelation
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

        public override bool Equals(object obj)
        {
            // Only exact Source or Target types match, so subclasses compare unequal; a null obj
            // throws NullReferenceException at GetType.
            if (obj.GetType() == typeof(Source) || obj.GetType() == typeof(Target))
                return Equals((IColumnRelation)obj);
            return false;
        }

        public bool Equals(IColumnRelation col)
        {
            return this.Id == col.Id && this.Parent_id == col.Parent_id;
        }

        public override int GetHashCode()
        {
            // Hashes the same two fields that Equals compares, so equal relations share a hash
            // code; a null Id or Parent_id throws here.
            var hashCode = 1731693435;
            hashCode = hashCode * -1521134295 + Id.GetHashCode();
            hashCode = hashCode * -1521134295 + Parent_id.GetHashCode();
            return hashCode;
        }

        public bool IsSqlStar
        {
            get
            {
                return Column.Equals("*", StringComparison.CurrentCultureIgnoreCase);
            }
        }
    }
}
