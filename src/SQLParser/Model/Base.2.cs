/*
 * Holds a database name and the tables registered under it. Table's constructor adds itself here
 * when it is given a base. Equality and hashing both use the name, compared ignoring case under
 * the current culture, so Base objects named SALES and sales count as the same base.
 */
using System;
using System.Collections.Generic;

namespace SQLParser.Model
{
    public class Base
    {
        public string Name { get; private set; }

        private List<Table> DbTbls { get; set; }

        public Base(string name)
        {
            Name = name.ClearName();
            DbTbls = new List<Table>();
        }

        internal void AddTable(Table tbl)
        {
            // Duplicates are judged by Table.Equals, which compares full names, so a second table
            // object with the same full name is ignored.
            if (!DbTbls.Contains(tbl))
            {
                DbTbls.Add(tbl);
            }
        }

        public IEnumerable<Table> Tables()
        {
            return DbTbls;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Base);
        }

        public bool Equals(Base db)
        {
            return db.Name.Equals(Name, StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString()
        {
            return string.Format("Base : {0}", Name);
        }

        internal void RemoveAll(IList<Table> tables)
        {
            // Keeps only the tables that also appear in the given list, matched by Table equality,
            // and drops all the others.
            DbTbls.RemoveAll(t => !tables.Contains(t));
        }

        public override int GetHashCode()
        {
            return 539060726 + StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name);
        }
    }
}
