/*
 * Turns one SQL text into lineage data: bases, tables, columns, column-level relations and
 * table-level pairs, kept in the inherited lists plus _lstRelationTables. ParseSqlRequest runs a
 * DataFlowParser and a DataLineageParser over the cleaned SQL. It merges their results through
 * AnalyseDataflow when the lineage parser found no relations, and through AnalyseDataLineage
 * otherwise. It then either pairs the merged tables or falls back to regex recognition of RENAME,
 * ALTER, DROP, TRUNCATE and DELETE text. The SQL Server entry points parse with TGSqlParser and
 * collect stored procedures and source and target tables through sqlStatementParser. The Append
 * steps change the shared lists in place, so their call order decides which relations are
 * rewritten, added or dropped.
 */
using System;
using System.Text.RegularExpressions;
using NLog;
using System.Collections.Generic;
using System.Linq;
using SQLParser.Exception;
using SQLParser.Model;
using gudusoft.gsqlparser;
using SQLParser.DataFlow;
using SQLParser.DataLineage;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace SQLParser.CalreVik
{
    /// <summary>
    /// Relation objects here are built as new Relation(target, source), and a null source stands
    /// for a target with no known origin.
    /// </summary>
    public class CalreVikParser : AbstractParser, IParser
    {
        /// <summary>
        /// Holds table-level (target, source) pairs. It stays null until a parse method runs, and
        /// every parse entry point replaces it with a fresh empty list.
        /// </summary>
        private IList<RelationTable> _lstRelationTables;
        private bool _starInRequest;

        /// <summary>
        /// Before the first parse this returns a copy of the base class pairs. Afterwards it
        /// returns the live _lstRelationTables list, so later Append steps are visible to earlier
        /// callers.
        /// </summary>
        public IEnumerable<RelationTable> RelationTables
        {
            get
            {
                if (_lstRelationTables == null)
                    return base.RelationTables.ToList(); 
                return _lstRelationTables;
            }
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// While this is false, DegradedModeOperation returns false at once and never re-parses.
        /// </summary>
        private bool _degradedModeEnable = false;

        /// <summary>
        /// These four properties hand out the inherited list objects themselves, not copies. A
        /// caller can change the parser's state through them, but it loses sight of later changes
        /// whenever a method assigns a new list to the field (AppendRelationCreateView,
        /// AppendTableForRelation).
        /// </summary>
        public List<Base> LstBases
        {
            get
            {
                return lstBases;
            }
        }
        public List<Table> LstTables
        {
            get
            {
                return lstTables;
            }
        }

        public List<Column> LstColumns
        {
            get
            {
                return lstColumns;
            }
        }
        public List<Relation> LstRelations
        {
            get
            {
                return lstRelations;
            }
        }

 
        /// <summary>
        /// Takes the target table of the first relation in Relations, or null when there are none.
        /// CreateRelationTable uses it as the target of every pair it creates.
        /// </summary>
        private Table GetTarget
        {
            get
            {
                return Relations.Select(r => r.Target.Table).FirstOrDefault();
            }
        }

        /// <summary>
        /// Puts the target table's distinct columns first, then appends each non-null column from
        /// GetColumns that is not already present, using Contains and therefore Equals. For
        /// example, with target columns [id, name] and GetColumns giving [name, total, null], the
        /// result is [id, name, total].
        /// </summary>
        public List<Column> GetAllColumn()
        {
            IEnumerable<Column> columns = GetColumns();
            List<Column> distinctTargetTblCols = GetTarget?.TblCols.Distinct().ToList() ?? new List<Column>();
            foreach (Column c in columns)
            {
                if (c != null && !distinctTargetTblCols.Contains(c))
                    distinctTargetTblCols.Add(c);
            }
            return distinctTargetTblCols;
        }

        /// <summary>
        /// This is the main entry point, and it throws on empty input. Syntax errors raised inside
        /// the parsing block are logged and the method returns normally with whatever was
        /// collected. Other failures go through CheckForSyntaxeError and may end in degraded mode,
        /// in a wrapped ParserException, or in a silent return. The log and degradedMode arguments
        /// are not read here.
        /// </summary>
        public void ParseSqlRequest(string sqlContent, EDbVendorEnum vendor, bool log,bool degradedMode, bool starInRequest)
        {
            // The check runs before any field changes, so a rejected call leaves the previous
            // results untouched.
            if (string.IsNullOrEmpty(sqlContent))
            {
                throw new ParserExceptionNullValue("SQL Content Null Value");
            }
            // The cleaned text is stored once. Both parsers, the regex fallbacks and the error
            // logs all read SqlAfterModif.
            SqlAfterModif = CleanSql(sqlContent, vendor);
            _starInRequest = starInRequest;
            bool statementEval  = true;
            try
            {
                // Only the table pairs are reset here. lstRelations, lstTables, lstColumns and
                // lstBases keep anything left from earlier calls, so each Append step sees and
                // extends them.
                _lstRelationTables = new List<RelationTable>();

                DataFlowParser dataFlowParser = new DataFlowParser();
                try
                {
                    // The data-flow parse comes first. Its relations are the reference that the
                    // lineage relations are compared against in both analysis branches.
                    dataFlowParser.ParseSqlRequest(SqlAfterModif, vendor, true, false, true);
                    if (dataFlowParser != null)
                        statementEval = true;
                    using (DataLineageParser dataLineageParser = new DataLineageParser(SqlAfterModif, vendor))
                    {
                        if (dataLineageParser != null)
                        {
                            // With no lineage relations, data-flow relations drive the result and
                            // statement-specific rewrites (view, delete, update, insert) are
                            // applied. With lineage relations, those drive the result and
                            // data-flow relations only fill in stars and constants.
                            if (!dataLineageParser.Relations.Any())
                            {
                                AnalyseDataflow(dataLineageParser, dataFlowParser);                                
                            }
                            else
                            {
                                AnalyseDataLineage(dataLineageParser, dataFlowParser);
                            }
                            // When nothing at all was found, the regex fallback guesses tables
                            // from DDL-like statement text. Otherwise the merged tables are paired
                            // with the target table.
                            if (lstRelations.Count == 0 && lstTables.Count==0 && _lstRelationTables.Count==0)
                            {
                                FindTableWithRegex();
                            }
                            else
                            {
                                CreateRelationTable(lstTables);
                            }
                        }
                    }
                }
                catch (ParserExceptionSyntaxError parserExceptionSyntaxError)
                {
                    // The exception is logged and swallowed, so a syntax error in the inner
                    // parsers does not reach the caller.
                    Logger.Error<ParserExceptionSyntaxError>("error syntax in request", parserExceptionSyntaxError);
                }
            }
            catch (ParserExceptionSyntaxError)
            {
                // Only syntax errors raised outside the inner block (creating the list or the
                // DataFlowParser) arrive here, and they propagate unchanged.
                throw;
            }
            catch (System.Exception ex)
            {
                // While rethrow is true, both handlers below log and then stop, so the
                // degraded-mode exception created just below does not leave this method.
                bool rethrow = false;
                try
                {
                    // When CheckForSyntaxeError returns false, nothing is thrown in this block,
                    // the original exception is dropped, and the method returns normally.
                    if (CheckForSyntaxeError())
                    {
                        if (!statementEval && DegradedModeOperation())
                        {
                            rethrow = true;
                            throw new ParserExceptionDegradedModeOperation(this, ex);
                        }

                        // This throw and the one below are still inside the try, so they are
                        // caught by the handlers below. There they are logged and wrapped again
                        // unless rethrow is set.
                        if (ex is ParserException)
                            throw;

                        throw new ParserException("CalreVik SQL Parser", ex);
                    }
                }
                catch (ParserExceptionSyntaxError parserExceptionSyntaxError)
                {
                    // Both the raw input and the cleaned text are logged, so the two can be
                    // compared when cleaning changed the statement.
                    Logger.Error(parserExceptionSyntaxError,"Error syntax request sql: "+ sqlContent);
                    Logger.Error(parserExceptionSyntaxError, "SqlAfterModif : " + SqlAfterModif);
                    if (!rethrow)
                        throw;
                }
                catch (System.Exception otherEx)
                {
                    // This handler catches everything else raised in the try above, including the
                    // ParserException thrown there, and wraps it in a new ParserException.
                    Logger.Error(otherEx, "Internal error please contact administrator.");
                    Logger.Error(otherEx, " otherEx SqlAfterModif : " + SqlAfterModif);
                    if (!rethrow)
                        throw new ParserException("CalreVik SQL Parser OtherExecption", otherEx);
                }
            }
        }

        /// <summary>
        /// This list and the two table lists below gather results from bindProcessToTable. No parse
        /// method clears them, so results add up across calls.
        /// </summary>
        public List<StoredProcedureElement> LstStoredProcedures = new List<StoredProcedureElement>();

        public List<Table> LstTablesSrc = new List<Table>();

        public List<Table> LstTablesTrgt = new List<Table>();


        /// <summary>
        /// Parses the whole text as SQL Server script with TGSqlParser and flattens every statement
        /// and nested statement to text. Each text goes to bindProcessToTable in non-procedure
        /// mode. Apart from the empty-input check, every failure is logged or ignored and never
        /// thrown, and the log argument is not read.
        /// </summary>
        public void ParseTransactSqlRequest(string sqlContent, bool log)
        {
            if (string.IsNullOrEmpty(sqlContent))
            {
                throw new ParserExceptionNullValue("SQL Content Null Value");
            }


            SqlAfterModif = CleanSql(sqlContent, EDbVendorEnum.SqlServer);
            try
            {
                _lstRelationTables = new List<RelationTable>();
                try
                {
                    var statementList = new List<string>();
                    var sqlparser = new TGSqlParser(EDbVendor.dbvmssql);
                    sqlparser.sqltext = SqlAfterModif;
                    sqlparser.parse();
                    // A non-zero error count only produces a warning. Processing goes on with
                    // whatever statements the parser did produce.
                    if (sqlparser.ErrorCount != 0)
                    {
                        Logger.Warn("");
                    }
                    // iterateStatement walks each top-level statement depth-first, parent before
                    // children, so nested bodies are analysed both inside their parent's text and
                    // on their own.
                    foreach (TCustomSqlStatement statement in sqlparser.sqlstatements)
                    {
                        iterateStatement(statement, ref statementList);

                    }

                    foreach (var statement in statementList)
                    {
                        bindProcessToTable(statement);
                    }
                }
                catch (ParserExceptionSyntaxError parserExceptionSyntaxError)
                {
                    Logger.Error<ParserExceptionSyntaxError>("error syntax in request", parserExceptionSyntaxError);
                }
            }
            catch (ParserExceptionSyntaxError)
            {
            }
            catch (System.Exception ex)
            {
                // Only the message is logged, without the stack trace or the SQL.
                Logger.Warn(ex.Message);
            }
        }

        /// <summary>
        /// Normalises one statement and analyses it with sqlStatementParser. Stored procedures
        /// found are always collected. Table names are added to LstTablesTrgt and LstTablesSrc only
        /// in procedure mode, with no duplicate check.
        /// </summary>
        private void bindProcessToTable(string statement, bool fromStoredProcedure = false)
        {
            // After this call the statement is upper-cased and its DBO, SYS and CUSTOM schema
            // prefixes are gone, so the names given to GenerateTableByName carry no such prefix.
            FilterStatement(ref statement);

            sqlStatementParser statementParser = new sqlStatementParser(statement, EDbVendor.dbvmssql);
            var currentSchemaName = string.Empty;
            statementParser.AnalyzeStatement();
            LstStoredProcedures.AddRange(statementParser.GetStoredProcedure());

            if (fromStoredProcedure)
            {
                // TargetTablesAndColumns is enumerated as key/value pairs, and only the key (the
                // table name) is used here.
                foreach (var target in statementParser.TargetTablesAndColumns)
                {
                    Table TableToCheckExist = GenerateTableByName(target.Key);
                    LstTablesTrgt.Add(TableToCheckExist);
                }
                foreach (var source in statementParser.SourceTablesWithoutAlias)
                {
                    Table TableToCheckExist = GenerateTableByName(source);
                    LstTablesSrc.Add(TableToCheckExist);
                }
            }
            else
            {
                // An empty owner is passed as the schema filter.
                statementParser.GetTablesFiltredByOwner(currentSchemaName);
            }
        }

        /// <summary>
        /// Upper-cases the whole statement, literals included, then deletes every plain or
        /// bracketed prefix for the three listed schemas wherever it occurs. For example, "select *
        /// from dbo.Orders join [sys].x" becomes "SELECT * FROM ORDERS JOIN X". The ref parameter
        /// carries the rewritten text back to the caller.
        /// </summary>
        private void FilterStatement(ref string statement)
        {

            List<string> dboSchema = new List<string>() { "DBO", "SYS", "CUSTOM" };
            // Each pattern is formatted with a schema name, giving prefixes such as "[DBO]." and
            // "DBO.". They are plain substrings, not regular expressions, despite the variable
            // name below.
            List<string> expression = new List<string>() { "[{0}].", "{0}." };

            statement = statement.ToUpper();

            foreach (string schema in dboSchema)
            {
                foreach (string value in expression)
                {
                    string regexText = string.Format(value, schema);
                    if (statement.Contains(regexText))
                        statement = statement.Replace(regexText, string.Empty);
                }
            }
        }

        /// <summary>
        /// Appends the statement's text (the string concatenation turns it into a string), then
        /// recurses into each non-null child statement in order. The result is a pre-order list in
        /// which a parent's text comes before its children's.
        /// </summary>
        private void iterateStatement(TCustomSqlStatement statement, ref List<string> statementList)
        {
            statementList.Add(statement + "");
            for (int i = 0; i <= statement.Statements.Count - 1; i++)
            {
                if (statement.Statements[i] != null)
                {
                    this.iterateStatement(statement.Statements[i], ref statementList);
                }
            }
        }

        /// <summary>
        /// Treats the whole cleaned text as a single procedure body. TGSqlParser runs only to
        /// report errors. The full text then goes once to bindProcessToTable in procedure mode,
        /// which fills LstStoredProcedures, LstTablesTrgt and LstTablesSrc. Failures are logged or
        /// ignored, as in ParseTransactSqlRequest.
        /// </summary>
        public void ParseStoredProcedureSqlRequest(string sqlContent, bool log)
        {
            if (string.IsNullOrEmpty(sqlContent))
            {
                throw new ParserExceptionNullValue("SQL Content Null Value");
            }

            SqlAfterModif = CleanSql(sqlContent, EDbVendorEnum.SqlServer);
            try
            {
                _lstRelationTables = new List<RelationTable>();
                try
                {
                    var sqlparser = new TGSqlParser(EDbVendor.dbvmssql);
                    sqlparser.sqltext = SqlAfterModif;
                    sqlparser.parse();
                    if (sqlparser.ErrorCount != 0)
                    {
                        Logger.Warn("");
                    }

                    // Unlike ParseTransactSqlRequest, nested statements are not split out here, so
                    // sqlStatementParser sees the whole script at once.
                    bindProcessToTable(SqlAfterModif, fromStoredProcedure: true);
                }
                catch (ParserExceptionSyntaxError parserExceptionSyntaxError)
                {
                    Logger.Error<ParserExceptionSyntaxError>("error syntax in request", parserExceptionSyntaxError);
                }
            }
            catch (ParserExceptionSyntaxError)
            {
            }
            catch (System.Exception ex)
            {
                Logger.Warn(ex.Message);
            }
        }

        /// <summary>
        /// Runs the same parse-and-merge sequence as ParseSqlRequest's inner block for one
        /// statement. Both parsers always get the SqlServer vendor and the eDbVendor argument is
        /// not read. Only syntax errors are caught, and anything else propagates to the caller.
        /// </summary>
        private void ManageStatement(string statement, EDbVendorEnum eDbVendor)
        {

            DataFlowParser dataFlowParser = new DataFlowParser();
            try
            {
                dataFlowParser.ParseSqlRequest(statement, EDbVendorEnum.SqlServer, true, false, true);
                using (DataLineageParser dataLineageParser = new DataLineageParser(statement, EDbVendorEnum.SqlServer))
                {
                    if (dataLineageParser != null)
                    {
                        if (!dataLineageParser.Relations.Any())
                        {
                            AnalyseDataflow(dataLineageParser, dataFlowParser);
                        }
                        else
                        {
                            AnalyseDataLineage(dataLineageParser, dataFlowParser);
                        }
                        if (lstRelations.Count == 0 && lstTables.Count == 0 && _lstRelationTables.Count == 0)
                        {
                            FindTableWithRegex();
                        }
                        else
                        {
                            CreateRelationTable(lstTables);
                        }
                    }
                }
            }
            catch (ParserExceptionSyntaxError parserExceptionSyntaxError)
            {
                Logger.Error<ParserExceptionSyntaxError>("error syntax in request", parserExceptionSyntaxError);
            }
        }


        private void AnalyseDataflow(DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            // A data-flow relation is kept only if both ends exist, its source table is not a
            // result-set column, its target has a name, and it is not already listed.
            IEnumerable<Relation> relations =
                dataFlowParser.Relations.Where(r =>
                    (r.Source != null & r.Target != null) && (r.Source?.Table.IsResultSetColumn() == false && !lstRelations.Contains(r) && !string.IsNullOrEmpty(r.Target.Name)));

            lstRelations.AddRange(relations);
            // The order matters. AppendRelation first drops data-flow relations that lineage
            // covers better. The view, delete, update and insert steps then rewrite targets.
            // Tables are merged only after that, because the output-query step below needs
            // lstTables.
            AppendRelation(dataLineageParser, dataFlowParser);
            AppendRelationCreateView(dataLineageParser);
            AppendRelationDeleteRequest(dataLineageParser);
            AppendRelationUpdateRequest(dataLineageParser);
            AppendRelationInsertRequest(dataLineageParser);
            lstBases.AddRange(dataFlowParser.Bases);
            // Lineage items are added only when the data-flow list lacks an equal one, which keeps
            // the two sources from doubling entries.
            lstBases.AddRange(dataLineageParser.Bases.Where(b => !dataFlowParser.Bases.Contains(b)));
            lstTables.AddRange(dataFlowParser.Tables.Where(t => !t.IsResultSet && !t.IsConstant()));
            // This filter compares against the full data-flow table list, not the filtered one. A
            // result-set table dropped above is therefore not re-added from lineage, but
            // lineage-only result sets and constants are added.
            lstTables.AddRange(dataLineageParser.Tables.Where(t => !dataFlowParser.Tables.Contains(t)));
            lstColumns.AddRange(dataFlowParser.Columns.Where(c => !c.Table.IsResultSet && !c.Table.IsConstant()));
            lstColumns.AddRange(dataLineageParser.Columns.Where(c => !dataFlowParser.Columns.Contains(c)));
            // This step must run after lstTables is complete, because it picks the real target
            // from that list.
            AppendRelationWithOutputQuery();
        }

        /// <summary>
        /// Retargets relations whose target table name contains OUTPUT-OF-SELECT-QUERY. If exactly
        /// one table in lstTables is not the source table of any such relation, each of those
        /// relations is replaced by one that targets a same-named column in that table. For
        /// example, with lstTables {A, B} and all output relations sourced from A, they are moved
        /// onto B. With zero or several candidate tables nothing changes.
        /// </summary>
        private void AppendRelationWithOutputQuery()
        {
            List<Relation> outputRelations =
                lstRelations.Where(r => r.Target.Table != null && r.Target.Table.Name.Contains("OUTPUT-OF-SELECT-QUERY")).ToList();

            if (outputRelations.Any())
            {
                List<Table> tableSource = outputRelations.Select(r => r.Source.Table).ToList();
                List<Table> tableForApppending = lstTables.Where(t => !tableSource.Contains(t)).ToList();
                if (tableForApppending.Count() == 1)
                {
                    Table tableToAppend = tableForApppending.First();
                    // outputRelations is a separate list made by ToList, so removing from
                    // lstRelations inside this loop does not disturb the iteration.
                    foreach (Relation outputRelation in outputRelations)
                    {
                        Column columnTarget = new Column(outputRelation.Source.Name, outputRelation.Source.Table);
                        Relation relation = new Relation(
                                new Column(outputRelation.Target.Name, tableToAppend),
                                columnTarget);
                        lstRelations.Remove(outputRelation);
                        lstRelations.Add(relation);
                    }

                }
            }
            else if (lstRelations.All(r => r.Target.Table == null))
            {
                Logger.Debug("All target tables are null and not refereced");
            }
        }

        /// <summary>
        /// This path is used when lineage produced relations. Star targets are resolved first, so
        /// the lineage relations they cover can be left out by the delta step. The steps after that
        /// add constant and CURRENT_TIMESTAMP relations that only the data-flow parser saw. Tables
        /// and columns come from lineage alone, without result sets and constants.
        /// </summary>
        private void AnalyseDataLineage(DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            List<Relation> listRelationValide = AppendRelationSearchIsStar(dataLineageParser, dataFlowParser);
            AppendRelationDeltaDlineage(dataLineageParser, listRelationValide);
            AppendRelationCheckConstAbsent(dataLineageParser, dataFlowParser);
            AppendRelationCheckCurrentTimeStamp(dataLineageParser, dataFlowParser);
            lstBases.AddRange(dataLineageParser.Bases);
            lstTables.AddRange(dataLineageParser.Tables.Where(t => !t.IsResultSet && !t.IsConstant()));
            lstColumns.AddRange(dataLineageParser.Columns.Where(c => !c.Table.IsResultSet && !c.Table.IsConstant()));
        }

        private void AppendRelationUpdateRequest(DataLineageParser dataLineageParser)
        {
            // The pattern is case-sensitive and unanchored, so it matches upper-case UPDATE
            // anywhere in the text.
            Regex updateRegex = new Regex(@"UPDATE\s*(?<table>[\w.\._])+");
            // This only applies to a plain single-table update for which no relation exists yet.
            // Each lineage column then becomes a target with a null source on that table.
            if (updateRegex.IsMatch(dataLineageParser.SqlAfterModif) && dataLineageParser.Tables.Count() == 1 && base.Relations.Count() == 0 && dataLineageParser.Columns.Count() > 0)
            {
                Column newColumn = null;
                foreach (Column column in dataLineageParser.Columns)
                {
                    Table tableColumn = dataLineageParser.Tables.FirstOrDefault();
                    if (tableColumn != null)
                        newColumn = new Column(column.Name, tableColumn);
                    Relation rel = new Relation(newColumn, null);
                    lstRelations.Add(rel);
                }

                // The lineage items are appended without checking for duplicates already in the
                // lists.
                lstColumns.AddRange(dataLineageParser.Columns);
                lstTables.AddRange(dataLineageParser.Tables);
                lstBases.AddRange(dataLineageParser.Bases);
            }
        }

        /// <summary>
        /// Adds every lineage relation unless one of three things holds: an existing relation has
        /// the same source and target (compared with ==), star resolution already consumed it, or
        /// lstRelations already contains an equal one.
        /// </summary>
        private void AppendRelationDeltaDlineage(DataLineageParser dataLineageParser, List<Relation> listRelationValide)
        {
            foreach (Relation relationDlineage in dataLineageParser.Relations)
            {
                if (!lstRelations
                .Any(r => r.Source == relationDlineage.Source
                    & r.Target == relationDlineage.Target) &&
                    !listRelationValide.Contains(relationDlineage) &&
                    !lstRelations.Contains(relationDlineage))
                {
                    lstRelations.Add(relationDlineage);
                }
            }
        }

        /// <summary>
        /// Runs the same four relation steps that begin AnalyseDataLineage, but does not merge
        /// bases, tables or columns.
        /// </summary>
        private void AppendRelationConcordanceTableAndBase(DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            List<Relation> listRelationValide = AppendRelationSearchIsStar(dataLineageParser, dataFlowParser);
            AppendRelationDeltaDlineage(dataLineageParser, listRelationValide);
            AppendRelationCheckConstAbsent(dataLineageParser, dataFlowParser);
            AppendRelationCheckCurrentTimeStamp(dataLineageParser, dataFlowParser);
        }

        /// <summary>
        /// A star-to-star relation counts as redundant when Relations also holds a non-star
        /// relation between the same two tables. For example, A.* to B.* is dropped when A.id to
        /// B.id exists.
        /// </summary>
        private bool IsRedundantStarRelation(Relation r)
        {
            return r.Source.IsSqlStar && r.Target.IsSqlStar && Relations.Any(e => !e.Source.IsSqlStar && !e.Target.IsSqlStar && e.Source.Table.Equals(r.Source.Table) && e.Target.Table.Equals(r.Target.Table));
        }
        /// <summary>
        /// For each data-flow relation whose source name contains CURRENT_TIMESTAMP
        /// (case-sensitive) and whose target table is not a result set, builds a relation from a
        /// CONSTANT table's CURRENT_TIMESTAMP column to the target column. It is added unless
        /// lineage already has an equal constant relation to that target, or lstRelations contains
        /// it.
        /// </summary>
        private void AppendRelationCheckCurrentTimeStamp(DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            Regex regexTime = new Regex("CURRENT_TIMESTAMP");
            Relation relationAbsent = null;

            foreach (Relation relationDataflow in dataFlowParser.Relations.Where(
                r => r.Source != null & r.Target != null && regexTime.Match(r.Source.Name).Success && r.Target.Table != null && !r.Target.Table.IsResultSet).ToList())
            {

                // Fresh Table and Base objects are built on every iteration. Every later check
                // therefore depends on Equals, never on object identity.
                Table tableConst = new Table("CONSTANT");
                Column columnValeurConst = new Column("CURRENT_TIMESTAMP", tableConst);
                Table tableTarget;
                if (relationDataflow.Target.Table.Base != null)
                {
                    Base bBase = new Base(relationDataflow.Target.Table.Base.Name);
                    tableTarget = new Table(relationDataflow.Target.Table.Name, bBase);
                }
                else
                {
                    tableTarget = new Table(relationDataflow.Target.Table.Name);
                }


                relationAbsent = new Relation(new Column(relationDataflow.Target.Name, tableTarget), columnValeurConst);
                bool contains = false;
                var localRelation = relationDataflow;
                foreach (Relation relationDlineage in dataLineageParser.Relations.Where(r => r.Source.IsConstant && r.Target.Equals(localRelation.Target)).ToList())
                {
                    if (relationDlineage.Equals(relationAbsent))
                    {
                        contains = true;
                    }
                }
                if (!contains && !lstRelations.Contains(relationAbsent))
                {
                    lstRelations.Add(relationAbsent);
                }
            }
        }

        private void AppendRelationCheckConstAbsent(DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            // The candidates are data-flow relations that feed a constant into a named column of a
            // real table. A candidate is skipped when lineage has a relation with the same
            // constant source (==) and an equal target.
            foreach (Relation relationDataflow in dataFlowParser.Relations.Where(r => r.Source != null & r.Target != null && r.Source.IsConstant && !r.Target.Table.IsResultSet && !string.IsNullOrEmpty(r.Target.Name)).ToList())
            {
                if (!dataLineageParser.Relations.Where(r => r.Source.IsConstant && r.Source == relationDataflow.Source && r.Target.Equals(relationDataflow.Target)).ToList().Any())
                {
                    Table tableConst = new Table("CONSTANT");
                    // Finds the data-flow step that produced this constant: the first relation
                    // into a non-result-set table whose target Id equals the constant's Id. Its
                    // source then names the constant column.
                    Relation relationSource = dataFlowParser.Relations.Where(r => r.Target != null && r.Target.Table != null && !r.Target.Table.IsResultSet).Where(candidate => relationDataflow.Source.Id.Equals(candidate.Target.Id)).FirstOrDefault();
                    Table tableTarget;
                    // The target table and base are recreated and registered in lstTables and
                    // lstBases only when no equal entry exists.
                    if (relationDataflow.Target.Table.Base != null)
                    {
                        Base bBase = new Base(relationDataflow.Target.Table.Base.Name);
                        tableTarget = new Table(relationDataflow.Target.Table.Name, bBase);
                        if (!lstBases.Contains(bBase))
                        {
                            lstBases.Add(bBase);
                        }
                    }
                    else
                    {
                        tableTarget = new Table(relationDataflow.Target.Table.Name);
                    }
                    if (!lstTables.Contains(tableTarget))
                    {
                        lstTables.Add(tableTarget);
                    }
                    Column columnTarget = new Column(relationDataflow.Target.Name, tableTarget);
                    Column columnValeurConst;
                    if (relationSource != null)
                    {
                        // The producing source's Name is used when it is set, and its Value
                        // otherwise. For example, a literal with an empty name gives a CONSTANT
                        // column named after its value.
                        if (!string.IsNullOrEmpty(relationSource.Source.Name))
                        {
                            columnValeurConst = new Column(relationSource.Source.Name, tableConst);
                        }
                        else
                        {
                            columnValeurConst = new Column(relationSource.Source.Value, tableConst);
                        }
                        if (!lstColumns.Contains(columnValeurConst))
                        {
                            lstColumns.Add(columnValeurConst);
                        }
                    }
                    else
                    {
                        if (relationDataflow.Source != null)
                        {
                            columnValeurConst = new Column(relationDataflow.Source.Name, tableConst);
                        }
                        else
                        {
                            columnValeurConst = new Column("undefined", tableConst);
                        }

                        if (!lstColumns.Contains(columnValeurConst))
                        {
                            lstColumns.Add(columnValeurConst);
                        }
                    }

                    // The new relation runs from the constant column to the target column and is
                    // added only when no equal relation exists.
                    Relation relationAbsent = new Relation(columnTarget, columnValeurConst);
                    if (!lstRelations.Contains(relationAbsent))
                    {
                        lstRelations.Add(relationAbsent);
                    }
                }
            }
        }

        /// <summary>
        /// Applies only when lineage found exactly one view. Each relation with a target table is
        /// moved onto a same-named view column, keeping its position and source, and relations
        /// without a target table stay as they are. The cleanup of redundant star relations at the
        /// end runs in every case, view or not.
        /// </summary>
        private void AppendRelationCreateView(DataLineageParser parser)
        {
            if (parser == null)
                return;
            if (parser.Tables.Where(t => t.IsView).ToList().Count == 1)
            {
                Table tableView = parser.Tables.Where(t => t.IsView).FirstOrDefault();
                if (tableView != null)
                {
                    List<Relation> list = new List<Relation>();
                    // Relations is read while the new list is built. lstRelations is then replaced
                    // by a new object, so lists obtained earlier through LstRelations no longer
                    // follow it.
                    foreach (Relation relationView in this.Relations)
                    {
                        if (relationView.Target.Table != null)
                        {
                            Column columnView = new Column(relationView.Target.Name, tableView);
                            columnView.Position = relationView.Target.Position;
                            list.Add(new Relation(columnView, relationView.Source));
                        }
                        else
                        {
                            list.Add(relationView);
                        }
                    }
                    lstRelations = list;
                    List<Column> columnAlreadytMappedWithRelation = lstRelations.Select(r => r.Target).ToList().Distinct().ToList();
                    // Runs when the count of non-star view columns differs from the count of
                    // distinct targets. For example, 3 view columns against 2 mapped targets
                    // triggers it. Each view column that is neither a target nor a source is then
                    // linked to every lineage column from another non-result-set table that is not
                    // yet mapped, which can add many relations.
                    if (tableView.Columns().Where(c => !c.IsSqlStar).ToList().Count != columnAlreadytMappedWithRelation.Count)
                    {
                        List<Column> columnsMappedWithRelationSource = lstRelations.Select(r => r.Source).ToList().Distinct().ToList();
                        foreach (Column column in tableView.Columns().Where(c => !columnAlreadytMappedWithRelation.Contains(c) && !columnsMappedWithRelationSource.Contains(c)).ToList())
                        {
                            foreach (Column columnForRelation in parser.Columns.Where(c => !columnAlreadytMappedWithRelation.Contains(c) && !c.Table.IsResultSet && c.Table.Name != column.Table.Name && !columnsMappedWithRelationSource.Contains(c)).ToList())
                            {
                                Relation relation = new Relation(column, columnForRelation);
                                lstRelations.Add(relation);
                            }
                        }
                    }
                }
            }
            lstRelations.RemoveAll(IsRedundantStarRelation);
        }

        /// <summary>
        /// Recognises two DELETE forms case-insensitively: a single-table DELETE FROM t, and a
        /// multi-table form DELETE t FROM a, b. If both match, the single-table match decides the
        /// table passed on. All relations are then retargeted to a star column of the deleted
        /// table.
        /// </summary>
        private void AppendRelationDeleteRequest(DataLineageParser parser)
        {
            if (parser == null)
                return;
            Table unionTableDelete = null;

            string regexUnion = @"DELETE\s+FROM\s*(?<table>[\w.\._]+)";
            string regexManyDeleteTable = @"DELETE+\s+(?<deleteTable>[\w\._]+)\s*FROM\s*(?<alias>[\w\._])+\s*((?!WHERE)(?<tables>[\w\._])*\s*((AS)?\s*(?<alias>[\w\._])+)?\s*,?)*";
            MatchCollection unionMatcher = Regex.Matches(parser.SqlAfterModif, regexUnion, RegexOptions.IgnoreCase);
            MatchCollection matcherManyTableDelete = Regex.Matches(parser.SqlAfterModif, regexManyDeleteTable, RegexOptions.IgnoreCase);

            if (matcherManyTableDelete.Count > 0)
            {
                // The helper also adds every table from the FROM list to lstTables and returns the
                // one whose alias or name equals the DELETE target.
                unionTableDelete = AppenRelationDeleteRequestMachRegexMany(matcherManyTableDelete, parser.SqlAfterModif);
            }
            if (unionMatcher.Count > 0)
            {
                // The table name here is the name captured right after DELETE FROM.
                unionTableDelete = new Table(unionMatcher[0].Groups["table"].Value);
            }
            if (unionMatcher.Count > 0 || matcherManyTableDelete.Count > 0)
            {
                AppenRelationDeleteRequestMatchRegex(unionMatcher, matcherManyTableDelete, unionTableDelete, parser.SqlAfterModif);

            }


        }

        /// <summary>
        /// Removes the DELETE ... FROM prefix and everything from WHERE onward, then splits the
        /// rest on commas. A piece of the form "name AS alias" gives a table with that alias, split
        /// into base and table on the dot. Any other piece becomes a table named by the untrimmed
        /// piece. For example, "DELETE a FROM orders AS a, items AS b WHERE a.id=b.id" yields
        /// orders(a) and items(b) and returns orders.
        /// </summary>
        private Table AppenRelationDeleteRequestMachRegexMany(MatchCollection matchsUnionTableDelete, string request)
        {
            Table matchedTable = null;
            Base baseDelete = null;
            string tableToDelete = matchsUnionTableDelete[0].Groups["deleteTable"].ToString();
            //When delete is like DELETE table a FROM  table b WHERE a.id=b.id 
            string allTablesWithoutDeleteTargetAndWhereConstraints = Regex.Replace(Regex.Replace(request, @"DELETE\s*(?<deleteTable>[\w\._])+\s*FROM\s*", " ", RegexOptions.IgnoreCase), @"WHERE+(.*\s*\n*)*", " ", RegexOptions.IgnoreCase);
            List<string> tables = allTablesWithoutDeleteTargetAndWhereConstraints.Split(',').ToList();
            foreach (string sourceTableFromTabble in tables)
            {
                Table tableForLstRelation = null;
                string regexAlias = @"(?<table>[\w\._]+)\s*(AS)+\s*(?<alias>[\w\._]+)+";
                // The alias pattern requires the AS keyword, so "orders a" without AS falls to the
                // else branch and keeps its raw text as the table name.
                MatchCollection matchAlias = Regex.Matches(sourceTableFromTabble.Trim(' ', '\n'), regexAlias, RegexOptions.IgnoreCase);
                if (matchAlias.Count > 0)
                {
                    string tableName = matchAlias[0].Groups["table"].ToString();
                    string aliasName = matchAlias[0].Groups["alias"].ToString();

                    if (tableName.Contains('.'))
                    {
                        baseDelete = new Base(tableName.Split('.')[0].ToString());
                        tableName = tableName.Split('.')[1].ToString();
                    }
                    tableForLstRelation = new Table(tableName, aliasName, baseDelete);
                }
                else
                {
                    tableForLstRelation = new Table(sourceTableFromTabble);
                }
                lstTables.Add(tableForLstRelation);

                // When several pieces match, the last one wins, because matchedTable is
                // overwritten on each match.
                if (tableForLstRelation.Alias.Equals(tableToDelete) || tableForLstRelation.Name.Equals(tableToDelete))
                {
                    matchedTable = tableForLstRelation;
                }

            }
            return matchedTable;
        }

        /// <summary>
        /// Clears the table pairs, then replaces every relation whose target table has a name with
        /// one that targets a "*" column of the deleted table and keeps the original source. Each
        /// rewrite records a (deleted table, source table or null) pair. Finally the deleted table
        /// is paired with every table in lstTables.
        /// </summary>
        private void AppenRelationDeleteRequestMatchRegex(MatchCollection matchs, MatchCollection matchsManyTableDelete, Table tableDelete, string request)
        {
            List<Relation> relationListDeleted = new List<Relation>();
            List<Relation> newRelationList = new List<Relation>();
            Table tableBase = null;
            Column newColumn = null;
            _lstRelationTables = new List<RelationTable>();
            foreach (Relation relation in lstRelations)
            {

                if (relation.Target.Table != null && !String.IsNullOrEmpty(relation.Target.Table.Name))
                {
                    if (matchs.Count > 0)
                    {
                        // The single-table case takes the table from the whole request text. For
                        // example, "DELETE FROM db.orders WHERE id=1" is reduced to "db.orders",
                        // giving base DB and table ORDERS. The result is the same for every
                        // relation, and the Contains checks keep the lists free of repeats.
                        string tableWithoutMotif = Regex.Replace(request, @"DELETE\s*FROM\s*", " ", RegexOptions.IgnoreCase);
                        tableWithoutMotif = Regex.Replace(tableWithoutMotif, @"(WHERE)+(.*\s*\n*)*", " ", RegexOptions.IgnoreCase);
                        tableWithoutMotif = tableWithoutMotif.Trim(' ');
                        if (tableWithoutMotif.Contains(" "))
                        {
                            tableWithoutMotif = tableWithoutMotif.Split(' ')[0];
                        }
                        if (tableWithoutMotif.Contains("."))
                        {
                            Base baseTable = new Base(tableWithoutMotif.Split('.')[0].ToUpper().Trim('\n', ' '));
                            tableBase = new Table(tableWithoutMotif.Split('.')[1].ToUpper().Trim('\n', ' '), baseTable);
                            if (!lstBases.Contains(baseTable))
                            {
                                lstBases.Add(baseTable);
                            }

                            if (!lstTables.Contains(tableBase))
                            {

                                lstTables.Add(tableBase);
                            }

                        }
                        else
                        {
                            tableBase = new Table(matchs[0].Groups["table"].Value.ToUpper());
                            if (!lstTables.Contains(tableBase))
                            {
                                lstTables.Add(tableBase);
                            }
                        }
                        // Every rewritten relation points at the same star column object for the
                        // table.
                        newColumn = new Column("*", tableBase);

                    }
                    else if (matchsManyTableDelete.Count > 0)
                    {

                        newColumn = new Column("*", tableDelete);
                    }
                    Relation newRelation = new Relation(newColumn, relation.Source);
                    relationListDeleted.Add(newRelation);
                    newRelationList.Add(relation);
                }
            }

            foreach (var newrelation in relationListDeleted)
            {
                if (newrelation.Source != null)
                {
                    RelationTable _relationTable = new RelationTable(newrelation.Target.Table, newrelation.Source.Table);
                    if (!_lstRelationTables.Contains(_relationTable))
                    {
                        _lstRelationTables.Add(_relationTable);
                    }
                }
                else
                {
                    var _relationTable = new RelationTable(newrelation.Target.Table, null);
                    if (!_lstRelationTables.Contains(_relationTable))
                    {
                        _lstRelationTables.Add(_relationTable);
                    }
                }
                if (!lstRelations.Contains(newrelation))
                {
                    lstRelations.Add(newrelation);
                }
            }
            // Originals are removed only after all new relations are added, so lstRelations is not
            // changed while the first loop enumerates it.
            foreach (Relation relationAsRemoveInNewRelation in newRelationList)
            {
                lstRelations.Remove(relationAsRemoveInNewRelation);
            }
            foreach (Table lstTable in lstTables)
            {
                // tableBase is built in this method and tableDelete comes from the caller, so they
                // are never the same object unless both are null. In that case no final pairs are
                // added.
                if (!ReferenceEquals(tableBase, tableDelete))
                {
                    RelationTable relationTable = new RelationTable(tableDelete, lstTable);
                    if (!_lstRelationTables.Contains(relationTable))
                    {
                        _lstRelationTables.Add(relationTable);
                    }
                }
            }

        }

        /// <summary>
        /// On an INSERT INTO t match, every relation with a named target table is moved to a
        /// same-named column of table t. The position and source are kept, the name is upper-cased,
        /// and a base is split off at the dot. Only the first INSERT in the text is used.
        /// Afterwards, if nothing at all is known and lineage has one table with columns,
        /// target-only relations are made.
        /// </summary>
        private void AppendRelationInsertRequest(DataLineageParser parser)
        {
            List<Relation> relationListDeleted = new List<Relation>();
            List<Relation> newRelationList = new List<Relation>();

            if (parser == null)
                return;
            MatchCollection matchs = Regex.Matches(parser.SqlAfterModif, @"INSERT\s+INTO\s+(?<table>[\w\._]+)", RegexOptions.IgnoreCase);
            if (matchs.Count > 0)
            {
                Table table = null;
                foreach (Relation _relation in lstRelations)
                {
                    if (_relation.Target.Table != null && !String.IsNullOrEmpty(_relation.Target.Table.Name))
                    {
                        if (matchs[0].Groups.Count > 0)
                        {
                            string tableWithBase = matchs[0].Groups["table"].Value;
                            if (Regex.Match(tableWithBase, "\\.").Success)
                            {
                                Base tableBase = new Base(tableWithBase.Split('.')[0].ToUpper());
                                table = new Table(tableWithBase.Split('.')[1].ToUpper(), tableBase);
                            }
                            else
                            {
                                table = new Table(tableWithBase.ToUpper());
                            }
                        }
                        else
                        {
                            table = new Table(matchs[0].Groups["table"].Value.ToUpper());
                        }
                        // Position is copied so the column order of the insert target is kept
                        // after the rewrite.
                        Column columnWithTable = new Column(_relation.Target.Name, table);
                        columnWithTable.Position = _relation.Target.Position;
                        Relation newRelation = new Relation(columnWithTable, _relation.Source);
                        relationListDeleted.Add(newRelation);
                        newRelationList.Add(_relation);
                    }
                }
                foreach (Relation relationAsRemoveInNewRelation in newRelationList)
                {
                    lstRelations.Remove(relationAsRemoveInNewRelation);
                }
                // The rewritten relations are appended at the end, after their originals were
                // removed, so their order follows the original relation order.
                lstRelations.AddRange(relationListDeleted);
            }

            if (lstRelations.Count() == 0 &&
               parser.Relations.Count() == 0 &&
               parser.Tables.Count() == 1 &&
               parser.Columns.Count() >= 1)
            {
                // Positions start at 1. With columns (a, b, c), the relations get positions 1, 2
                // and 3, each with a null source.
                int position = 0;
                Column newColumn = null;
                foreach (Column column in parser.Columns)
                {
                    position++;
                    Table tableColumn = parser.Tables.FirstOrDefault();
                    if (tableColumn != null)
                        newColumn = new Column(column.Name, tableColumn);
                    newColumn.Position = position;
                    var newRelation = new Relation(newColumn, null);
                    lstRelations.Add(newRelation);
                }

                lstColumns.AddRange(parser.Columns);
                lstTables.AddRange(parser.Tables);
                lstBases.AddRange(parser.Bases);
            }
        }

        /// <summary>
        /// Resolves lineage relations whose target is a star, such as an INSERT ... SELECT *. For
        /// each data-flow relation with the same source and a non-star target, it follows the chain
        /// of relations whose source is the previous target. The chain stops at a missing link, a
        /// return to the start, or a star target. A relation from the lineage source to a column in
        /// the star's table is then added. The star relations handled are returned so the delta
        /// step can skip them.
        /// </summary>
        private List<Relation> AppendRelationSearchIsStar(DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            List<Relation> listRelationValide = new List<Relation>();
            foreach (Relation relationToStar in dataLineageParser.Relations.Where(r => r.Target.IsSqlStar))
            {
                foreach (Relation realtionForTargetFromStar in dataFlowParser.Relations.Where(r => r.Source != null & r.Target != null))
                {
                    if (realtionForTargetFromStar.Source.Equals(relationToStar.Source) && !realtionForTargetFromStar.Target.IsSqlStar)
                    {
                        Relation relationNext = realtionForTargetFromStar;
                        int loopCount = 0;
                        do
                        {
                            // The next link is found with == on the column, and only the first
                            // matching data-flow relation is followed.
                            relationNext = dataFlowParser.Relations.Where(r => r.Source == relationNext.Target).FirstOrDefault();

                            if (relationNext == null || relationNext.Equals(realtionForTargetFromStar))
                            {
                                relationNext = realtionForTargetFromStar;
                                break;
                            }

                            loopCount++;
                        } while (!relationNext.Target.IsSqlStar);
                        if (relationNext != null)
                        {
                            // Example: lineage has S.a to T.*, and data flow has S.a to R.a and
                            // R.a to T.*. From S.a to R.a the loop moves one step to R.a to T.*,
                            // whose target is a star, so loopCount is 1. relationNext goes back to
                            // S.a to R.a and the new relation is T.a from S.a.
                            if (loopCount == 1)
                            {
                                relationNext = realtionForTargetFromStar;
                            }

                            // The star relation is added once per matching data-flow relation, so
                            // it can appear several times in the returned list.
                            listRelationValide.Add(relationToStar);
                            Relation valideRelation = new Relation(new Column(relationNext.Target.Name, relationToStar.Target.Table), relationToStar.Source);
                            if (!lstRelations.Contains(valideRelation))
                            {
                                lstRelations.Add(valideRelation);
                            }

                        }
                    }
                }
            }
            return listRelationValide;
        }


        /// <summary>
        /// Crée les table relation à partir d'une list de table possible
        /// </summary>
        /// <param name="possibleSourceTable"></param>
        private void CreateRelationTable(IEnumerable<Table> possibleSourceTable)
        {
            // Runs only when no pairs exist yet. It seeds from the base class pairs when they are
            // not null, then pairs GetTarget with each distinct table that is not a constant, not
            // a result-set column, and not already part of a pair. With no relations, GetTarget is
            // null and the pairs get a null target.
            if (!_lstRelationTables.Any())
            {
                if (base.RelationTables != null)
                {
                    _lstRelationTables = base.RelationTables.ToList();
                }
                foreach (Table table in possibleSourceTable.Where(t => !t.IsConstant() && !t.IsResultSetColumn() && !RelationTables.GetTables().Contains(t)).Distinct())
                {
                    _lstRelationTables.Add(new RelationTable(GetTarget, table));

                }
            }
        }

        /// <summary>
        /// Adopts the caller's list object as lstColumns, so later changes made here show up in the
        /// caller's list and the other way round, and then rebuilds every collection.
        /// </summary>
        public void AppendTableForRelation(List<Column> columns)
        {
            lstColumns = columns;
            AppendTableForRelation();
        }
        /// <summary>
        /// Does nothing unless oldColumn was in lstColumns. Otherwise newColumn is appended at the
        /// end, every relation end equal to oldColumn is switched in place, and oldColumn is
        /// removed from each table.
        /// </summary>
        public void Replace(Column oldColumn, Column newColumn)
        {
            if (lstColumns.Remove(oldColumn))
            {
                lstColumns.Add(newColumn);
                foreach (Relation relation in Relations)
                {
                    if (relation.Source != null && relation.Source.Equals(oldColumn))
                    {
                        relation.ReplaceSource(newColumn);
                    }
                    if (relation.Target.Equals(oldColumn))
                    {
                        relation.ReplaceTarget(newColumn);
                    }
                }
                foreach (Table table in Tables)
                {
                    table.Remove(oldColumn);
                }
            }
        }



        /// <summary>
        /// Rebuilds all collections as new, cross-linked objects. Bases are taken once per distinct
        /// name. Tables are copied with their alias, view and result-set flags, and a TableLinked
        /// keeps its DbLink. Each copy is tied to the new equal base, and columns, relations and
        /// pairs are resolved to the new equal objects. Only a column's name and table are carried
        /// over. An end with no equal copy becomes null.
        /// </summary>
        protected void AppendTableForRelation()
        {
            base.AppendTableForRelation();
            List<Base> bases = new List<Base>();
            List<Table> tables = new List<Table>();
            List<Column> columns = new List<Column>();
            List<Relation> relations = new List<Relation>();
            List<RelationTable> relationTables = new List<RelationTable>();
            // The base names come from bases, pairs and relations together, so a base that only a
            // relation mentions is still kept.
            foreach (string baseName in GetBases().Select(b => b.Name).Distinct())
            {
                bases.Add(new Base(baseName));
            }
            foreach (Table tbl in GetTables())
            {
                Table newTable;
                if (tbl is TableLinked)
                    newTable = new TableLinked(tbl.Name, tbl.Alias, tbl.Base != null ? bases.Where(b => b.Equals(tbl.Base)).FirstOrDefault() : null, ((TableLinked)tbl).DbLink);
                else
                    newTable = new Table(tbl.Name, tbl.Alias, tbl.Base != null ? bases.Where(b => b.Equals(tbl.Base)).FirstOrDefault() : null);
                newTable.IsResultSet = tbl.IsResultSet;
                newTable.IsView = tbl.IsView;
                tables.Add(newTable);
            }
            foreach (Column col in GetColumns())
            {
                columns.Add(new Column(col.Name, col.Table != null ? tables.Where(t => t.Equals(col.Table)).FirstOrDefault() : null));
            }
            foreach (Relation r in Relations)
            {
                relations.Add(new Relation(columns.Where(col => col.Equals(r.Target)).FirstOrDefault(), columns.Where(col => col.Equals(r.Source)).FirstOrDefault()));
            }

            foreach (RelationTable r in RelationTables)
            {
                relationTables.Add(new RelationTable(tables.Where(tbl => tbl.Equals(r.Target)).FirstOrDefault(), tables.Where(tbl => tbl.Equals(r.Source)).FirstOrDefault()));
            }

            lstBases = bases;
            lstTables = tables;
            lstColumns = columns;
            lstRelations = relations;
            _lstRelationTables = relationTables;
            // If the rebuild leaves no tables and no relations, the regex fallback is tried on
            // SqlAfterModif.
            if (lstTables.Count == 0 && lstRelations.Count == 0)
            {
                FindTableWithRegex();
            }
        }

        /// <summary>
        /// Prefers lineage over data flow. A relation is removed when it came from data flow,
        /// lineage lacks it, and Relations holds a lineage relation with the same source and a
        /// target that is neither star nor constant. Relations with a constant or result-set source
        /// are not touched.
        /// </summary>
        private void AppendRelation(DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            List<Relation> relationsDelete = new List<Relation>();
            try
            {
                foreach (Relation relation in Relations.Where(e => !e.Source.IsConstant && !e.Source.Table.IsResultSetColumn()))
                {
                    if (dataFlowParser.Relations.Contains(relation)
                    && Relations.Any(dlRelation => dataLineageParser.Relations.Contains(dlRelation)
                    && dlRelation.Source.Equals(relation.Source)
                    && !dlRelation.Target.IsSqlStar
                    && !dlRelation.Target.IsConstant)
                    && !dataLineageParser.Relations.Contains(relation))
                    {
                        relationsDelete.Add(relation);
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Removals wait until the scan is over, so lstRelations does not change during the
            // enumeration above.
            foreach (Relation relation in relationsDelete)
            {
                lstRelations.Remove(relation);
            }
        }




        /// <summary>
        /// Last-resort guess from statement text. For a TeraData DELETE, the FROM-list resolver is
        /// tried first and ends the method when it succeeds. Otherwise six patterns are tested
        /// against SqlAfterModif. AddRelationTableTable returns early once any pair exists, so the
        /// first match that reaches it supplies the only table pair.
        /// </summary>
        private void FindTableWithRegex()
        {
            if (Vendor == EDbVendorEnum.TeraData && SqlAfterModif.IsDelete())
            {
                try
                {
                    if (FindTableInTeraDataDeleteWithFrom())
                    {
                        return;
                    }
                }
                catch (System.Exception)
                {
                }
            }
            Dictionary<string, Regex> regex = new Dictionary<string, Regex>();
            // RENAME and ALTER ... RENAME capture both a source and a target, for example "RENAME
            // TABLE db.a TO db.b" gives source db.a and target db.b. The other patterns capture
            // the same name as the target only.
            regex.Add("RENAME", new Regex(@"(?i)(?<commande>RENAME\s+(TABLE|VIEW|)\s*(?<source>[\w\.]*))\s+(AS|TO)\s+(?<target>[\w\.]*)(;|)"));
            regex.Add("ALTER", new Regex(@"(?i)(?<commande>(ALTER)\s+(TABLE|VIEW|)\s*(?<source>[\w\.]*))\s+(RENAME)\s+(?<target>[\w\.]*)(;|)"));
            regex.Add("DROP", new Regex(@"(?i)(?<commande>(DROP)\s+(TABLE|VIEW|)\s*(?<source>(?<target>[\w\.]*)))(;|)"));
            regex.Add("TRUNCATE", new Regex(@"(?i)(?<commande>(TRUNCATE)\s+(TABLE|)\s*(?<source>(?<target>[\w\.]*)))(;|)"));
            regex.Add("DELETE", new Regex(@"(?i)(?<commande>(DELETE)\s+(FROM|)\s*(?<source>(?<target>[\w\.]*)))(;|)"));
            regex.Add("ALTERCOLUMN", new Regex(@"(?i)(?<commande>(ALTER)\s+(TABLE|VIEW|)\s*(?<target>[\w\.]*))\s+((ADD|MODIFY) COLUMN)\s+"));
            foreach (KeyValuePair<string, Regex> pair in regex)
            {
                Match m = pair.Value.Match(SqlAfterModif);
                if (m.Success)
                {
                    {
                        // The non-short-circuit | compares strings and behaves like || here.
                        if (pair.Key == "RENAME" | pair.Key == "ALTER")
                        {
                            AddRelationTableTable(m.Groups["source"].Value, m.Groups["target"].Value);
                        }
                        else
                        {
                            // A null source makes a pair and a relation with no origin, meaning
                            // the statement only acts on its target.
                            AddRelationTableTable(null, m.Groups["target"].Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles "DELETE x FROM ...". The first six characters are cut off and "SELECT" is put in
        /// their place, so the data-flow parser reads the FROM list. x is then matched
        /// case-insensitively against the alias, name or full name of the found tables. The matched
        /// table becomes the target of a pair with every non-result-set table, itself included.
        /// Returns false when nothing resolves.
        /// </summary>
        private bool FindTableInTeraDataDeleteWithFrom()
        {
            Match m = Regex.Match(SqlAfterModif, @"(?i)DELETE\s+(?<target>[\w\.]*)\s+FROM");
            if (m.Success)
            {
                try
                {
                    DataFlowParser parser = new DataFlowParser();
                    // Substring(6) drops exactly the length of the word DELETE, so this expects
                    // the text to begin with that keyword.
                    parser.ParseSqlRequest($"SELECT {SqlAfterModif.Substring(6)}", Vendor, true, false, true);
                    string tableFullName = parser.Tables.Where(t => (t.Alias != null && t.Alias.Equals(m.Groups["target"].Value, StringComparison.InvariantCultureIgnoreCase)) || t.Name.Equals(m.Groups["target"].Value, StringComparison.InvariantCultureIgnoreCase) || t.FullName().Equals(m.Groups["target"].Value, StringComparison.InvariantCultureIgnoreCase)).Select(t => t.FullName()).FirstOrDefault();
                    if (!String.IsNullOrEmpty(tableFullName))
                    {
                        Table tableTarget = GenerateTableByName(tableFullName, true);
                        foreach (Table table in parser.Tables.Where(t => !t.IsResultSet))
                        {
                            _lstRelationTables.Add(new RelationTable(tableTarget, GenerateTableByName(table.FullName(), true)));
                        }
                        return true;
                    }
                }
                catch (SystemException e)
                {
                    // Only SystemException is caught here. The method then returns false and the
                    // caller goes on to the general patterns.
                    Logger.Error<SystemException>("error syntax in request", e);
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing and returns false once any pair exists. Otherwise it reuses an existing
        /// star column of each table, or creates and registers one, and adds one relation and one
        /// pair. For example, target B with source A gives B.* from A.* and the pair (B, A).
        /// </summary>
        private bool AddRelationTableTable(string source, string target)
        {
            if (RelationTables.Any())
            {
                return false;
            }
            Column columnSource = null;
            Column columnTarget = null;
            Table tableSource = null;
            Table tableTarget = null;
            tableTarget = GenerateTableByName(target, true);
            // Star columns are looked up in Columns with Equals on the table, because
            // GenerateTableByName may return a new object each time.
            columnTarget = Columns.Where(c => c.IsSqlStar && c.Table.Equals(tableTarget)).FirstOrDefault();
            if (columnTarget == null)
            {
                columnTarget = new Column("*", tableTarget);
                lstColumns.Add(columnTarget);
            }
            if (!string.IsNullOrEmpty(source))
            {
                tableSource = GenerateTableByName(source, true);
                columnSource = Columns.Where(c => c.IsSqlStar && c.Table.Equals(tableSource)).FirstOrDefault();

                if (columnSource == null)
                {
                    columnSource = new Column("*", tableSource);
                    lstColumns.Add(columnSource);
                }
            }
            lstRelations.Add(new Relation(columnTarget, columnSource));
            _lstRelationTables.Add(new RelationTable(tableTarget, tableSource));
            return true;
        }

        /// <summary>
        /// Re-parses the original SqlContent, not the cleaned text, with only the lineage parser.
        /// It takes that parser's relations and rebuilds the other collections from them. Returns
        /// false when the mode is disabled or the parse throws.
        /// </summary>
        private bool DegradedModeOperation()
        {
            if (!_degradedModeEnable)
                return false;
            try
            {
                using (DataLineageParser parser = new DataLineageParser(this.SqlContent, this.Vendor, this.Log))
                {
                    if (parser != null)
                    {
                        lstRelations = parser.Relations.ToList();
                        AppendTableForRelation();
                        return true;
                    }
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Joins the bases from the own list, the table pairs and the relations, in that order.
        /// Distinct keeps the first of each group of equal items, so entries from the own list win.
        /// </summary>
        private IEnumerable<Base> GetBases()
        {
            List<Base> tmp = new List<Base>();
            tmp.AddRange(Bases);
            tmp.AddRange(RelationTables.GetBases());
            tmp.AddRange(Relations.GetBases());
            return tmp.Distinct().ToList();
        }

        /// <summary>
        /// Tables are gathered in the same way as bases, with the own list first and equal tables
        /// merged by Distinct.
        /// </summary>
        private IEnumerable<Table> GetTables()
        {
            List<Table> tmp = new List<Table>();
            tmp.AddRange(Tables);
            tmp.AddRange(RelationTables.GetTables());
            tmp.AddRange(Relations.GetTables());
            return tmp.Distinct().ToList();
        }

        /// <summary>
        /// Columns are gathered in the same way. GetAllColumn and the rebuild both rely on this
        /// merged view rather than on lstColumns alone.
        /// </summary>
        private IEnumerable<Column> GetColumns()
        {
            List<Column> tmp = new List<Column>();
            tmp.AddRange(Columns);
            tmp.AddRange(RelationTables.GetColumns());
            tmp.AddRange(Relations.GetColumns());
            return tmp.Distinct().ToList();
        }
    }
}
