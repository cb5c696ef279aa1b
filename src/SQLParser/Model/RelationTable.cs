/*
 * Table-level counterpart of Relation, produced by ModelExtension.Cast from a column relation;
 * either end may be null when the column relation lacked that side.
 */
using System.Collections.Generic;

namespace SQLParser.Model
{
    public class RelationTable
    {
        public Table Target { get; private set; }

        public Table Source { get; private set; }

        internal RelationTable(Table target, Table source)
        {
            Target = target;
            Source = source;
        }

        public override string ToString()
        {
            return string.Format("Source : {0} | Cible : {1}", Source.ToString(), Target.ToString());
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RelationTable);
        }

        public bool Equals(RelationTable r)
        {
            bool outbool = false;
            // Which ends are compared depends on the argument: both when it has both, only the
            // targets when its source is null, only the sources when its target is null, and the
            // result is false when it has neither.
            if (r != null)
            {
                if (r.Source != null && r.Target != null)
                {
                    outbool = (Source.Equals(r.Source) && Target.Equals(r.Target));
                }
                else if (r.Source == null && r.Target != null)
                {
                    outbool = (Target.Equals(r.Target));
                }
                else if (r.Source != null && r.Target == null)
                {
                    outbool = (Source.Equals(r.Source));
                }
            }
            return outbool;
        }

        public override int GetHashCode()
        {
            return (unchecked(1748489632 * -1521134295) + EqualityComparer<Table>.Default.GetHashCode(Target)) * -1521134295 + EqualityComparer<Table>.Default.GetHashCode(Source);
        }
    }
}
