/*
 * Turns SQL text into a lineage model of bases, tables, columns and column-to-column relations,
 * kept in the inherited lists lstBases, lstTables, lstColumns and lstRelations, plus
 * table-to-table links in _lstRelationTables. ParseSqlRequest cleans the SQL and runs two parsers
 * on it, a data-flow parser and a data-lineage parser. It then merges their output through ordered
 * passes, several of which use regexes on the cleaned text for INSERT, UPDATE, DELETE, CREATE
 * VIEW, constant and CURRENT_TIMESTAMP cases. When nothing is found, it falls back to regexes for
 * table-level commands such as RENAME, DROP or TRUNCATE. The Transact-SQL and stored-procedure
 * entry points parse with gsqlparser instead and fill LstTablesSrc, LstTablesTrgt and
 * LstStoredProcedures. Every pass reads and rewrites the same instance lists, so the order of the
 * calls decides the final model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using gudusoft.gsqlparser;
using SQLParser.DataFlow;
using SQLParser.Exception;
using SQLParser.CalreVik;
using SQLParser.Model;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace SQLParser.CalreVik
{
    /// <summary>
    /// Parser that keeps its results in inherited lists and in its own public lists; results from
    /// one call stay in place for the next, since the entry points only reset _lstRelationTables.
    /// </summary>
    public class CalreVikParser : AbstractParser, IParser
    {
        /// <summary>
        /// One NLog logger shared by every instance of the class.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Filled by bindProcessToTable with whatever the statement parser reports; it is appended
        /// to on each call and never cleared here.
        /// </summary>
        public List<StoredProcedureElement> LstStoredProcedures = new List<StoredProcedureElement>();
        /// <summary>
        /// Source tables, added only when bindProcessToTable runs with fromStoredProcedure set.
        /// </summary>
        public List<Table> LstTablesSrc = new List<Table>();
        /// <summary>
        /// Target tables with brackets stripped, added only when bindProcessToTable runs with
        /// fromStoredProcedure set.
        /// </summary>
        public List<Table> LstTablesTrgt = new List<Table>();
        /// <summary>
        /// Table-level links (target, source); null until a parse entry point creates it, and while
        /// it is null RelationTables falls back to the base class list.
        /// </summary>
        private IList<RelationTable> _lstRelationTables;
        /// <summary>
        /// Copied from the degradedMode argument of ParseSqlRequest; DegradedModeOperation does
        /// nothing when it is false.
        /// </summary>
        private bool _degradedModeEnable;

        public List<Base> LstBases
        {
            get
            {
                // Returns the inherited list object itself, so a caller sees later passes that
                // modify it, but not a list that a pass has replaced.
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
        /// Parses the statement into the lineage model. allowStarLink is passed only to the
        /// data-flow parser. Syntax errors from parsing are logged and swallowed, and other
        /// failures go through the degraded-mode and wrapping logic in the catch blocks.
        /// </summary>
        public void ParseSqlRequest(string sqlContent, EDbVendorEnum vendor, bool log, bool degradedMode, bool allowStarLink = false)
        {
            Vendor = vendor;
            SqlContent = sqlContent;
            Log = log;
            _degradedModeEnable = degradedMode;
            // The vendor, content and flags are stored before this check, so they are already set
            // when a null or empty input throws.
            if (string.IsNullOrEmpty(sqlContent))
            {
                throw new ParserExceptionNullValue("SQL Content Null Value");
            }

            // Every later regex pass reads SqlAfterModif, the text returned by CleanSql, and not
            // the raw sqlContent.
            SqlAfterModif = CleanSql(sqlContent, vendor);

            // Starts as true and becomes false only once the data-flow parse returns without
            // throwing; the catch block tries degraded mode only when it is false.
            bool syntaxError = true;
            try
            {
                // Only the table links are reset per call; the inherited bases, tables, columns
                // and relations keep whatever they held before.
                _lstRelationTables = new List<RelationTable>();
                DataFlowParser dataFlowParser = new DataFlowParser();
                try
                {
                    // Any syntax error raised here skips the lineage parser and is logged by the
                    // inner catch, so the method returns with the lists as they were.
                    dataFlowParser.ParseSqlRequest(SqlAfterModif, vendor, true, false, allowStarLink);

                    if (dataFlowParser != null)
                    {
                        syntaxError = false;
                    }
                    // The lineage parser is disposable; it parses the same cleaned text, and the
                    // using block releases it after the merge.
                    using (DataLineage.DataLineageParser dataLineageParser = new DataLineage.DataLineageParser(SqlAfterModif, vendor))
                    {
                        #region Request Parse
                        if (dataLineageParser != null)
                        {
                            // With no lineage relations, the data-flow relations are the base and
                            // the lineage output only fills gaps; otherwise lineage leads and
                            // data-flow is used to resolve star and constant links.
                            if (!dataLineageParser.Relations.Any())
                            {
                                AnalyseDataflow(dataLineageParser, dataFlowParser);
                            }
                            else
                            {
                                AnalyseDataLineage(dataLineageParser, dataFlowParser);
                            }
                            // Nothing was recognised at all, so the statement is tried as a
                            // table-level command (rename, drop, truncate, delete) by regex.
                            if (lstRelations.Count == 0 && lstTables.Count == 0 && _lstRelationTables.Count == 0)
                            {
                                FindTableWithRegex();
                            }
                            else
                            {
                                // Otherwise each found table becomes a possible source linked to
                                // the first relation's target table, but only if no table links
                                // exist yet.
                                CreateRelationTable(lstTables);
                            }
                        }
                        #endregion

                    }
                }
                catch (ParserExceptionSyntaxError e)
                {
                    // The error is logged and not rethrown, so the caller gets a normal return
                    // with whatever was merged.
                    Logger.Error<ParserExceptionSyntaxError>("error syntax in request", e);
                }
            }
            #region Exception
            catch (ParserExceptionSyntaxError e)
            {
                // Rethrows syntax errors raised in the outer block without changing them.
                throw;
            }
            catch (System.Exception ex)
            {
                // Set just before the degraded-mode exception is thrown, so the nested catches
                // below can tell it apart from a real failure and not rethrow.
                bool degradedOperation = false;
                try
                {
                    // CheckForSyntaxeError comes from the base class; when it returns false,
                    // nothing here throws and the original exception is swallowed.
                    if (CheckForSyntaxeError())
                    {
                        if (!syntaxError)
                        {
                            // Degraded mode is tried only when the data-flow parse itself
                            // succeeded. If it works, the model was rebuilt from the raw SQL.
                            if (DegradedModeOperation())
                            {
                                degradedOperation = true;
                                // This exception lands in one of the two catches below, and both
                                // skip rethrowing when degradedOperation is set, so the caller
                                // sees a normal return carrying the degraded results.
                                throw new ParserExceptionDegradedModeOperation(this, ex);
                            }
                        }
                        if (ex is ParserException)
                        {
                            // The rethrow is caught by the handlers below: a syntax error is
                            // logged and rethrown, and any other ParserException is wrapped again
                            // as the OtherExecption variant.
                            throw;
                        }

                        // This wrapper is likewise caught by the general handler below and wrapped
                        // once more.
                        throw new ParserException("CalreVik SQL Parser", ex);
                    }
                }
                catch (ParserExceptionSyntaxError e)
                {
                    // Both the raw and the cleaned SQL are logged, since CleanSql may have changed
                    // the text that failed.
                    Logger.Error(e, "Error syntax request sql: " + sqlContent);
                    Logger.Error(e, "SqlAfterModif : " + SqlAfterModif);
                    if (!degradedOperation)
                    {
                        throw;
                    }
                }
                catch (System.Exception otherEx)
                {
                    // Reached for every non-syntax exception from the block above, including the
                    // wrappers thrown there.
                    Logger.Error(otherEx, "Internal error please contact administrator.");
                    Logger.Error(otherEx, " otherEx SqlAfterModif : " + SqlAfterModif);
                    if (!degradedOperation)
                    {
                        throw new ParserException("CalreVik SQL Parser OtherExecption", otherEx);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Flattens a SQL Server batch into statement texts with gsqlparser, then extracts tables
        /// and stored procedures from each text through bindProcessToTable. Syntax errors are
        /// swallowed, and other exceptions are logged as warnings and end the method early.
        /// </summary>
        public void ParseTransactSqlRequest(string sqlContent, bool log = true)
        {
            #region Check for errors
            if (string.IsNullOrEmpty(sqlContent))
            {
                throw new ParserExceptionNullValue("SQL Content Null Value");
            }
            
            // The cleaned text is always produced for SQL Server, whatever the content.
            SqlAfterModif = CleanSql(sqlContent, EDbVendorEnum.SqlServer);
            #endregion

            try
            {
                _lstRelationTables = new List<RelationTable>();
                try
                {
                    var statementList = new List<string>();
                    // The gsqlparser library is set to the MS SQL dialect to match the cleaning
                    // vendor.
                    TGSqlParser sqlParser = new TGSqlParser(EDbVendor.dbvmssql);
                    sqlParser.sqltext = SqlAfterModif;
                    sqlParser.parse();

                    // Parse errors are only logged; the statements gsqlparser did build are still
                    // walked.
                    if (sqlParser.getErrorCount() != 0)
                    {
                        Logger.Warn("");
                    }
                    // Each top-level statement is added before its nested ones, so a block's whole
                    // text and each of its child statements appear as separate entries.
                    foreach (TCustomSqlStatement statement in sqlParser.sqlstatements)
                    {
                            iterateStatement(statement, ref statementList);
                    }
                    // Each flattened text is analysed on its own with fromStoredProcedure left
                    // false.
                    foreach (string statement in statementList)
                    {
                            bindProcessToTable(statement);
                    }
                }
                catch (ParserExceptionSyntaxError e)
                {
                    Logger.Error<ParserExceptionSyntaxError>("error syntax in request", e);
                }
                
            }
            catch (ParserExceptionSyntaxError e)
            {
            }
            catch (System.Exception e)
            {
                // Any failure, including one from a single statement, stops processing of the
                // rest, and the method returns without throwing.
                Logger.Warn(e.Message);
                return;
            }
        }

        /// <summary>
        /// Normalises one statement, runs the statement parser on it, and collects its stored
        /// procedures. When fromStoredProcedure is set, it also records target tables into
        /// LstTablesTrgt and source tables into LstTablesSrc.
        /// </summary>
        private void bindProcessToTable(string statement, bool fromStoredProcedure = false)
        {
            // Uppercases the text and removes DBO, SYS and CUSTOM qualifiers before parsing, so
            // table names reach the statement parser without those prefixes.
            FilterStatement(ref statement);
            var sqlParser = new sqlStatementParser(statement, EDbVendor.dbvmssql);
            // The owner stays empty; it is only passed to GetTablesFiltredByOwner.
            string owner = string.Empty;
            sqlParser.AnalyzeStatement();
            // Stored procedures are appended on every call, so repeated statements add repeated
            // entries.
            LstStoredProcedures.AddRange(sqlParser.GetStoredProcedure());
            List<string> tablesfiltered;
            if (fromStoredProcedure)
            {
                foreach (var nameTable in sqlParser.TargetTablesAndColumns)
                {
                    // Target keys may still carry brackets, so they are stripped:
                    // "[STAGE].[ORDERS]" becomes "STAGE.ORDERS" before the table is built.
                    var table = GenerateTableByName(Regex.Replace(nameTable.Key, @"\[|\]", ""));
                    LstTablesTrgt.Add(table);
                }
                foreach (var nameTable in sqlParser.SourceTablesWithoutAlias)
                {
                    // Source names are passed to GenerateTableByName as the statement parser
                    // returns them, without stripping brackets.
                    var table = GenerateTableByName(nameTable);
                    LstTablesSrc.Add(table);
                }
            }
            else
            {
                var allireadySourceTable = sqlParser.SourceTablesWithoutAlias;
                tablesfiltered = sqlParser.GetTablesFiltredByOwner(owner);

                foreach (var nameTable in allireadySourceTable)
                {
                    if (tablesfiltered.Contains(nameTable))
                        continue;                    
                }

                foreach (var nameTable in sqlParser.TargetTablesAndColumns)
                {
                    if (tablesfiltered.Contains(nameTable.Key))
                        continue;
                }
            }
        }

        /// <summary>
        /// Rewrites the statement in place through ref: it uppercases the whole text, then deletes
        /// every "[DBO].", "DBO.", "[SYS].", "SYS.", "[CUSTOM]." and "CUSTOM." occurrence.
        /// </summary>
        private void FilterStatement(ref string statement)
        {
            // Only uppercase keys are needed because the statement is uppercased before matching.
            var SysDBKind = new List<string>() { "DBO", "SYS", "CUSTOM" };
            // Each entry is a format pattern; with DBO they give "[DBO]." and "DBO.".
            var SysDBSyntaxError = new List<string>() { "[{0}].", "{0}." };
            // String literals and identifiers are uppercased too, so the parser downstream sees
            // every name in uppercase.
            statement = statement.ToUpper();
            foreach (var key in SysDBKind)
            {
                foreach (var syntaxe in SysDBSyntaxError)
                {
                    // Example: "select * from [dbo].Orders" becomes "SELECT * FROM [DBO].ORDERS",
                    // and this replacement turns it into "SELECT * FROM ORDERS". Matching is plain
                    // substring replacement and does not look at tokens.
                    string keyWithBracket = string.Format(syntaxe, key);
                    if (statement.Contains(keyWithBracket))
                    {
                        statement = statement.Replace(keyWithBracket, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Appends the statement's text, then recurses depth-first into its nested statements, so
        /// the output order is parent first, then its children in source order.
        /// </summary>
        private void iterateStatement(TCustomSqlStatement statement, ref List<string> statementList)
        {
            statementList.Add(statement.ToString());
            var statementChildList = statement.getStatements();
            for (int j = 0; j <= statementChildList.size() -1; j++)
            {
                // Null child entries from gsqlparser are skipped rather than recursed into.
                if (statementChildList.get(j) != null)
                {
                    iterateStatement(statementChildList.get(j), ref statementList);
                }
            }
        }

        /// <summary>
        /// Cleans the procedure text for the given vendor, parses it with gsqlparser in the MS SQL
        /// dialect, and passes the whole cleaned text to bindProcessToTable with
        /// fromStoredProcedure set. Its source and target tables land in LstTablesSrc and
        /// LstTablesTrgt.
        /// </summary>
        public void ParseStoredProcedureSqlRequest(string sqlContent, bool log = true, EDbVendorEnum vendor = EDbVendorEnum.SqlServer)
        {
            #region Check for errors

            if (string.IsNullOrEmpty(sqlContent))
            {
                throw new ParserExceptionNullValue("SQL Content Null Value");
            }

            SqlAfterModif = CleanSql(sqlContent, vendor);
                       
            #endregion

            #region check for syntax error with dataFlow parser

            try
            {
                _lstRelationTables = new List<RelationTable>();
                try
                {
                    // The parser is always the MS SQL one, even when vendor is something else; its
                    // result is only used to count errors.
                    TGSqlParser sqlParser = new TGSqlParser(EDbVendor.dbvmssql);
                    sqlParser.sqltext = SqlAfterModif;
                    sqlParser.parse();

                    if (sqlParser.getErrorCount() != 0)
                    {
                        Logger.Warn("");
                    }
                   // The whole procedure is analysed as one text, not split into statements as in
                   // ParseTransactSqlRequest.
                   bindProcessToTable(SqlAfterModif, true);
                }
                catch (ParserExceptionSyntaxError e)
                {
                    Logger.Error<ParserExceptionSyntaxError>("error syntax in request", e);
                }
            }
            catch (ParserExceptionSyntaxError e)
            {
            }
            catch (System.Exception e)
            {
                // Any non-syntax failure is logged as a warning and the method returns without
                // throwing.
                Logger.Warn(e.Message);
                return;
            }
            #endregion
        }

        /// <summary>
        /// Runs the same data-flow plus lineage merge as ParseSqlRequest on a single statement.
        /// Both parsers get SqlServer whatever eDbVendor holds, and star links are off. Syntax
        /// errors are logged and swallowed.
        /// </summary>
        private void ManageStatement(String statement, EDbVendorEnum eDbVendor) { 
            DataFlowParser dataFlowParser = new DataFlowParser();
            try
            {
                
                dataFlowParser.ParseSqlRequest(statement, EDbVendorEnum.SqlServer, true, false, false);

                using (DataLineage.DataLineageParser dataLineageParser = new DataLineage.DataLineageParser(statement, EDbVendorEnum.SqlServer))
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
                        // The same fallback rule as in ParseSqlRequest: regex detection only when
                        // no relations, tables or table links were produced.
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
            catch (ParserExceptionSyntaxError e)
            {
                Logger.Error<ParserExceptionSyntaxError>("error syntax in request", e);
            }

        }
       
        /// <summary>
        /// Merges the data-flow output, then runs the special-case passes, then copies bases,
        /// tables and columns. The passes come first, and AppendRelationWithOutputQuery runs last
        /// because it needs the tables filled in just before it.
        /// </summary>
        private void AnalyseDataflow(DataLineage.DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {

            // A data-flow relation is kept only when both ends exist, its source table is not a
            // result-set column, its target has a name, and lstRelations does not already hold an
            // equal relation.
            var relationsValids = dataFlowParser.Relations.Where(r =>
                                        {
                                            if (r.Source != null & r.Target != null)
                                            {
                                                return (r.Source?.Table.IsResultSetColumn() == false && !lstRelations.Contains(r) && !String.IsNullOrEmpty(r.Target.Name));
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        });
            
            lstRelations.AddRange(relationsValids);
            #region Manage special case
            // The order matters: redundant data-flow relations are dropped first, then the view,
            // DELETE, UPDATE and INSERT passes rewrite relation targets, each one working on the
            // output of the one before.
            AppendRelation(dataLineageParser, dataFlowParser);
            AppendRelationCreateView(dataLineageParser);
            AppendRelationDeleteRequest(dataLineageParser);
            AppendRelationUpdateRequest(dataLineageParser, dataFlowParser);
            AppendRelationInsertRequest(dataLineageParser);
            #endregion
            // All data-flow bases are added, plus lineage bases that data-flow did not report.
            lstBases.AddRange(dataFlowParser.Bases);
            lstBases.AddRange(dataLineageParser.Bases.Where(b => !dataFlowParser.Bases.Contains(b)));
            // Data-flow tables and columns are filtered for result sets and constants; lineage
            // tables and columns are added only when absent and are not filtered.
            lstTables.AddRange(dataFlowParser.Tables.Where(t => !t.IsResultSet && !t.IsConstant()));
            lstTables.AddRange(dataLineageParser.Tables.Where(t => !dataFlowParser.Tables.Contains(t)));
            lstColumns.AddRange(dataFlowParser.Columns.Where(c => !c.Table.IsResultSet && !c.Table.IsConstant()));
            lstColumns.AddRange(dataLineageParser.Columns.Where(c => !lstColumns.Contains(c)));

            // Runs after tables are added because it chooses the real target from lstTables.
            AppendRelationWithOutputQuery();
        }

        /// <summary>
        /// Relations whose target table is named like "OUTPUT-OF-SELECT-QUERY" are moved onto a
        /// real table when exactly one table in lstTables is not one of their sources; otherwise
        /// they are all dropped.
        /// </summary>
        private void AppendRelationWithOutputQuery()
        {
            // Relations with a null target table are left out of the match rather than tested by
            // name.
            var relationForMerging = lstRelations.Where(r => r.Target.Table != null && r.Target.Table.Name.Contains("OUTPUT-OF-SELECT-QUERY")).ToList();
            if (relationForMerging.Any())
            {
                var tableSource = relationForMerging.Select(r => r.Source.Table).ToList();
                var possibleSources = lstTables.Where(t => !tableSource.Contains(t)).ToList();
                // Example: relations A.x to OUTPUT-OF-SELECT-QUERY.x with lstTables {A, T} give
                // candidates {T}, so each relation becomes T.x fed by A.x. With two or more
                // candidates, the output relations are removed.
                if (possibleSources.Count() == 1)
                {
                    var source = possibleSources.First();
                    foreach (Relation relation4Merging in relationForMerging)
                    {
                        // New column objects are built for both ends, so the rewritten relation
                        // does not share columns with the one it replaces.
                        var sourceMergingClean = new Column(relation4Merging.Source.Name, relation4Merging.Source.Table);
                        // The first Relation argument is the target, so the single candidate table
                        // receives the column named after the old target.
                        var newRelation = new Relation(new Column(relation4Merging.Target.Name, source), sourceMergingClean);
                        // relationForMerging is a ToList copy, so removing from lstRelations
                        // inside this loop is allowed.
                        lstRelations.Remove(relation4Merging);
                        lstRelations.Add(newRelation);
                    }
                }
                else
                {
                    foreach (Relation relation4Merging in relationForMerging)
                    {
                        lstRelations.Remove(relation4Merging);
                    }
                }

                
            }else if(lstRelations.All(r => r.Target.Table == null))
            {
                Logger.Debug("All target tables are null and not refereced");
            }
        }

        /// <summary>
        /// Lineage-led merge: star targets are resolved through data-flow chains first, then the
        /// remaining lineage relations are added, then constant and CURRENT_TIMESTAMP sources that
        /// only data-flow saw. The lists are filled from the lineage parser alone.
        /// </summary>
        private void AnalyseDataLineage(DataLineage.DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            #region Analyse Star link

            List<Relation> listRelationValide = AppendRelationSearchIsStar(dataLineageParser, dataFlowParser);
            // listRelationValide holds lineage star relations already replaced by a named column,
            // so they are not added back.
            AppendRelationDeltaDlineage(dataLineageParser, listRelationValide);                  
            AppendRelationCheckConstAbsent(dataLineageParser, dataFlowParser);
            AppendRelationCheckCurrentTimeStamp(dataLineageParser, dataFlowParser);
            #endregion

            // Bases are added unfiltered, while tables and columns in result sets or constants are
            // excluded.
            lstBases.AddRange(dataLineageParser.Bases);
            lstTables.AddRange(dataLineageParser.Tables.Where(t => !t.IsResultSet && !t.IsConstant()));
            lstColumns.AddRange(dataLineageParser.Columns.Where(c => !c.Table.IsResultSet && !c.Table.IsConstant()));
        }

        /// <summary>
        /// When the cleaned SQL contains UPDATE, each relation with a named target table is moved
        /// onto the updated table. The first UPDATE match decides the table for all relations. The
        /// old relation is always removed, and a replacement is added only when the column fits the
        /// table.
        /// </summary>
        private void AppendRelationUpdateRequest(DataLineage.DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            var lstRelationToDelete = new List<Relation>();
            var lstRelationToAdd = new List<Relation>();          
            // Captures the word after UPDATE, dots and underscores included; for "UPDATE
            // sales.orders SET qty = 1" the table group is "sales.orders".
            var regexUpdate = @"UPDATE\s+(?<table>[\w\._]+)";

            MatchCollection matchsUpdate = Regex.Matches(SqlAfterModif, regexUpdate, RegexOptions.IgnoreCase);
            if (matchsUpdate.Count > 0)
            {
                Table tableUpdate = null;
                foreach (Relation relation in lstRelations)
                {
                    if (!String.IsNullOrEmpty(relation.Target.Table.Name))
                    {
                        if (matchsUpdate[0].Groups.Count > 0)
                        {
                            // The captured name is uppercased before lookup, so existing data-flow
                            // tables match only when their stored names are uppercase too.
                            var tableInRequest = (matchsUpdate[0].Groups["table"].Value).ToUpper();

                            if (Regex.Match(tableInRequest, @"\.").Success)
                            {
                                var splitTable = tableInRequest.Split('.');
                                // "SALES.ORDERS" splits into base SALES and table ORDERS; the
                                // data-flow table must match both the table name and the base
                                // name.
                                var tableExist = dataFlowParser.Tables.FirstOrDefault(t => t.Name == splitTable[1] && t.Base?.Name == splitTable[0]);

                                if (tableExist != null) //selection if database is specified in the request
                                {
                                    tableUpdate = tableExist;
                                }
                                else
                                {
                                    // When no parsed table matches, a new base and table are built
                                    // from the split parts, so the relation points at a table with
                                    // no known columns.
                                    Base thisBase = new Base(splitTable[0].ToUpper());
                                    tableUpdate = new Table(splitTable[1].ToUpper(), thisBase);
                                }
                            }
                            else
                            {
                                // An unqualified name may also match a data-flow table by alias,
                                // so "UPDATE o SET ..." can resolve to the table aliased O.
                                var existTable = dataFlowParser.Tables.FirstOrDefault(t => t.Name == tableInRequest || t.Alias == tableInRequest);
                                if (existTable != null)
                                {
                                    tableUpdate = existTable;
                                }
                                else
                                {
                                    tableUpdate = new Table(tableInRequest.ToUpper());
                                }
                            }
                        }
                        else
                        {
                            tableUpdate = new Table(matchsUpdate[0].Groups["table"].Value.ToUpper());
                        }
                        
                        // A table with no known columns accepts any target column; otherwise the
                        // column name must exist on it, or the relation is only deleted.
                        if (tableUpdate.Columns().Any(c => c.Name == relation.Target.Name) || tableUpdate.Columns().Count() == 0)
                        {
                            // The target column's Position is carried over so column order
                            // survives the retargeting.
                            var newRelation = new Relation(new Column(relation.Target.Name, tableUpdate) {Position = relation.Target.Position}, relation.Source);
                            lstRelationToAdd.Add(newRelation);
                        }
                        lstRelationToDelete.Add(relation);
                    }
                }
                // Fallback for an UPDATE that produced no relations: when lineage saw one table
                // with columns, each column becomes a target with a null source on that table.
                if (dataLineageParser.Tables.Count() == 1 && Relations.Count() == 0 && dataLineageParser.Columns.Count() > 0)
                {
                    Column col = null;
                    foreach (var column in dataLineageParser.Columns)
                    {
                        var table = dataLineageParser.Tables.FirstOrDefault();
                        if (table != null)
                        {
                            col = new Column(column.Name, table);
                        }
                        var newRelation = new Relation(col, null);
                        lstRelations.Add(newRelation);
                    }

                    lstColumns.AddRange(dataLineageParser.Columns);
                    lstTables.AddRange(dataLineageParser.Tables);
                    lstBases.AddRange(dataLineageParser.Bases);
                }
            }


            // Removal and addition happen after the loop because the loop enumerates lstRelations.
            foreach (var relationP in lstRelationToDelete)
            {
                lstRelations.Remove(relationP);
            }

            // Distinct uses Relation equality, so several relations that end up identical after
            // retargeting are added once.
            lstRelations.AddRange(lstRelationToAdd.Distinct());
        }

        /// <summary>
        /// Adds each lineage relation unless a relation with the same source and target already
        /// exists, it was resolved as a star link, or an equal relation is already listed.
        /// </summary>
        private void AppendRelationDeltaDlineage(DataLineage.DataLineageParser dataLineageParser, List<Relation> listRelationValide)
        {
            // On complete le modele avec les relations cot Dlineage
            foreach (Relation relationDlineage in dataLineageParser.Relations)
            {
                if (!lstRelations.Any(r => r.Source == relationDlineage.Source && r.Target == relationDlineage.Target) && 
                    !listRelationValide.Contains(relationDlineage) &&
                    !lstRelations.Contains(relationDlineage))
                {
                    lstRelations.Add(relationDlineage);
                }   
             }
        }

        /// <summary>
        /// Runs the same star, delta, constant and CURRENT_TIMESTAMP passes as the start of
        /// AnalyseDataLineage, but does not copy bases, tables or columns.
        /// </summary>
        private void AppendRelationConcordanceTableAndBase(DataLineage.DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {

            #region Analyse Star link
            List<Relation> listRelationValide = AppendRelationSearchIsStar(dataLineageParser, dataFlowParser);
            #endregion

            AppendRelationDeltaDlineage(dataLineageParser, listRelationValide);
            #region Analyse ConstAbsent
            AppendRelationCheckConstAbsent(dataLineageParser, dataFlowParser);
            #endregion
            #region check currentTimeStamp
            AppendRelationCheckCurrentTimeStamp(dataLineageParser, dataFlowParser);
            #endregion
        }

        /// <summary>
        /// For data-flow relations whose source name contains CURRENT_TIMESTAMP and whose target is
        /// on a non-result-set table, adds a relation from a CONSTANT.CURRENT_TIMESTAMP column to a
        /// copy of the target column. It skips targets for which lineage already has the same
        /// constant relation.
        /// </summary>
        private void AppendRelationCheckCurrentTimeStamp(DataLineage.DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {            
            // The pattern is case-sensitive and matches anywhere in the source name.
            Regex regexTime = new Regex(@"CURRENT_TIMESTAMP");
            Relation newRelation = null;
            foreach (var relationDataflow in dataFlowParser.Relations.Where(r => r.Source != null & r.Target != null && regexTime.Match(r.Source.Name).Success && r.Target.Table != null && !r.Target.Table.IsResultSet).ToList())
            {                               
                // A fresh CONSTANT table is built for each relation, and new Base and Table
                // objects are built from the target's names, so the result does not share the
                // data-flow parser's objects.
                Table table = new Table("CONSTANT");
                Column colSource = new Column("CURRENT_TIMESTAMP", table);
                Table tableDataFlowNew;
                if (relationDataflow.Target.Table.Base != null)
                {
                    Base baseDataFlow = new Base(relationDataflow.Target.Table.Base.Name);
                    tableDataFlowNew = new Table(relationDataflow.Target.Table.Name, baseDataFlow);
                }
                else
                {
                    tableDataFlowNew = new Table(relationDataflow.Target.Table.Name);
                }
                newRelation = new Relation(new Column(relationDataflow.Target.Name, tableDataFlowNew), colSource);
                var NotExist = false;
                // NotExist becomes true when a lineage relation with a constant source and the
                // same target equals the built relation; that case adds nothing.
                foreach (Relation relationDatalineage in dataLineageParser.Relations.Where(r => r.Source.IsConstant && r.Target.Equals(relationDataflow.Target)).ToList())
                {
                    if (relationDatalineage.Equals(newRelation))
                    {
                        NotExist = true;
                    }
                }
                if (!NotExist && !lstRelations.Contains(newRelation))
                {
                    lstRelations.Add(newRelation);
                }
            }
        }

        /// <summary>
        /// Data-flow relations fed by a constant, and not found in lineage with the same source and
        /// target, are rebuilt as relations from a CONSTANT table column to a copy of the target
        /// column. Any missing base, table and column is added to the lists along the way.
        /// </summary>
        private void AppendRelationCheckConstAbsent(DataLineage.DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            foreach (Relation relationDataflow in dataFlowParser.Relations.Where(r => r.Source != null & r.Target != null && r.Source.IsConstant && !r.Target.Table.IsResultSet && !string.IsNullOrEmpty(r.Target.Name)).ToList())
            {
                // The source is compared with ==, and the target with Equals.
                bool exist = dataLineageParser.Relations.Where(r => r.Source.IsConstant && r.Source == relationDataflow.Source && r.Target.Equals(relationDataflow.Target)).ToList().Any();
                if (exist)
                    continue;

                Table table = new Table("CONSTANT");
                // Looks for the data-flow relation whose target Id is this constant's Id, the step
                // that produced the constant, to name the CONSTANT column after its upstream
                // source.
                Relation relationSource = dataFlowParser.Relations.Where(r => r.Target != null && r.Target.Table != null && !r.Target.Table.IsResultSet).Where(relationSource => relationDataflow.Source.Id.Equals(relationSource.Target.Id)).FirstOrDefault();
                Table tableDataFlowNew;
                if (relationDataflow.Target.Table.Base != null)
                {
                    Base baseDataFlow = new Base(relationDataflow.Target.Table.Base.Name);
                    tableDataFlowNew = new Table(relationDataflow.Target.Table.Name, baseDataFlow);
                    // Base, table and source column are each added only when the list has no equal
                    // entry, so repeated constants for one table add it once.
                    if (!lstBases.Contains(baseDataFlow))
                    {
                        lstBases.Add(baseDataFlow);
                    }
                }    
                else
                {
                    tableDataFlowNew = new Table(relationDataflow.Target.Table.Name);
                }
                if(!lstTables.Contains(tableDataFlowNew))
                {
                    lstTables.Add(tableDataFlowNew);
                }
                Column newTargetColumn = new Column(relationDataflow.Target.Name, tableDataFlowNew); 
                Column newSourceColumn;
                if (relationSource != null)
                {
                    // An upstream source without a name is a literal, so its Value names the
                    // CONSTANT column instead.
                    if (!string.IsNullOrEmpty(relationSource.Source.Name))
                    {
                        newSourceColumn = new Column(relationSource.Source.Name, table);
                    }
                    else
                    {
                        newSourceColumn = new Column(relationSource.Source.Value, table);
                    }
                    if (!lstColumns.Contains(newSourceColumn))
                    {
                        lstColumns.Add(newSourceColumn);
                    }                    
                }
                else
                {
                    if (relationDataflow.Source != null)
                    {
                        newSourceColumn = new Column(relationDataflow.Source.Name, table);
                    }
                    else
                    {
                        newSourceColumn = new Column("undefined", table);
                    }
                    if (!lstColumns.Contains(newSourceColumn))
                    {
                        lstColumns.Add(newSourceColumn);
                    }
                    
                }
                // The first argument is the target column on the copied table, and the second is
                // the CONSTANT column as source.
                Relation newRelation = new Relation(newTargetColumn, newSourceColumn);
                if (!lstRelations.Contains(newRelation))
                {
                    lstRelations.Add(newRelation);
                }
            }
        }

        /// <summary>
        /// When lineage reports exactly one view, relation targets are redirected onto that view's
        /// columns and lstRelations is replaced with the rebuilt list. View columns still unmapped
        /// are then linked to every unmapped lineage column from other tables. Finally,
        /// star-to-star relations that a named relation between the same two tables makes redundant
        /// are removed.
        /// </summary>
        private void AppendRelationCreateView(DataLineage.DataLineageParser parser)
        {
            if (parser == null) return;
            
            List<Relation> newRelation = new List<Relation>();
            List<Column> columnAlreadytMappedWithRelation;
            List<Column> columnsMappedWithRelationSource;
            var tableView = parser.Tables.Where(tbl => tbl.IsView).ToList(); //check if create view
            if (tableView.Count == 1)
            {
                var target = parser.Tables.Where(tbl => tbl.IsView).FirstOrDefault();
                if (target != null)
                {
                    foreach (Relation relation in Relations)
                    {
                        // Relations with a null target table or a "where_select_list" target keep
                        // their place unchanged.
                        if (relation.Target.Table != null && relation.Target.Table.Type != "where_select_list")
                        {
                            // A query_table relation moves to the view only when the view name
                            // starts with "RESULT SET COLUMNS" or the view has exactly one column,
                            // a star; other table types always move. Query_table relations that
                            // fail both tests are dropped.
                            if ((relation.Target.Table.Type == "query_table" && target.Name.StartsWith("RESULT SET COLUMNS")) || ((relation.Target.Table.Type == "query_table" && ((target.Columns().Count() == 1 && target.Columns().First().IsSqlStar)))) || relation.Target.Table.Type != "query_table")
                            {
                                // Position is kept so the view's column order follows the select
                                // list.
                                Relation newRel = new Relation(new Column(relation.Target.Name, target) { Position = relation.Target.Position }, relation.Source);
                                if (!newRelation.Contains(newRel))
                                {
                                    newRelation.Add(newRel);
                                }
                            }
                        }
                        else
                        {
                            newRelation.Add(relation);
                        }
                    }
                    // The list is replaced, not edited, so a reference to the old list held from
                    // LstRelations no longer reflects this state.
                    lstRelations = newRelation;
                    columnAlreadytMappedWithRelation = lstRelations.Select(r => r.Target).ToList().Distinct().ToList();
                    // Analyse columns
                    columnsMappedWithRelationSource = lstRelations.Select(r => r.Source).ToList().Distinct().ToList();
                    // Runs only when the count of the view's non-star columns differs from the
                    // count of distinct mapped targets.
                    if (target.Columns().Where(c => !c.IsSqlStar).Count() != columnAlreadytMappedWithRelation.Count())
                    {
                        foreach (Column column in target.Columns().Where(c => !columnAlreadytMappedWithRelation.Contains(c) && !columnsMappedWithRelationSource.Contains(c)).ToList())
                        {
                            // Each unmapped view column gets a relation from every candidate.
                            // Example: unmapped V.b with free lineage columns T.x and T.y adds T.x
                            // to V.b and T.y to V.b.
                            foreach (Column c in parser.Columns.Where(c => !columnAlreadytMappedWithRelation.Contains(c) && !c.Table.IsResultSet && c.Table.Name != column.Table.Name && !columnsMappedWithRelationSource.Contains(c)).ToList())
                            {
                                Relation r = new Relation(column, c);
                                lstRelations.Add(r);
                            }
                        }
                    }
                }
            }
            // Runs even when there is no view: a star-to-star relation is removed when a relation
            // with two named columns links the same source table to the same target table.
            lstRelations.RemoveAll(r => r.Source.IsSqlStar && r.Target.IsSqlStar && Relations.Any(e => !e.Source.IsSqlStar && !e.Target.IsSqlStar && e.Source.Table.Equals(r.Source.Table) && e.Target.Table.Equals(r.Target.Table)));
        }

        /// <summary>
        /// Handles DELETE statements on the lineage parser's cleaned text. It finds the deleted
        /// table by the multi-table form first and the simple "DELETE FROM" form second, then hands
        /// the rewrite to AppenRelationDeleteRequestMatchRegex.
        /// </summary>
        private void AppendRelationDeleteRequest(DataLineage.DataLineageParser parser)
        {
            if (parser == null) return;

            // Captures the table after DELETE FROM; "DELETE FROM db.orders WHERE id = 5" gives
            // "db.orders".
            var regexSimpleInstructionTable = @"DELETE\s+FROM\s+(?<table>[\w\._]+)";
            // Multi-table form such as "DELETE t FROM orders AS t, items AS i"; deleteTable
            // captures the alias or name after DELETE.
            var regexMultipleInstructionTable = @"DELETE+\s+(?<deleteTable>[\w\._]+)\s*FROM\s*(?<alias>[\w\._])+\s*((?!WHERE)(?<tables>[\w\._])*\s*((AS)?\s*(?<alias>[\w\._])+)?\s*,?)*";
            
            Table tableDelete = null;
            MatchCollection matchsTable = Regex.Matches(parser.SqlAfterModif, regexSimpleInstructionTable, RegexOptions.IgnoreCase);
            MatchCollection matchsUnionTableDelete = Regex.Matches(parser.SqlAfterModif, regexMultipleInstructionTable, RegexOptions.IgnoreCase);
            
            if (matchsUnionTableDelete.Count > 0)
            {
                tableDelete = AppenRelationDeleteRequestMachRegexMany(matchsUnionTableDelete, parser.SqlAfterModif);
            }
            // The simple form is checked after the multi-table form, so when both match, its table
            // replaces the one from the multi-table form.
            if (matchsTable.Count > 0)
            {
                // "db.orders" splits into base db and table orders; a name without a dot gets a
                // null base.
                string nameTable = matchsTable[0].Groups["table"].ToString();
                Base baseTable = null;
                if (nameTable.Contains('.'))
                {
                    baseTable = new Base(nameTable.Split('.')[0].ToString());
                    nameTable = nameTable.Split('.')[1];
                }
                tableDelete = new Table(nameTable, baseTable);
            }
            // All lineage tables are appended without a duplicate check.
            lstTables.AddRange(parser.Tables);

            if (matchsTable.Count > 0 || matchsUnionTableDelete.Count > 0)
            {
                AppenRelationDeleteRequestMatchRegex(matchsTable, matchsUnionTableDelete, tableDelete, parser.SqlAfterModif);
            }
        }

        /// <summary>
        /// Rebuilds every table listed after FROM from the text and returns the one whose name or
        /// alias equals the word after DELETE, or null if none does.
        /// </summary>
        private Table AppenRelationDeleteRequestMachRegexMany(MatchCollection matchsUnionTableDelete, string request)
        {
            Table tableDelete=null;
            Base baseTable= null;
            var deleteTableOrAlias = matchsUnionTableDelete[0].Groups["deleteTable"].ToString();
            // Removes the "DELETE x FROM" head, so only the table list and the rest of the
            // statement remain.
            var removeDeleteClause = Regex.Replace(request, @"DELETE\s*(?<deleteTable>[\w\._])+\s*FROM\s*", " ", RegexOptions.IgnoreCase);
            // Everything from WHERE on is dropped and the rest is split on commas: "orders AS t,
            // items AS i WHERE t.id = i.id" gives "orders AS t" and " items AS i ".
            var listParts = Regex.Replace(removeDeleteClause, @"WHERE+(.*\s*\n*)*", " ", RegexOptions.IgnoreCase).Split(',').ToList();
            foreach (string part in listParts)
            {
                Table table = null;
                // The pattern requires an explicit AS; a part without it is used whole as the
                // table name.
                var pattern = @"(?<table>[\w\._]+)\s*(AS)+\s*(?<alias>[\w\._]+)+";
                var regex = new Regex(pattern, RegexOptions.IgnoreCase);
                MatchCollection matchList = regex.Matches(part.Trim(new char[] {' ', '\n' }));
                if (matchList.Count > 0)
                {
                    var nameTable = matchList[0].Groups["table"].ToString();
                    var aliasTable = matchList[0].Groups["alias"].ToString();
                    if (nameTable.Contains('.'))
                    {
                        baseTable = new Base(nameTable.Split('.')[0].ToString());
                        nameTable = nameTable.Split('.')[1].ToString();
                    }
                    table = new Table(nameTable, aliasTable, baseTable);
                }
                else
                {
                    table = new Table(part);
                }
                lstTables.Add(table);
                // Example: with deleteTable "t", the part "orders AS t" matches by alias, so
                // orders is returned.
                if (table.Alias.Equals(deleteTableOrAlias) || table.Name.Equals(deleteTableOrAlias))
                {
                    tableDelete = table;
                }
            }
            return tableDelete;
        }

        /// <summary>
        /// Rewrites each relation with a named target table so that its target is the "*" column of
        /// the deleted table. It restarts the table links from the new relations and links the
        /// deleted table to each entry of lstTables.
        /// </summary>
        private void AppenRelationDeleteRequestMatchRegex(MatchCollection matchs, MatchCollection matchsManyTableDelete, Table tableDelete, string request)
        {
            List<Relation> lstRelationToDelete = new List<Relation>();
            List<Relation> lstRelationToAdd = new List<Relation>();
            Table tblTarget = null;
            Column colSource = null;
            // Any table links from earlier passes are discarded here.
            _lstRelationTables = new List<RelationTable>();
            foreach (Relation relation in lstRelations)
            {
                if (relation.Target.Table != null && !String.IsNullOrEmpty(relation.Target.Table.Name))
                {
                    if (matchs.Count > 0)
                    {                        
                        // In the simple form the target is read again from the text: DELETE FROM
                        // and everything from WHERE are removed, and the first space-separated
                        // word is kept.
                        string clearRequest = Regex.Replace(request, @"DELETE\s*FROM\s*", " ", RegexOptions.IgnoreCase);
                        clearRequest = Regex.Replace(clearRequest, @"(WHERE)+(.*\s*\n*)*", " ", RegexOptions.IgnoreCase);
                        clearRequest = clearRequest.Trim(' ');
                        if (clearRequest.Contains(" "))
                        {
                            clearRequest = clearRequest.Split(' ')[0];
                        }
                        // "db.orders" gives base DB and table ORDERS, uppercased and trimmed of
                        // newlines and spaces, each added to its list if absent.
                        if (clearRequest.Contains("."))
                        {
                            var baseTable = new Base(clearRequest.Split('.')[0].ToUpper().Trim(new char[] {'\n', ' '}));
                            tblTarget = new Table(clearRequest.Split('.')[1].ToUpper().Trim(new char[] {'\n', ' '}), baseTable);
                            if (!lstBases.Contains(baseTable))
                            {
                                lstBases.Add(baseTable);
                            }
                            if (!lstTables.Contains(tblTarget))
                            {
                                lstTables.Add(tblTarget);
                            }  
                        }
                        else
                        {
                            tblTarget = new Table(matchs[0].Groups["table"].Value.ToUpper());
                            if (!lstTables.Contains(tblTarget))
                            {
                                lstTables.Add(tblTarget);
                            }
                        }
                        // colSource holds the "*" column of the deleted table and becomes the
                        // target of the new relation.
                        colSource = new Column("*", tblTarget);
                        
                    }
                    else if (matchsManyTableDelete.Count > 0)
                    {
                        colSource = new Column("*", tableDelete);
                    }
                    // The target is the star column of the deleted table, and the source is the
                    // old relation's source.
                    Relation newRelation = new Relation(colSource, relation.Source);
                    lstRelationToAdd.Add(newRelation);
                    lstRelationToDelete.Add(relation);
                }
            }

            // Each new relation also adds a table link from its target table to its source table,
            // or a null source when it has none.
            foreach (var relation in lstRelationToAdd)
            {
                RelationTable newRelationTable = null;
                if (relation.Source != null)
                {
                    newRelationTable = new RelationTable(relation.Target.Table, relation.Source.Table);
                }
                else
                {
                    newRelationTable = new RelationTable(relation.Target.Table, null);
                }
                if (!_lstRelationTables.Contains(newRelationTable))
                {
                    _lstRelationTables.Add(newRelationTable);
                }
                if (!lstRelations.Contains(relation))
                {
                    lstRelations.Add(relation);                    
                }               
            }
            
            foreach (var relationP in lstRelationToDelete)
            {
                lstRelations.Remove(relationP);
            }
            
            // The test does not depend on the loop variable: when tblTarget and tableDelete differ
            // by !=, tableDelete is linked as target to every table in lstTables.
            foreach (var relationTable in lstTables)
            {
                if(tblTarget != tableDelete)
                {
                    RelationTable relationTableToDelete = new RelationTable(tableDelete, relationTable);
                    if (!_lstRelationTables.Contains(relationTableToDelete))
                    {
                        _lstRelationTables.Add(relationTableToDelete);
                    }
                } 
            }
        }
        
        /// <summary>
        /// Moves relation targets onto the table after INSERT INTO, much as the UPDATE pass does.
        /// When the statement yields no relations at all, it falls back to target-only relations
        /// built from lineage's single table.
        /// </summary>
        private void AppendRelationInsertRequest(DataLineage.DataLineageParser parser)
        {
            List<Relation> lstRelationToDelete = new List<Relation>();
            List<Relation> lstRelationToAdd= new List<Relation>();
            if (parser == null) return;
            // For "INSERT INTO dw.sales (a, b) SELECT ..." the table group is "dw.sales".
            var regExInsertTable = @"INSERT\s+INTO\s+(?<table>[\w\._]+)";
            MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(parser.SqlAfterModif, regExInsertTable, RegexOptions.IgnoreCase);
            
            if (matchs.Count > 0)
            {
                Table tableInsert = null;
                foreach (Relation relation in lstRelations)
                {
                    if (relation.Target.Table != null && !String.IsNullOrEmpty(relation.Target.Table.Name))
                    {
                        if (matchs[0].Groups.Count > 0)
                        {
                            // Unlike the UPDATE pass, the captured name is not uppercased before
                            // lookup, and lookups go to lineage tables by name only.
                            var tableInRequest = matchs[0].Groups["table"].Value;
                            if (Regex.Match(tableInRequest, @"\.").Success)
                            {
                                var splitTable = tableInRequest.Split('.');
                                var tableExist = parser.Tables.FirstOrDefault(t => t.Name == splitTable[1] && t.Base?.Name == splitTable[0]);
                                if (tableExist != null) //selection if database is specified in the request
                                {
                                    tableInsert = tableExist;
                                }
                                else
                                {
                                    Base thisBase = new Base(splitTable[0].ToUpper());
                                    tableInsert = new Table(splitTable[1].ToUpper(), thisBase);
                                }
                            }
                            else
                            {
                                var existTable = parser.Tables.FirstOrDefault(t => t.Name == tableInRequest);
                                if (existTable != null)
                                {
                                    tableInsert = existTable;
                                }
                                else
                                {
                                    tableInsert = new Table(tableInRequest.ToUpper());
                                }
                            }
                        }
                        else
                        {
                            tableInsert = new Table(matchs[0].Groups["table"].Value.ToUpper());
                        }
                        // As with UPDATE, a column-less table accepts any target name; a known
                        // column list must contain it, or the relation is only removed.
                        if (tableInsert.Columns().Any(c => c.Name == relation.Target.Name) || tableInsert.Columns().Count() == 0)
                        {
                            Relation newRelation = new Relation(new Column(relation.Target.Name, tableInsert) {Position = relation.Target.Position}, relation.Source);
                            lstRelationToAdd.Add(newRelation);
                        }                        
                        lstRelationToDelete.Add(relation);
                    }
                }
            }

            foreach (var relationP in lstRelationToDelete)
            {
                lstRelations.Remove(relationP);
            }
            
            lstRelations.AddRange(lstRelationToAdd.Distinct());
            
            // The fallback needs an empty result, no lineage relations, exactly one lineage table
            // and at least one column.
            if(lstRelations.Count() == 0 && parser.Relations.Count() == 0 && parser.Tables.Count() == 1 && parser.Columns.Count() >= 1)
            {
                var i = 0;
                Column col = null;
                foreach (var column in parser.Columns)
                {
                    // Positions are numbered from 1 in lineage column order. For "INSERT INTO T
                    // (a, b) VALUES (1, 2)" this gives T.a at 1 and T.b at 2, both with null
                    // sources.
                    i = i + 1;
                    var table = parser.Tables.FirstOrDefault();
                    if (table != null)
                    {
                        col = new Column(column.Name, table);
                    }
                    col.Position = i;
                    var newRelation = new Relation(col, null);
                    lstRelations.Add(newRelation);
                }

                lstColumns.AddRange(parser.Columns);
                lstTables.AddRange(parser.Tables);
                lstBases.AddRange(parser.Bases);
            }
        }

        /// <summary>
        /// For each lineage relation with a star target, finds the data-flow relations with the
        /// same source and a named target. It follows the data-flow chain to pick a column name,
        /// adds a relation from the lineage source to that name on the star's table, and returns
        /// the lineage relations it resolved.
        /// </summary>
        private List<Relation> AppendRelationSearchIsStar(DataLineage.DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            var listRelationValide = new List<Relation>();
            foreach (Relation relationDatalineage in dataLineageParser.Relations.Where(r => r.Target.IsSqlStar) ){          
                     
                foreach (Relation relationDataflow in dataFlowParser.Relations.Where(r => r.Source != null & r.Target != null))
                {
                    if (relationDataflow.Source.Equals(relationDatalineage.Source) && !relationDataflow.Target.IsSqlStar)
                    {
                        var relationNext = relationDataflow;
                        var colJump = 0;
                        do
                        { 
                            // Follows the chain by taking the data-flow relation whose source is
                            // the previous step's target; jumps are counted until a star target is
                            // reached.
                            relationNext = dataFlowParser.Relations.Where(r => r.Source == relationNext.Target).FirstOrDefault();

                            // A broken chain, or one that returns to the first relation, falls
                            // back to the first relation.
                            if(relationNext == null || relationNext.Equals(relationDataflow))
                            {
                                relationNext = relationDataflow;
                                break;
                            }
                            colJump++;
                        } while (!relationNext.Target.IsSqlStar);

                        if (relationNext != null)
                        {
                            // Example: S.x to Q.x and Q.x to V.* reach the star in one jump, so
                            // the name comes from the first relation: the result is V.x fed by
                            // S.x.
                            if (colJump == 1)
                            {
                                relationNext = relationDataflow;
                            }
                            listRelationValide.Add(relationDatalineage);
                            // The column is built on the lineage relation's star target table and
                            // added only when no equal relation exists.
                            Relation newRelation = new Relation(new Column(relationNext.Target.Name, relationDatalineage.Target.Table), relationDatalineage.Source);
                            if (!lstRelations.Contains(newRelation))
                            {
                                lstRelations.Add(newRelation);
                            }
                        }
                    }
                }
            }
            return listRelationValide;
        }

        /// <summary>
        /// Builds table links only when none exist yet. It starts from the base class links when
        /// present, then links GetTarget to each candidate table that is not a constant, not a
        /// result-set column, and not already linked.
        /// </summary>
        private void CreateRelationTable(IEnumerable<Table> possibleSourceTable)
        {
            if (!_lstRelationTables.Any())
            {
                if (base.RelationTables != null)
                {
                    _lstRelationTables = base.RelationTables.ToList();
                }
                
                // RelationTables now returns _lstRelationTables, so tables seeded from the base
                // links are skipped too; when Relations is empty, GetTarget is null and the new
                // links have a null target.
                foreach (var source in possibleSourceTable.Where(t => !t.IsConstant() && !t.IsResultSetColumn() && !RelationTables.GetTables().Contains(t)).Distinct())
                {
                    _lstRelationTables.Add(new RelationTable(GetTarget, source));
                }
            }
        }

        public void AppendTableForRelation(List<Column> columns)
        {
            // The caller's list replaces the columns, then the whole model is rebuilt around it.
            lstColumns = columns;
            AppendTableForRelation();
        }

        /// <summary>
        /// Swaps oldColumn for newColumn in the column list and in every relation end equal to it,
        /// and removes oldColumn from each table. Nothing happens when oldColumn was not listed.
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
                foreach (Table tbl in Tables)
                {
                    tbl.Remove(oldColumn);
                }
            }
        }

        /// <summary>
        /// After the base rebuild, re-creates the whole model as fresh objects so that tables point
        /// at one Base per name, columns at those tables, and relations and links at those columns
        /// and tables. It then falls back to regex detection if no table or relation is left.
        /// </summary>
        protected void AppendTableForRelation()
        {
            base.AppendTableForRelation();
            List<Base> tmpBases = new List<Base>();
            List<Table> tmpTables = new List<Table>();
            List<Column> tmpColumns = new List<Column>();
            List<Relation> tmpRelations = new List<Relation>();
            List<RelationTable> tmpRelationTables = new List<RelationTable>();
            // Bases are merged by name, so two Base objects with the same name become one.
            foreach (string name in GetBases().Select(b => b.Name).Distinct())
            {
                tmpBases.Add(new Base(name));
            }
            foreach (Table tbl in GetTables())
            {
                if (tbl is TableLinked)
                {
                    // Linked tables keep their DbLink; the base is found by Equals among the new
                    // bases, and null results when none matches.
                    tmpTables.Add(new TableLinked(tbl.Name, tbl.Alias, tbl.Base != null ? tmpBases.Where(b => b.Equals(tbl.Base)).FirstOrDefault() : null, (tbl as TableLinked).DbLink));
                }
                else
                {
                    tmpTables.Add(new Table(tbl.Name, tbl.Alias, tbl.Base != null ? tmpBases.Where(b => b.Equals(tbl.Base)).FirstOrDefault() : null));
                }
                // Only IsResultSet and IsView are carried over from each table.
                tmpTables.Last().IsResultSet = tbl.IsResultSet;
                tmpTables.Last().IsView = tbl.IsView;
            }
            foreach (Column col in GetColumns())
            {
                // Columns are rebuilt from Name and Table only, so other column properties such as
                // Position are not copied.
                tmpColumns.Add(new Column(col.Name, col.Table != null ? tmpTables.Where(t => t.Equals(col.Table)).FirstOrDefault() : null));
            }
            foreach (Relation r in Relations)
            {
                // Each relation end is swapped for the equal rebuilt column, and FirstOrDefault
                // yields null when none is equal.
                tmpRelations.Add(new Relation(tmpColumns.Where(col => col.Equals(r.Target)).FirstOrDefault(), tmpColumns.Where(col => col.Equals(r.Source)).FirstOrDefault()));
            }
            foreach (RelationTable r in RelationTables)
            {
                tmpRelationTables.Add(new RelationTable(tmpTables.Where(tbl => tbl.Equals(r.Target)).FirstOrDefault(), tmpTables.Where(tbl => tbl.Equals(r.Source)).FirstOrDefault()));
            }
            // The fresh lists replace the old ones, so earlier references into the model no longer
            // match it.
            lstBases = tmpBases;
            lstTables = tmpTables;
            lstColumns = tmpColumns;
            lstRelations = tmpRelations;
            _lstRelationTables = tmpRelationTables;

            if (lstTables.Count == 0 && lstRelations.Count == 0)
            {
                FindTableWithRegex();
            }
        }

        /// <summary>
        /// Removes data-flow relations that lineage does not contain when a lineage relation with
        /// the same source already leads to a named, non-constant target, so lineage's mapping of
        /// that source wins.
        /// </summary>
        private void AppendRelation(DataLineage.DataLineageParser dataLineageParser, DataFlowParser dataFlowParser)
        {
            List<Relation> lstRelationFlowMap = new List<Relation>();

            try
            {
                // Relations with a constant source, or a source table that is a result-set column,
                // are never removed.
                foreach (Relation relationDataMap in this.Relations.Where(e => !e.Source.IsConstant && !e.Source.Table.IsResultSetColumn()))
                {
                    if (dataFlowParser.Relations.Contains(relationDataMap) && 
                        Relations.Where(dlRelation => dataLineageParser.Relations.Contains(dlRelation) && 
                                                      dlRelation.Source.Equals(relationDataMap.Source) &&
                                                      !dlRelation.Target.IsSqlStar && !dlRelation.Target.IsConstant).Any()
                        && !dataLineageParser.Relations.Contains(relationDataMap))
                    {
                        lstRelationFlowMap.Add(relationDataMap);
                    }
                }

            }
            catch (System.Exception)
            {

            }

            // Removal happens after the scan because the scan enumerates the same relations.
            foreach (Relation relationNotExist in lstRelationFlowMap)
            {
                lstRelations.Remove(relationNotExist);
            }
        }

        /// <summary>
        /// Regex fallback for statements the parsers could not map. It tries the Teradata "DELETE x
        /// FROM" form first, then six table-level command patterns, and adds a table-to-table
        /// relation for a match.
        /// </summary>
        private void FindTableWithRegex()
        {
            // Teradata DELETE with FROM gets its own data-flow based handling; any failure there
            // falls through to the generic patterns.
            if (this.Vendor == EDbVendorEnum.TeraData && SqlContentExtension.IsDelete(SqlAfterModif))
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
            
            Dictionary<String, Regex> lstCommandForTableTable = new Dictionary<string, Regex>();
            // Case-insensitive via (?i); "RENAME TABLE OLD_T TO NEW_T" gives source OLD_T and
            // target NEW_T, so NEW_T.* is fed by OLD_T.*.
            lstCommandForTableTable.Add("RENAME", new Regex(@"(?i)(?<commande>RENAME\s+(TABLE|VIEW|)\s*(?<source>[\w\.]*))\s+(AS|TO)\s+(?<target>[\w\.]*)(;|)"));
            lstCommandForTableTable.Add("ALTER", new Regex(@"(?i)(?<commande>(ALTER)\s+(TABLE|VIEW|)\s*(?<source>[\w\.]*))\s+(RENAME)\s+(?<target>[\w\.]*)(;|)"));
            // DROP, TRUNCATE and DELETE capture one name as both source and target group; only
            // target is used, so these add a target with no source.
            lstCommandForTableTable.Add("DROP", new Regex(@"(?i)(?<commande>(DROP)\s+(TABLE|VIEW|)\s*(?<source>(?<target>[\w\.]*)))(;|)"));
            lstCommandForTableTable.Add("TRUNCATE", new Regex(@"(?i)(?<commande>(TRUNCATE)\s+(TABLE|)\s*(?<source>(?<target>[\w\.]*)))(;|)"));
            lstCommandForTableTable.Add("DELETE", new Regex(@"(?i)(?<commande>(DELETE)\s+(FROM|)\s*(?<source>(?<target>[\w\.]*)))(;|)"));
            lstCommandForTableTable.Add("ALTERCOLUMN", new Regex(@"(?i)(?<commande>(ALTER)\s+(TABLE|VIEW|)\s*(?<target>[\w\.]*))\s+((ADD|MODIFY) COLUMN)\s+"));
            // Every pattern is tried, but AddRelationTableTable does nothing once any table link
            // exists, so only the first successful add takes effect.
            foreach (KeyValuePair<string, Regex> regex in lstCommandForTableTable)
            {
                Match match = regex.Value.Match(SqlAfterModif);
                if (match.Success)
                {
                    if (regex.Key == "RENAME" | regex.Key == "ALTER")
                    {
                        AddRelationTableTable(match.Groups["source"].Value, match.Groups["target"].Value);
                    }
                    else
                    {
                        AddRelationTableTable(null, match.Groups["target"].Value);
                    }
                }
            }
        }

        /// <summary>
        /// For Teradata "DELETE x FROM tables" statements, reparses the text as a SELECT to learn
        /// its tables, then links the table matching x to every non-result-set table. Returns true
        /// only when such links were made.
        /// </summary>
        private bool FindTableInTeraDataDeleteWithFrom()
        {
            
            Match match = (new Regex(@"(?i)DELETE\s+(?<target>[\w\.]*)\s+FROM")).Match(SqlAfterModif);
            if (match.Success)
            {
                try
                {
                    DataFlowParser dataFlowParser = new DataFlowParser();
                    // Drops the first six characters and prepends SELECT, so the text must begin
                    // with DELETE: "DELETE t FROM a t, b" becomes "SELECT  t FROM a t, b".
                    dataFlowParser.ParseSqlRequest("SELECT " + SqlAfterModif.Substring(6), Vendor, true, false, false);
                    // x may be an alias, a table name or a full name, compared case-insensitively;
                    // the first match gives the target's full name.
                    var targetName = dataFlowParser.Tables.Where(t => (t.Alias != null && t.Alias.Equals(match.Groups["target"].Value, StringComparison.InvariantCultureIgnoreCase)) ||
                                                                        t.Name.Equals(match.Groups["target"].Value, StringComparison.InvariantCultureIgnoreCase) ||
                                                                        t.FullName().Equals(match.Groups["target"].Value, StringComparison.InvariantCultureIgnoreCase)).Select(t => t.FullName()).FirstOrDefault();
                    if (!string.IsNullOrEmpty(targetName))
                    {
                        var target = GenerateTableByName(targetName, true);
                        foreach (var table in dataFlowParser.Tables)
                        {
                            if (!table.IsResultSet)
                            {
                                // The target is linked to every non-result-set table found, itself
                                // included when it is one of them.
                                _lstRelationTables.Add(new RelationTable(target, GenerateTableByName(table.FullName(), true)));
                            }
                        }
                        return true;
                    }
                }
                catch (SystemException e)
                {
                    // Only SystemException is caught here; other exceptions reach the catch in
                    // FindTableWithRegex.
                    Logger.Error<SystemException>("error syntax in request", e);
                }
            }
             
            return false;
        }

        /// <summary>
        /// Adds a relation from the source table's star column to the target table's star column,
        /// plus the matching table link, only when no table link exists yet. Returns false when it
        /// adds nothing.
        /// </summary>
        private bool AddRelationTableTable(string source, string target)
        {
            if (RelationTables.Any())
            {
                return false;
            }
            Column colSource = null;
            Column colTarget = null;
            Table tblSource = null;
            Table tblTarget = null;

            tblTarget = GenerateTableByName(target,true);
            
            
            // An existing star column for the table is reused; otherwise a new one is created and
            // added to the columns.
            colTarget = Columns.Where(c => c.IsSqlStar && c.Table.Equals(tblTarget)).FirstOrDefault();
            if (colTarget == null)
            {
                colTarget = new Column("*", tblTarget);
                lstColumns.Add(colTarget);
            }
            
            
                       
            if (!string.IsNullOrEmpty(source))
            {
                
                tblSource = GenerateTableByName(source, true);
                
                
                colSource = Columns.Where(c => c.IsSqlStar && c.Table.Equals(tblSource)).FirstOrDefault();
                if (colSource == null)
                {
                    colSource = new Column("*", tblSource);
                    lstColumns.Add(colSource);
                }
            }
            
            // The source column and table stay null for single-table commands such as DROP or
            // TRUNCATE.
            lstRelations.Add(new Relation(colTarget, colSource));
            _lstRelationTables.Add(new RelationTable(tblTarget, tblSource));
            return true;
        }

        /// <summary>
        /// When enabled, rebuilds the model from the lineage parser alone on the raw SqlContent and
        /// returns true. Returns false when disabled or when lineage parsing or the rebuild throws.
        /// </summary>
        private bool DegradedModeOperation()
        {
            if (!_degradedModeEnable)
            {
                return false;
            }
            try
            {
                // Uses the raw content rather than the cleaned text, and passes the Log flag to
                // the lineage parser.
                using (DataLineage.DataLineageParser dataLineageParser = new DataLineage.DataLineageParser(SqlContent, Vendor, Log))
                {
                    if (dataLineageParser != null)
                    {
                        
                        // All relations are replaced by lineage's, then AppendTableForRelation
                        // rebuilds bases, tables, columns and links around them.
                        lstRelations = dataLineageParser.Relations.ToList();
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
        #region Properties
        /// <summary>
        /// Returns the class's own links once a parse entry point has created them; before that it
        /// returns a copy of the base class links.
        /// </summary>
        public IEnumerable<RelationTable> RelationTables
        {
            get
            {
                if (_lstRelationTables == null)
                {
                    return base.RelationTables.ToList();
                }
                return _lstRelationTables;
            }
        }

        /// <summary>
        /// Table of the first relation's target, or null when Relations is empty; it is recomputed
        /// on every read.
        /// </summary>
        private Table GetTarget
        {
            get { return Relations.Select(r => r.Target.Table).FirstOrDefault(); }
        }
        #endregion

        #region method

        /// <summary>
        /// Lists the target table's distinct columns first, then appends every other non-null
        /// column of the model not already listed; the result is empty when there is no target and
        /// no columns.
        /// </summary>
        public List<Column> GetAllColumn()
        {
            IEnumerable<Column> columns = GetColumns();
            var lstColumnWithSource = GetTarget?.TblCols.Distinct().ToList() ?? new List<Column>();
            foreach (var column in columns)
            {
                if (column != null && !lstColumnWithSource.Contains(column))
                {
                    lstColumnWithSource.Add(column);
                }
            }
            return lstColumnWithSource;
        }
        /// <summary>
        /// Combines the listed bases with those reachable from table links and relations, then
        /// deduplicates by equality.
        /// </summary>
        private IEnumerable<Base> GetBases()
        {
            List<Base> bases = new List<Base>();
            bases.AddRange(Bases);
            bases.AddRange(RelationTables.GetBases());
            bases.AddRange(Relations.GetBases());
            return bases.Distinct().ToList();
        }

        /// <summary>
        /// Same merge for tables: listed tables, tables from links, and tables from relations,
        /// deduplicated.
        /// </summary>
        private IEnumerable<Table> GetTables()
        {
            List<Table> tables = new List<Table>();
            tables.AddRange(Tables);
            tables.AddRange(RelationTables.GetTables());
            tables.AddRange(Relations.GetTables());
            return tables.Distinct().ToList();
        }

        /// <summary>
        /// Same merge for columns, so columns known only through relations or links are included.
        /// </summary>
        private IEnumerable<Column> GetColumns()
        {
            List<Column> columns = new List<Column>();
            columns.AddRange(Columns);
            columns.AddRange(RelationTables.GetColumns());
            columns.AddRange(Relations.GetColumns());
            return columns.Distinct().ToList();
        } 
        #endregion
    }
}
