/*
 * Collects the databases, tables, columns and column-to-column relations found in one SQL text,
 * for subclasses to fill and callers to read. GenerateTableByName turns qualified names into Table
 * objects and reuses a Base that is already known, so tables of one database share it.
 * CheckForSyntaxeError validates SqlAfterModif with the gudusoft parser and throws on failure, and
 * FindAlias searches the same text. RelationTables lifts column relations to table level, and
 * AppendTableForRelation merges what they reference into the lists. The extension class answers
 * source and target queries over the relations.
 */
using SQLParser.Exception;
using SQLParser.Model;
using CalreVik.Connectivity.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using gudusoft.gsqlparser;

namespace SQLParser
{
    public abstract class AbstractParser : IDisposable
    {
        #region Attribut

        /// <summary>
        /// Databases seen so far. GenerateTableByName adds each new one and looks up equal ones
        /// here.
        /// </summary>
        protected List<Base> lstBases;

        /// <summary>
        /// Filled only by the addToParser overload and by AppendTableForRelation, not by the
        /// name-only overloads.
        /// </summary>
        protected List<Table> lstTables;

        protected List<Column> lstColumns;

        protected List<Relation> lstRelations;

        /// <summary>
        /// All four lists start empty, so the properties and lookups work before anything is added.
        /// </summary>
        protected AbstractParser()
        {
            lstBases = new List<Base>();
            lstTables = new List<Table>();
            lstColumns = new List<Column>();
            lstRelations = new List<Relation>();
        }

        protected internal string SqlContent { get; private set; }

        /// <summary>
        /// FindAlias searches this text and CheckForSyntaxeError parses it, so it must be set
        /// before either is called.
        /// </summary>
        internal string SqlAfterModif { get; set; }

        /// <summary>
        /// type de BDD utilisé
        /// </summary>
        protected EDbVendorEnum Vendor { get; private set; }

        /// <summary> 
        /// log pour debugger les ressources utilisées
        /// </summary>
        protected bool Log { get; set; }

        /// <summary>
        /// Returns the live list rather than a copy, so entries added later also appear through a
        /// sequence obtained earlier.
        /// </summary>
        public IEnumerable<Base> Bases => lstBases;

        public IEnumerable<Table> Tables => lstTables;

        public IEnumerable<Column> Columns => lstColumns;

        public IEnumerable<Relation> Relations => lstRelations;

        /// <summary>
        /// Builds a new list on each read. Each relation is cast to a RelationTable and kept only
        /// if no equal one is present yet, so duplicates are dropped, the first one wins and order
        /// is preserved.
        /// </summary>
        public IEnumerable<RelationTable> RelationTables
        {
            get
            {
                List<RelationTable> lstRelationTable = new List<RelationTable>();
                foreach (RelationTable rt in Relations.Select(r => r.Cast()).ToList())
                {
                    if (!lstRelationTable.Contains(rt))
                    {
                        lstRelationTable.Add(rt);
                    }
                }
                return lstRelationTable;
            }
        }
        #endregion Attribut


        protected string CleanSql(string sql, EDbVendorEnum vendor)
        {
            return sql.Clean(vendor);
        }

        private string CleanSql()
        {
            return CleanSql(SqlContent, Vendor);
        }

        /// <summary>
        /// Uses an empty alias and adds nothing to lstTables.
        /// </summary>
        protected Table GenerateTableByName(string name)
        {
            return GenerateTableByName(name, string.Empty);
        }

        /// <summary>
        /// "db.tbl" uses the first part as base; "srv.db.tbl" skips the first part and uses the
        /// second, and a longer dotted name uses the part before the table.
        /// </summary>
        protected Table GenerateTableByName(string name, string alias)
        {
            Table tbl = null;
            if (name.Contains("."))
            {
                var splited = name.Split('.');
                if (splited.Length == 2)
                {
                    Base b = new Base(splited[0]);
                    // Swaps in the stored equal Base so that every table from that database refers
                    // to one object; only new bases are recorded.
                    if (lstBases.Contains(b))
                    {
                        b = lstBases.Where(b1 => b1.Equals(b)).FirstOrDefault();
                    }
                    else
                    {
                        lstBases.Add(b);
                    }
                    string tableName = splited[1];
                    tbl = new Table(tableName, alias, b);

                }
                else if (splited.Length >= 3)
                {
                    Base b = new Base(splited[splited.Length - 2]);
                    if (lstBases.Contains(b))
                    {
                        b = lstBases.Where(b1 => b1.Equals(b)).FirstOrDefault();
                    }
                    else
                    {
                        lstBases.Add(b);
                    }
                    tbl = new Table(splited[splited.Length - 1], alias, b);
                }
            }
            else
            {
                tbl = new Table(name, alias);
            }

            // Handles Oracle database links. For "sch.emp@lnk", the dotted split first gave Base
            // "sch" and table "emp@lnk". Here the original name is split on '@', which gives
            // DbLink "lnk" and, after the qualifier is dropped, table "emp". The result is rebuilt
            // as a TableLinked that keeps Base "sch".
            if (Vendor == EDbVendorEnum.Oracle && tbl != null && tbl.Name.Contains("@"))
            {
                string[] splited = name.Split('@');
                DbLink dblink = new DbLink(splited[1]);
                String tableName = splited[0];
                if (tableName.Contains("."))
                    tableName = tableName.Split('.')[1];

                tbl = new TableLinked(tableName, alias, tbl.Base, dblink);
            }

            return tbl;
        }

