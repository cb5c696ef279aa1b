/*
 * Extension helpers that clean names and walk relations. Cast maps a column-level Relation to a
 * table-level RelationTable. The other helpers collect the distinct columns, tables or bases
 * reached from one relation or from a sequence of them. Each collector builds a list and then
 * deduplicates it with Distinct, which relies on the model types' Equals and GetHashCode, so
 * duplicates are judged by name rather than by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SQLParser.Model
{
    public static class ModelExtension
    {
        internal static string ClearName(this string name)
        {
            // Strips double quotes from both ends and then whitespace, so "Sales" in quotes gives
            // Sales, but a quoted name with spaces outside the quotes keeps its quotes, because
            // they are not at the ends when the first trim runs.
            return name.Trim('"').Trim();
        }

        public static RelationTable Cast(this Relation r)
        {
            if (r == null)
            {
                throw new NullReferenceException();
            }
            RelationTable outr = null;
            // Each column is replaced by its Table, and the target stays the first constructor
            // argument; when both columns are null the result is null.
            if (r.Source != null && r.Target != null)
            {
                outr = new RelationTable(r.Target.Table, r.Source.Table);
            }
            else if (r.Source != null && r.Target == null)
            {
                outr = new RelationTable(null, r.Source.Table);
            }
            else if (r.Source == null && r.Target != null)
            {
                outr = new RelationTable(r.Target.Table, null);
            }
            return outr;
        }

        public static IEnumerable<Column> GetColumns(this Relation r)
        {
            return new List<Column>() { r.Source, r.Target }.Distinct().ToList();
        }

        public static IEnumerable<Column> GetColumns(this RelationTable r)
        {
            List<Column> outCol = new List<Column>();
            if (r.Source != null)
            {
                // ToList copies the source columns, so the AddRange below appends to a new list
                // and not to the table's own column list.
                outCol = r.Source.Columns().ToList();
            }
            if (r.Target != null)
            {
                outCol.AddRange(r.Target.Columns());
            }
            return outCol.Distinct().ToList();
        }

        public static IEnumerable<Column> GetColumns(this IEnumerable<Relation> r)
        {
            List<Column> cols = new List<Column>();
            // The sequence overloads deduplicate again after flattening, because separate
            // relations can share columns, tables or bases.
            foreach (Relation rel in r)
            {
                cols.AddRange(rel.GetColumns());
            }
            return cols.Distinct().ToList();
        }

        public static IEnumerable<Column> GetColumns(this IEnumerable<RelationTable> r)
        {
            List<Column> cols = new List<Column>();
            foreach (RelationTable rel in r)
            {
                cols.AddRange(rel.GetColumns());
            }
            return cols.Distinct().ToList();
        }

        public static IEnumerable<Table> GetTables(this Relation r)
        {
            return new List<Table>() { r.Source.Table, r.Target.Table }.Distinct().ToList();
        }

        public static IEnumerable<Table> GetTables(this RelationTable r)
        {
            return new List<Table>() { r.Source, r.Target }.Distinct().ToList();
        }

        public static IEnumerable<Table> GetTables(this IEnumerable<Relation> r)
        {
            List<Table> tbls = new List<Table>();
            foreach (Relation rel in r)
            {
                tbls.AddRange(rel.GetTables());
            }
            return tbls.Distinct().ToList();
        }

        public static IEnumerable<Table> GetTables(this IEnumerable<RelationTable> r)
        {
            List<Table> tbls = new List<Table>();
            foreach (RelationTable rel in r)
            {
                tbls.AddRange(rel.GetTables());
            }
            return tbls.Distinct().ToList();
        }

        public static IEnumerable<Base> GetBases(this Relation r)
        {
            // Null bases, from tables created without one, are filtered out before deduplication
            // by name.
            return new List<Base>() { r.Source.Table.Base, r.Target.Table.Base }.Where(b => b != null).Distinct().ToList();
        }

        public static IEnumerable<Base> GetBases(this RelationTable r)
        {
            return new List<Base>() { r.Source.Base, r.Target.Base }.Where(res => (res != null)).Distinct().ToList();
        }

        public static IEnumerable<Base> GetBases(this IEnumerable<Relation> r)
        {
            List<Base> bases = new List<Base>();
            foreach (Relation rel in r)
            {
                bases.AddRange(rel.GetBases());
            }
            return bases.Distinct().ToList();
        }

        public static IEnumerable<Base> GetBases(this IEnumerable<RelationTable> r)
        {
            List<Base> bases = new List<Base>();
            foreach (RelationTable rel in r)
            {
                bases.AddRange(rel.GetBases());
            }
            return bases.Distinct().ToList();
        }
    }
}
