/*
 * A table reached through a database link. Equality and hashing add the link name on top of the
 * table's full name, so two linked tables match only when both the full name and the link agree.
 */
using System;
using System.Collections.Generic;

namespace SQLParser.Model
{
    public class TableLinked : Table
    {
        internal TableLinked(string name, string alias, Base db, DbLink link)
            : base(name, alias, db)
        {
            DbLink = link;
        }

        public bool HaveDbLink
        {
            get { return true; }
        }

        public DbLink DbLink { get; private set; }

        public override string ToString()
        {
            return string.Format("{0} {1}", base.ToString(), DbLink.ToString());
        }

        public override bool Equals(object obj)
        {
            // Only an argument whose exact type is TableLinked has its link compared; a plain
            // Table falls back to the base class's full-name comparison.
            if (obj.GetType() == typeof(TableLinked))
            {
                return Equals((TableLinked)obj);
            }
            return base.Equals(obj);
        }

        public bool Equals(TableLinked tblLink)
        {
            return DbLink.Equals(tblLink.DbLink) && base.Equals((Table)tblLink);
        }

        public override int GetHashCode()
        {
            return (unchecked(2120930055 * -1521134295) + base.GetHashCode()) * -1521134295 + EqualityComparer<DbLink>.Default.GetHashCode(DbLink);
        }
    }
}
