/*
 * Represents a table or view with its own list of columns, optionally attached to a Base that it
 * registers with on construction. Identity is the full name, the base name plus the table name,
 * compared ignoring case. That identity drives Equals, GetHashCode and the duplicate check in
 * Base.AddTable. Alias, columns and flags do not affect it.
 */
using System;
using System.Collections.Generic;

namespace SQLParser.Model
{
    public class Table
    {
        internal string Id { get; set; }

        internal string Type { get; set; }

        public Base Base { get; private set; }

        public string Name { get; private set; }

        public string Alias { get; private set; }

        public List<Column> TblCols { get; private set; }

        public bool IsView { get; internal set; }

        public Table(string name)
        {
            Alias = string.Empty;
            Name = name.ClearName();
            Base = null;
            // At this point IsResultSet is still false, so the flag only records whether the
            // cleaned name contains RESULT SET COLUMNS.
            IsResultSet = IsResultSetColumn();
            Id = "-1";
            TblCols = new List<Column>();
        }

        public Table(string name, string alias)
            : this(name)
        {
            Alias = alias;
        }

        public Table(string name, Base db)
            : this(name, string.Empty, db)
        {
        }

        public Table(string name, string alias, Base db)
            : this(name, alias)
        {
            // A null base leaves the table unattached, so FullName falls back to the bare name.
            if (db != null)
            {
                Base = db;
                Base.AddTable(this);
            }
        }

        internal void AddColumn(Column col)
        {
            if (!TblCols.Contains(col))
            {
                TblCols.Add(col);
            }
        }

        public IEnumerable<Column> Columns()
        {
            return TblCols;
        }

        public string FullName()
        {
            if (Base == null)
            {
                return Name;
            }
            // For example, base SALES and name ORDERS give SALES.ORDERS.
            return string.Format("{0}.{1}", Base.Name, Name);
        }

        public override bool Equals(object obj)
        {
            if (obj.GetType() == typeof(Table))
            {
                return Equals((Table)obj);
            }
            else if (obj.GetType() == typeof(string))
            {
                // A string argument is compared against FullName, so a table can be matched
                // against text such as sales.orders without a Table object.
                return FullName().Equals(obj.ToString(), StringComparison.CurrentCultureIgnoreCase);
            }
            return false;
        }

        public bool Equals(Table tbl)
        {
            return FullName().Equals(tbl.FullName(), StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString()
        {
            return string.Format("Table : {0}", FullName());
        }

        public bool IsConstant()
        {
            return Name.Equals("CONSTANT");
        }

        internal bool IsResultSet { get; set; }

        public bool IsResultSetColumn()
        {
            // Because | binds tighter than &&, this reads as: the name is non-empty and (the name
            // contains RESULT SET COLUMNS or IsResultSet is set).
            return !string.IsNullOrEmpty(Name) && Name.ToUpper().Contains("RESULT SET COLUMNS") | IsResultSet;
        }

        public bool HaveDbLink
        {
            // This property is not virtual; the TableLinked version is seen only through a
            // reference typed as TableLinked.
            get { return false; }
        }

        internal void RemoveAll(IList<Column> columns)
        {
            TblCols.RemoveAll(c => !columns.Contains(c));
        }

        internal void Remove(Column column)
        {
            TblCols.Remove(column);
        }

        public override int GetHashCode()
        {
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(FullName());
        }
    }
}
