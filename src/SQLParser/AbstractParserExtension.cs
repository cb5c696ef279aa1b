/*
 * Extension queries over a parser's relations that find which columns or tables feed, or are fed
 * by, a given one. Column queries read Relations directly, while table queries read
 * RelationTables, which is rebuilt from Relations on each access. Each result passes through
 * Distinct and is copied into a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLParser.Model;

namespace SQLParser
{
    public static class AbstractParserExtension
    {
        /// <summary>
        /// Matches relations whose Target equals col and returns their Source columns, collapsing
        /// duplicates by Column equality.
        /// </summary>
        public static IEnumerable<Column> GetAllSource(this AbstractParser parser, Column col)
        {
            return parser.Relations.Where(c => c.Target.Equals(col)).Select(c=> c.Source).Distinct().ToList();
        }

        public static IEnumerable<Column> GetAllTarget(this AbstractParser parser, Column col)
        {
            return parser.Relations.Where(c => c.Source.Equals(col)).Select(c => c.Target).Distinct().ToList();
        }

        public static IEnumerable<Column> GetColumnSource(this AbstractParser parser)
        {
            return parser.Relations.Select(r => r.Source).Distinct().ToList();
        }
        


        public static IEnumerable<Column> GetColumnTarget(this AbstractParser parser)
        {
            return parser.Relations.Select(r => r.Target).Distinct().ToList();
        }

        /// <summary>
        /// RelationTables is rebuilt on every call, so each table query repeats that work.
        /// </summary>
        public static IEnumerable<Table> GetTableSource(this AbstractParser parser)
        {
            return parser.RelationTables.Select(r => r.Source).Distinct().ToList();
        }

        public static IEnumerable<Table> GetTableTarget(this AbstractParser parser)
        {
            return parser.RelationTables.Select(r => r.Target).Distinct().ToList();
        }

        public static IEnumerable<Table> GetAllSource(this AbstractParser parser, Table tbl)
        {
            return parser.RelationTables.Where(c => c.Target.Equals(tbl)).Select(c => c.Source).Distinct().ToList();
        }

        public static IEnumerable<Table> GetAllTarget(this AbstractParser parser, Table tbl)
        {
            return parser.RelationTables.Where(c => c.Source.Equals(tbl)).Select(c => c.Target).Distinct().ToList();
        }
    }
}