        /// <summary>
        /// Passes no alias. With addToParser, the table is appended unless an equal one is listed.
        /// The fresh instance is returned even when an equal one was already stored.
        /// </summary>
        protected Table GenerateTableByName(string name, bool addToParser)
        {
            Table tbl = GenerateTableByName(name);
            if (addToParser)
            {
                //Add table to Tables list
                if (!lstTables.Contains(tbl))
                    lstTables.Add(tbl);
            }
            return tbl;
        }

        protected Column FindColumn(string name, string tableName)
        {
            // Compares each column, and its table, to the given strings through Equals. The first
            // match wins, and null is returned when none matches.
            return Columns.Where(col => col.Equals(name) && col.Table.Equals(tableName)).FirstOrDefault();
        }

        protected void AppendTableForRelation()
        {
            // Distinct removes repeats only within each batch, and entries already in the lists
            // are not checked, so a repeated call appends the same entries again.
            lstBases.AddRange(RelationTables.GetBases().Distinct());
            lstTables.AddRange(RelationTables.GetTables().Distinct());
            lstColumns.AddRange(RelationTables.GetColumns().Distinct());

            // Runs after all three appends, so each table gets the full column list and each base
            // the full table list; tables are handled before bases.
            lstTables.ForEach((lst) =>
            {
                lst.RemoveAll(lstColumns);
            });

            lstBases.ForEach((lst) =>
            {
                lst.RemoveAll(lstTables);
            });
        }

        protected bool CheckForSyntaxeError()
        {
            // Parses SqlAfterModif with the mapped vendor. A non-zero result raises
            // ParserExceptionSyntaxError with the parser's message, so the method returns true or
            // throws, never false.
            TGSqlParser sqlParser = new TGSqlParser(DbVendorExtension.GetEDbVendor(this.Vendor));
            sqlParser.sqltext = SqlAfterModif;
            int ret = sqlParser.parse();
            if (ret != 0)
            {
                throw new ParserExceptionSyntaxError(this, sqlParser.Errormessage);
            }
            return true;
        }

        /// <summary>
        /// Returns the qualifier of the first "alias.column" match in SqlAfterModif, ignoring case,
        /// or empty for null, nameless, constant or star columns and for unqualified use. The
        /// column name goes into the pattern as escaped literal text.
        /// </summary>
        public string FindAlias(Column column)
        {
            if (column == null || string.IsNullOrEmpty(column.Name) || column.IsConstant || column.IsSqlStar)
                return string.Empty;

            // For column "id" and text "select t.id, t.idx", the lookahead rejects "t.idx" and the
            // match "t.id" yields alias "t". Text ".id" matches with an empty alias.
            Regex regex = new Regex(string.Format(@"(?i)(?<columnWithAlias>(?<alias>[\w]*)\.(?<column>{0})(?!\w))", Regex.Escape(column.Name)));
            Match m = regex.Match(SqlAfterModif);
            string Alias = string.Empty;
            if (m != null && m.Success)
            {
                if (m.Success)
                {
                    if (string.IsNullOrEmpty(Alias) || Alias.Equals(m.Groups["alias"].Value, StringComparison.CurrentCultureIgnoreCase))
                    {
                        Alias = m.Groups["alias"].Value;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            return Alias;
        }
        #region Dispose

        private bool disposed = false;
        // Track whether Dispose has been called.

        // Protected implementation of Dispose pattern. 
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // References are dropped only when disposing is true; afterwards Bases, Tables,
            // Columns and Relations return null.
            if (disposing)
            {
                lstRelations = null;
                lstBases = null;
                lstTables = null;
                lstColumns = null;
                SqlContent = null;
                SqlAfterModif = null;
            }

            disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion Dispose
    }

    public static class AbstractParserExtension
    {
        /// <summary>
        /// Gives the columns that feed col: the source of every relation whose target equals col,
        /// deduplicated into a new list.
        /// </summary>
        public static IEnumerable<Column> GetAllSource(this AbstractParser parser, Column col)
        {
            return parser.Relations.Where(c => c.Target.Equals(col)).Select(c => c.Source).Distinct().ToList();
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
        /// These table-level queries read RelationTables, which rebuilds its list on every call.
        /// </summary>
        public static IEnumerable<Table> GetTableSource(this AbstractParser parser)
        {
            return parser.RelationTables.Select(r => r.Source).Distinct().ToList();
        }

        public static IEnumerable<Table> GetTableTarget(this AbstractParser parser)
        {
            return parser.RelationTables.Select(r => r.Target).Distinct().ToList();
        }

        /// <summary>
        /// Gives the tables that feed tbl; GetAllTarget below walks the other way.
        /// </summary>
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
