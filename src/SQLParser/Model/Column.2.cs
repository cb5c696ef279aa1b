/*
 * Models a column that may belong to a table. Constructing a column with a table cleans its name,
 * unless the table is CONSTANT, and then registers the column with that table through AddColumn.
 * Equality compares full names, except that two result-set columns compare by bare name. The hash
 * uses only the bare name, so it stays consistent in both cases. Base is taken from the owning
 * table.
 */
using System;
using System.Collections.Generic;

namespace SQLParser.Model
{
    /// <summary>
    /// Column of a table; Id is -1 until assigned.
    /// </summary>
    public class Column
    {
        internal int Id { get; set; }

        public string Name { get; private set; }

        public Table Table { get; private set; }

        public string Value { get; set; }

        public Column(string name)
        {
            Id = -1;
            Name = name;
            Table = null;
        }

        /// <summary>
        /// Attaching to a table registers the column with it. CONSTANT-table names keep quotes and
        /// spaces because they hold literal values.
        /// </summary>
        public Column(string name, Table tbl)
            : this(name)
        {
            if (tbl != null)
            {
                Table = tbl;
                if (!IsConstant)
                {
                    Name = Name.ClearName();
                }
                // Registration comes after the name is cleaned, so AddColumn's duplicate check
                // sees the final name. A duplicate is still constructed but is not listed twice.
                Table.AddColumn(this);
            }
        }

        internal Column(string name, Table tbl, int id)
            : this(name, tbl)
        {
            // Id is assigned after the chained constructor has registered the column. That is
            // harmless because neither equality nor the hash reads Id.
            Id = id;
        }

        /// <summary>
        /// Only the name and Id are carried over; Value and Position start fresh on the copy.
        /// </summary>
        public Column(Column column, Table table)
            : this(column.Name, table, column.Id)
        {
        }

        public Base Base
        {
            get { return Table?.Base; }
        }

        public string FullName()
        {
            if (Table == null)
            {
                return Name;
            }
            // For example, column "c" in table "T" of base "DB" gives "DB.T.c".
            return string.Format("{0}.{1}", Table.FullName(), Name);
        }

        public override bool Equals(object obj)
        {
            // Throws on null. A string compares by bare name only, not full name.
            if (obj.GetType() == typeof(Column))
            {
                return Equals((Column)obj);
            }
            else if (obj.GetType() == typeof(string))
            {
                return Name.Equals(obj.ToString(), StringComparison.CurrentCultureIgnoreCase);
            }
            return false;
        }

        public bool Equals(Column col)
        {
            if (col == null)
            {
                return false;
            }
            // Two result-set columns are equal by name alone, whatever their tables; otherwise
            // full names compare, ignoring case.
            if (Table != null && Table.IsResultSetColumn() && col.Table != null && col.Table.IsResultSetColumn())
            {
                return Name.Equals(col.Name, StringComparison.CurrentCultureIgnoreCase);
            }
            return FullName().Equals(col.FullName(), StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString()
        {
            return string.Format("Column : {0}", FullName());
        }

        public override int GetHashCode()
        {
            // The hash ignores the table, so result-set columns with the same name but different
            // tables, which Equals treats as equal, also hash alike. The constant product is a
            // fixed seed.
            return unchecked(-147958411 * -1521134295) + (Name == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name));
        }

        public bool IsConstant
        {
            get
            {
                // A column without a table is never constant, so its name is left as given.
                if (Table == null)
                    return false;

                return Table.IsConstant();
            }
        }

        public bool IsSqlStar
        {
            get
            {
                return !string.IsNullOrEmpty(this.Name) && this.Name.Equals("*", StringComparison.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>
        /// No constructor sets Position, so it starts at 0.
        /// </summary>
        public int Position { get; set; }
    }
}
