/*
 * A database link identified by its name, which is stripped of surrounding double quotes and
 * spaces. Equality compares names ignoring case under the current culture.
 */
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
            return Name.Equals(link.Name, System.StringComparison.CurrentCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            return 539060726 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(Name);
        }
    }
}
