/*
 * Helpers over the relation model. ClearName normalises names, and Cast turns a column-level
 * Relation into a table-level RelationTable. The GetColumns, GetTables and GetBases overloads
 * gather the columns, tables or bases touched by one relation or by a sequence of them. Each
 * collection result is a new list passed through Distinct, so each element type's Equals and
 * GetHashCode decide what counts as a duplicate.
 */
using System.Collections.Generic;
using System.Linq;

namespace SQLParser.Model
{
    public static class ModelExtension
    {
        internal static string ClearName(this string name)
        {
            // Quotes are trimmed before whitespace. "\"Sales\"" becomes "Sales", but ' "Sales" '
            // becomes "\"Sales\"" because the outer spaces stop the quote trim.
            return name.Trim('"').Trim();
        }

        public static RelationTable Cast(this Relation r)
        {
            if (r == null)
            {
                // A null relation is rejected with an exception rather than returning null.
                throw new System.NullReferenceException();
            }

            RelationTable rTbl = null;
            // Each present side's column is replaced by its table. When both Source and Target are
            // null, no branch runs and the result is null.
            if (r.Source != null && r.Target != null)
            {
                rTbl = new RelationTable(
                    target: r.Target.Table,
                    source: r.Source.Table
                );
            }
            else if (r.Source != null && r.Target == null)
            {
                rTbl = new RelationTable(
                    target: null,
                    source: r.Source.Table
                );
            }
            else if (r.Source == null && r.Target != null)
            {
                rTbl = new RelationTable(
                    target: r.Target.Table,
                    source: null
                );
            }

            return rTbl;
        }

        public static IEnumerable<Column> GetColumns(this Relation r)
        {
            // A null side is kept as a null element, and Distinct collapses the pair to one entry
            // when both columns are equal.
            return
                new List<Column>() { r.Source, r.Target }
                .Distinct()
                .ToList();
        }

        public static IEnumerable<Column> GetColumns(this RelationTable r)
        {
            var cols = new List<Column>();
            if (r.Source != null)
            {
                // Source columns seed the list and Target columns are appended after them, so
                // source columns come first in the result.
                cols = r.Source.Columns().ToList();
            }
            if (r.Target != null)
            {
                cols.AddRange(
                    r.Target.Columns()
                );
            }
            return cols.Distinct().ToList();
        }

        public static IEnumerable<Column> GetColumns(this IEnumerable<Relation> r)
        {
            var relations = new List<Column>();
            foreach (Relation relation in r)
            {
                // Each relation's own list is already distinct, and the final Distinct removes
                // columns shared across relations.
                relations.AddRange(relation.GetColumns());
            }
            return relations.Distinct().ToList();
        }

        public static IEnumerable<Column> GetColumns(this IEnumerable<RelationTable> r)
        {
            var relations = new List<Column>();
            foreach (RelationTable relation in r)
            {
                relations.AddRange(relation.GetColumns());
            }
            return relations.Distinct().ToList();
        }

        public static IEnumerable<Table> GetTables(this Relation r)
        {
            return
                new List<Table>() { r.Source.Table, r.Target.Table }
                .Distinct()
                .ToList();
        }

        public static IEnumerable<Table> GetTables(this RelationTable r)
        {
            // Unlike GetBases, this does not filter null sides, so a one-sided RelationTable
            // yields a null entry.
            return
                new List<Table>() { r.Source, r.Target }
                .Distinct()
                .ToList();
        }

        public static IEnumerable<Table> GetTables(this IEnumerable<Relation> r)
        {
            var relations = new List<Table>();
            foreach (Relation relation in r)
            {
                relations.AddRange(relation.GetTables());
            }
            return relations.Distinct().ToList();
        }

        public static IEnumerable<Table> GetTables(this IEnumerable<RelationTable> r)
        {
            var relations = new List<Table>();
            foreach (RelationTable relation in r)
            {
                relations.AddRange(relation.GetTables());
            }
            return relations.Distinct().ToList();
        }

        public static IEnumerable<Base> GetBases(this Relation r)
        {
            // Null bases are removed before Distinct, so two sides in the same base yield a single
            // entry.
            return
                new List<Base>() { r.Source.Table.Base, r.Target.Table.Base }
                .Where((Base b) => b != null)
                .Distinct()
                .ToList();
        }

        public static IEnumerable<Base> GetBases(this RelationTable r)
        {
            return
                new List<Base>() { r.Source.Base, r.Target.Base }
                .Where((Base res) => res != null)
                .Distinct()
                .ToList();
        }

        public static IEnumerable<Base> GetBases(this IEnumerable<Relation> r)
        {
            var relations = new List<Base>();
            foreach (Relation relation in r)
            {
                relations.AddRange(relation.GetBases());
            }
            return relations.Distinct().ToList();
        }

        public static IEnumerable<Base> GetBases(this IEnumerable<RelationTable> r)
        {
            var relations = new List<Base>();
            foreach (RelationTable relation in r)
            {
                relations.AddRange(relation.GetBases());
            }
            return relations.Distinct().ToList();
        }
    }
}
