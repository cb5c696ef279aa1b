/*
 * A named database model that holds its own list of tables. Names are stripped of surrounding
 * double quotes and spaces, and both equality and hashing ignore case under the current culture,
 * so Base objects named "Sales" and "SALES" are equal.
 */
using System.Collections.Generic;
using System.Linq;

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
            // Contains uses Table's Equals, so a table equal to one already listed is not added a
            // second time.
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
            return db.Name.Equals(Name, System.StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString()
        {
            return string.Format("Base : {0}", Name);
        }

        internal void RemoveAll(IList<Table> tables)
        {
            // Keeps only the tables that also appear in the given list and drops all others, so an
            // empty list clears every table.
            DbTbls.RemoveAll((t) => !tables.Contains(t));
        }

        public override int GetHashCode()
        {
            return 539060726 + System.StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name);
        }
    }
}
