/*
 * XmlSerializer classes for a "dlineage" report, which holds tables, views and result sets with
 * their columns, plus relations that link one target column to a list of source columns. Source
 * and Target both implement IColumnRelation and compare by Id and Parent_id alone.
 * Relation.Equals(IColumnRelation) relies on this when it checks, through List.Contains, whether a
 * source or target from one relation appears among another relation's sources. Source and Target
 * hash with the same seed and multiplier, so the cross-type equality also holds inside hashed
 * collections. A relation's type attribute sets IsDataFlow and IsConstant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

	[XmlRoot(ElementName = "resultset")]
	public class Resultset
	{
		[XmlElement(ElementName = "column")]
		public List<Column> Column { get; set; }
		/// <summary>
		/// Because the id is an int, XmlSerializer fails to deserialize a document whose id
		/// attribute is not an integer.
		/// </summary>
		[XmlAttribute(AttributeName = "id")]
		public int Id { get; set; }
		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }
		[XmlAttribute(AttributeName = "type")]
		public string Type { get; set; }
		[XmlAttribute(AttributeName = "coordinate")]
		public string Coordinate { get; set; }
	}

	[XmlRoot(ElementName = "table")]
	public class Table
	{
		[XmlElement(ElementName = "column")]
		public List<Column> Column { get; set; }
		[XmlAttribute(AttributeName = "id")]
		public int Id { get; set; }
		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }
		[XmlAttribute(AttributeName = "type")]
		public string Type { get; set; }
		[XmlAttribute(AttributeName = "alias")]
		public string Alias { get; set; }
		[XmlAttribute(AttributeName = "coordinate")]
		public string Coordinate { get; set; }
	}

	[XmlRoot(ElementName = "view")]
	public class View
	{
		[XmlElement(ElementName = "column")]
		public List<Column> Column { get; set; }
		[XmlAttribute(AttributeName = "id")]
		public int Id { get; set; }
		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }
		[XmlAttribute(AttributeName = "type")]
		public string Type { get; set; }
		[XmlAttribute(AttributeName = "coordinate")]
		public string Coordinate { get; set; }
	}

	[XmlRoot(ElementName = "target")]
	public class Target : IColumnRelation
	{
		[XmlAttribute(AttributeName = "id")]
		public int Id { get; set; }
		[XmlAttribute(AttributeName = "column")]
		public string Column { get; set; }
		[XmlAttribute(AttributeName = "parent_id")]
		public int Parent_id { get; set; }
		[XmlAttribute(AttributeName = "parent_name")]
		public string Parent_name { get; set; }
		[XmlAttribute(AttributeName = "coordinate")]
		public string Coordinate { get; set; }

		/// <summary>
		/// A Target equals a Source or a Target carrying the same Id and Parent_id. A null argument
		/// throws because GetType is called on it.
		/// </summary>
		public override bool Equals(object obj)
		{
			// GetType is an exact type test, so an instance of a class derived from Source or
			// Target falls through to false.
			if (obj.GetType() == typeof(Source))
			{
				// The cast picks the Equals(Source) overload below; Source.Equals performs the
				// same Id and Parent_id test, so equality holds in both directions.
				return Equals((Source)obj);
			}
			else if (obj.GetType() == typeof(Target))
			{
				return Equals((Target)obj);
			}
			return false;
		}

		public bool Equals(Target target)
		{
			return this.Id == target.Id && this.Parent_id == target.Parent_id;
		}

		public bool Equals(Source src)
		{
			return this.Id == src.Id && this.Parent_id == src.Parent_id;
		}

		public override int GetHashCode()
		{
			// This matches Source.GetHashCode step for step, so Id 1, Parent_id 2 yields the same
			// hash for a Source and a Target. An int hashes to itself, and overflow wraps in the
			// default unchecked context.
			int hashCode = 1731693435;
			hashCode = hashCode * -1521134295 + Id.GetHashCode();
			hashCode = hashCode * -1521134295 + Parent_id.GetHashCode();
			return hashCode;
		}

		/// <summary>
		/// Throws when the column attribute is missing, unlike Source.IsSqlStar, which checks for
		/// null.
		/// </summary>
		public bool IsSqlStar
		{
			get
			{
				// The test matches only the exact text "*", since case is irrelevant for that
				// character.
				return Column.Equals("*", StringComparison.CurrentCultureIgnoreCase);
			}
		}
	}

	[XmlRoot(ElementName = "relation")]
	public class Relation
	{
		/// <summary>
		/// A relation has a single target and any number of sources.
		/// </summary>
		[XmlElement(ElementName = "target")]
		public Target Target { get; set; }
		[XmlElement(ElementName = "source")]
		public List<Source> Source { get; set; }
		[XmlAttribute(AttributeName = "type")]
		public string Type { get; set; }
		[XmlAttribute(AttributeName = "id")]
		public string Id { get; set; }

		public bool IsDataFlow
		{
			get
			{
				// This throws when the type attribute is absent; IsConstant behaves the same way.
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
			// Unlike the exact GetType tests in Target and Source, "is" also accepts derived
			// types.
			if (obj is Relation)
			{
				return Equals((Relation)obj);
			}
			if (obj is IColumnRelation)
			{
				return Equals((IColumnRelation)obj);
			}
			return false;
		}

		public bool Equals(Relation relation)
		{
			// Source lists are equal when they are the same reference (both null included) or when
			// SequenceEqual finds them pairwise equal in order, so [a,b] differs from [b,a].
			// Static object.Equals handles a null Target before it calls Target.Equals.
			return (this.Source == relation.Source || (this.Source != null && relation.Source != null && this.Source.SequenceEqual(relation.Source))) && Equals(this.Target, relation.Target);
		}

		public bool Equals(IColumnRelation col)
		{
			// A Target matches the relation when one of the relation's sources has the same Id and
			// Parent_id. List.Contains uses Source.Equals(object). A relation with no sources
			// throws here.
			return this.Source.Contains(col);
		}

		public override int GetHashCode()
		{
			int hashCode = 1748489632;
			// The default comparer gives 0 for a null target. Sources are folded in list order,
			// which keeps the hash consistent with the ordered SequenceEqual.
			hashCode = hashCode * -1521134295 + EqualityComparer<Target>.Default.GetHashCode(Target);
			if (Source != null)
			{
				foreach (Source src in Source)
				{
					hashCode = hashCode * -1521134295 + src.GetHashCode();
				}
			}
			return hashCode;
		}
	}

	/// <summary>
	/// Ids shared by sources and targets, so a source of one relation can be compared with the
	/// target of another.
	/// </summary>
	public interface IColumnRelation
	{
		/// <summary>
		/// Both ids are ints, so a Source and a Target compare numerically, with no string
		/// formatting involved.
		/// </summary>
		int Id { get; set; }

		int Parent_id { get; set; }
	}

	[XmlRoot(ElementName = "source")]
	public class Source : IColumnRelation
	{
		[XmlAttribute(AttributeName = "id")]
		public int Id { get; set; }
		[XmlAttribute(AttributeName = "column")]
		public string Column { get; set; }
		[XmlAttribute(AttributeName = "parent_id")]
		public int Parent_id { get; set; }
		[XmlAttribute(AttributeName = "parent_name")]
		public string Parent_name { get; set; }
		[XmlAttribute(AttributeName = "coordinate")]
		public string Coordinate { get; set; }
		[XmlAttribute(AttributeName = "value")]
		public string Value { get; set; }

		/// <summary>
		/// Any Target or Source with the same Id and Parent_id is equal; the name and value are
		/// ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj.GetType() == typeof(Target))
			{
				// The interface cast picks Equals(IColumnRelation), so a Source and a Target are
				// compared on the same two ids.
				return Equals((IColumnRelation)obj);
			}
			else if (obj.GetType() == typeof(Source))
			{
				return Equals((IColumnRelation)obj);
			}
			else if (obj.GetType() == typeof(IColumnRelation))
			{
				return Equals((IColumnRelation)obj);
			}
			return false;
		}

		public bool Equals(IColumnRelation iColumnRelation)
		{
			// For example, Id 5 and Parent_id 3 equals any Source or Target with 5 and 3, whatever
			// its column, coordinate or value.
			return this.Id == iColumnRelation.Id && this.Parent_id == iColumnRelation.Parent_id;
		}

		public override int GetHashCode()
		{
			int hashCode = 1731693435;
			hashCode = hashCode * -1521134295 + Id.GetHashCode();
			hashCode = hashCode * -1521134295 + Parent_id.GetHashCode();
			return hashCode;
		}

		public bool IsSqlStar
		{
			get
			{
				// Because of the null check, a source with no column attribute yields false
				// instead of throwing.
				return Column != null && Column.Equals("*", StringComparison.CurrentCultureIgnoreCase);
			}
		}
	}

	[XmlRoot(ElementName = "column")]
	public class Column
	{
		[XmlAttribute(AttributeName = "id")]
		public int Id { get; set; }
		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }
		[XmlAttribute(AttributeName = "coordinate")]
		public string Coordinate { get; set; }
	}


}
