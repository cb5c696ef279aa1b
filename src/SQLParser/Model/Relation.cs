/*
 * Links a source column to a target column. Equality and hashing use both endpoints, so two
 * instances holding the same pair compare equal.
 */
using System.Collections.Generic;

namespace SQLParser.Model
{
    public class Relation
    {
        public Column Target { get; private set; }

        public Column Source { get; private set; }

        /// <summary>
        /// Endpoints can be swapped in place; the hash code depends on them, so a relation should
        /// not be changed while it sits in a hash-based set or dictionary.
        /// </summary>
        internal void ReplaceSource(Column column)
        {
            Source = column;
        }

        internal void ReplaceTarget(Column column)
        {
            Target = column;
        }

        public Relation(Column target, Column source)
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
            return Equals(obj as Relation);
        }

        public bool Equals(Relation r)
        {
            // A relation that is missing either endpoint never equals anything, itself included.
            if (Source == null || Target == null)
            {
                return false;
            }
            else if (Source.Equals(r?.Source))
            {
                return Target.Equals(r?.Target);                
            }
            return false;
        }

        public override int GetHashCode()
        {
            return (unchecked(1748489632 * -1521134295) + EqualityComparer<Column>.Default.GetHashCode(Target)) * -1521134295 + EqualityComparer<Column>.Default.GetHashCode(Source);
        }
    }
}
