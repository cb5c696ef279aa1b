/*
 * Models a column that may belong to a table. The two-argument constructor attaches the column and
 * passes it to the table's AddColumn, and the full name, equality and constant status are all
 * derived from that table. Equality compares full names ignoring case, except when both columns'
 * tables report IsResultSetColumn, where only bare names are compared. The hash uses only the
 * name, so it stays consistent with both rules.
 */
using System.Collections.Generic;

namespace SQLParser.Model
{
    public class Column
    {
        internal string Id { get; set; }
        public string Name { get; private set; }
        public Table Table { get; private set; }
        public string Value { get; set; }

        public Column(string name)
        {
            // Id stays "-1" unless the internal constructor supplies another value.
            Id = "-1";
            Name = name;
            Table = null;
        }

        public Column(string name, Table tbl) : this(name)
        {
            if (tbl != null)
            {
                Table = tbl;
                // The name is not cleaned when the table reports a constant, so constant text
                // keeps its quotes and spaces. IsConstant reads Table, so Table has to be assigned
                // before this check.
                if (!IsConstant)
                {
                    Name = Name.ClearName();
                }
                Table.AddColumn(this);
            }
        }

        internal Column(string name, Table tbl, string id) : this(name, tbl)
        {
            Id = id;
        }

        /// <summary>
        /// Copies the name and Id onto another table. The name is cleaned again unless that table
        /// is constant.
        /// </summary>
        public Column(Column column, Table table) : this(column.Name, table, column.Id) { }

        public Base Base
        {
            get
            {
                return Table?.Base;
            }
        }

        public string FullName()
        {
            if (Table == null)
            {
                return Name;
            }

            return string.Format("{0}.{1}", Table.FullName(), Name);
        }

        public override bool Equals(object obj)
        {
            // The type checks are exact, so a subclass of Column falls through to false. A string
            // argument is compared with the bare Name only, ignoring the table.
            if (obj.GetType() == typeof(Column))
            {
                return Equals((Column)obj);
            }
            else if (obj.GetType() == typeof(string))
            {
                return Name.Equals(obj.ToString(), System.StringComparison.CurrentCultureIgnoreCase);
            }

            return false;
        }

        public bool Equals(Column col)
        {
            if (col == null)
            {
                return false;
            }

            if (Table != null && Table.IsResultSetColumn())
            {
                if (col.Table != null && col.Table.IsResultSetColumn())
                {
                    return Name.Equals(col.Name, System.StringComparison.CurrentCultureIgnoreCase);
                }
            }

            return FullName().Equals(col.FullName(), System.StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString()
        {
            return string.Format("Column : {0}", FullName());
        }

        public override int GetHashCode()
        {
            var hashCode = -147958411;
            hashCode = hashCode * -1521134295 + (Name == null ? 0 : System.StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name));
            return hashCode;
        }

        public bool IsConstant
        {
            get
            {
                if (Table == null)
                {
                    return false;
                }

                return Table.IsConstant();
            }
        }

        public bool IsSqlStar
        {
            get
            {
                return !string.IsNullOrEmpty(Name) && Name.Equals("*", System.StringComparison.CurrentCultureIgnoreCase);
            }
        }

        public int Position { get; set; }
    }
}
