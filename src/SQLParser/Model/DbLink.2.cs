/*
 * Wraps a database link name, cleaned of surrounding quotes and spaces, and compares links by that
 * name ignoring case under the current culture; TableLinked holds one and compares it when it
 * matches tables.
 */
using System;
using System.Collections.Generic;

namespace SQLParser.Model
{
    public class DbLink
    {
        public string Name { get; private set; }

        internal DbLink(string name)
        {
            Name = name.ClearName();
        }

        public override string ToString()
        {
            return string.Format("DB Link {0}", Name);
        }

        public override bool Equals(object obj)
        {
            return Equals((DbLink)obj);
        }

        public bool Equals(DbLink link)
        {
            return Name.Equals(link.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            return 539060726 + EqualityComparer<string>.Default.GetHashCode(Name);
        }
    }
}
