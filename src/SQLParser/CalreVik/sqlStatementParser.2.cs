using System.Linq;
using System.Text.RegularExpressions;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using SQLParser.Model;
using gudusoft.gsqlparser;
using gudusoft.gsqlparser.nodes;
using gudusoft.gsqlparser.stmt;
using gudusoft.gsqlparser.stmt.mssql;
using System;
using System.Collections;
using System.Collections.Generic;
using NLog;
using gudusoft.gsqlparser.stmt.teradata;

namespace SQLParser.CalreVik{
    /// <summary>
    /// Collects read and write sets for the SQL given to the constructor. Results build up across
    /// calls to AnalyzeStatement, so a second call on the same instance adds to what the first call
    /// found.
    /// </summary>
    public class sqlStatementParser
    {

         /// <summary>
        /// Database engine used for parsing
        /// </summary>
        private readonly TGSqlParser _sqlParser;

        private string _ideMeta;

        private string _typeMeta;

        /// <summary>
        /// List of  columns used in a statement
        /// </summary>
        private readonly HashSet<string> _srcColumns = new HashSet<string>();

        /// <summary>
        /// List of  tables used in a statement
        /// </summary>
        private readonly HashSet<string> _srcTables = new HashSet<string>();

        /// <summary>
        /// Table and Owner used in a statement
        /// </summary>
        private readonly Dictionary<string, string> _srcOwnerTables = new Dictionary<string, string>();

        /// <summary>
        /// Alias and Table for a table choosen in a statement
        /// </summary>
        private Dictionary<string, string> _srcAliasTables = new Dictionary<string, string>();

        /// <summary>
        /// List of target tables and associated columns in the statement
        /// </summary>
        private readonly Dictionary<string, List<String>> _tgtTblCol = new Dictionary<string, List<String>>();

        /// <summary>
        /// List of stored procedures and functions called from the statement
        /// </summary>
        private readonly List<StoredProcedureElement> _storedProcedureOrFunction = new List<StoredProcedureElement>();

        /// <summary>
        /// Database Type found which is used to validate the statement
        /// </summary>
        private string BddTypeParser { get; set; }

        /// <summary>
        /// Retrieve the list of Columns from a statement defined on the instantiation of the current class
        /// </summary>
        public List<Column> GetTeradataListOfColumns => ListOfColumnsObject;

        /// <summary>
        /// Retrieve the list of Tables from a statement defined on the instantiation of the current class
        /// </summary>
        public List<Table> GetTeradataListOfTables => ListOfTablesObject;

        /// <summary>
        /// Retrieve the list of Databases from a statement defined on the instantiation of the current class
        /// </summary>
        public List<SQLParser.Model.Base> GetTeradataListOfDatabases => ListOfDatabasesObject;

        /// <summary>
        /// Field Level of the current statement when we used the Teradata engine
        /// </summary>
        private int FieldTeradataLevel{ get;  set; }

        private List<SQLParser.Model.Base> ListOfDatabasesObject{ get;  set; } = new List<SQLParser.Model.Base>();

        private List<SQLParser.Model.Table> ListOfTablesObject{ get;  set; } = new List<SQLParser.Model.Table>();

        private List<SQLParser.Model.Column> ListOfColumnsObject{ get;  set; } = new List<SQLParser.Model.Column>();

        /// <summary>
        /// Dictionnary where we can have a Key/Value. You choose the Key and the value in the source code defined on the instantiation
        /// </summary>
        private Dictionary<string, string> dictionnaryColumnsWithAlias = new Dictionary<string, string>();

        /// <summary>
        /// Retrieve the list of  columns used in a statement defined on the instantiation
        /// </summary>
        public List<string> SourceColumns
        {
            get
            {
                   // The size works out to Count, since -1 + 1 cancels. For three distinct columns
                   // this gives a three-slot array, and an empty set gives a zero-length list.
                   string[] localSrcColumns =  new string[_srcColumns.Count -1 + 1];
                _srcColumns.CopyTo(localSrcColumns);
                return new List<string>(localSrcColumns);        
            } 
        }
        
        /// <summary>
        /// Retrieve the list of tables used in a statement defined on the instantiation
        /// </summary>
        public List<string> SourceTables
        {
            get 
            {
                    // The array length equals the set's Count. The copy is returned so callers can
                    // change it without touching _srcTables.
                    string[] localSrcTables = new string[_srcTables.Count -1 + 1];
                _srcTables.CopyTo(localSrcTables);
                    return new List<string>(localSrcTables);
            }
        }
        
        /// <summary>
        /// Retrieve the list of tables used in a statement defined on the instantiation without the alias
        /// </summary>
        public List<string> SourceTablesWithoutAlias
        {
            get
            {
                    List<string> lstSourceTablesWithoutAlias = new List<string>();
                
                    // A name is left out when it is also a key in the alias map. An alias that
                    // also appears as a source table is therefore treated as an alias and filtered
                    // here.
                    foreach (var sourceTable in SourceTables)
                        if (!string.IsNullOrEmpty(sourceTable) && !_srcAliasTables.ContainsKey(sourceTable))
                        {
                            lstSourceTablesWithoutAlias.Add(sourceTable);
                        }
                    
                    return lstSourceTablesWithoutAlias;
            }
        }


        /// <summary>
        /// Retrieve the table owner of the table name in parameter
        /// </summary>
        /// <param name="TableName">Table Name</param>
        /// <returns>The Owner of the table</returns>
        public string SourceOwnerTables(string TableName)
        {
            // Keys are table names exactly as the parser gave them, with no schema prefix. The
            // match is case-sensitive, and an unknown name returns an empty string rather than
            // null.
            if (_srcOwnerTables.ContainsKey(TableName))
            {
                return _srcOwnerTables[TableName];
            }

            return "";
        }

        /// <summary>
        /// Looks up the table recorded for an alias, by case-sensitive match. Returns an empty
        /// string when the alias was never seen.
        /// </summary>
        public string SourceAliasTables(string AliasName)
        {
            if (_srcAliasTables.ContainsKey(AliasName))
            {
                return _srcAliasTables[AliasName];
            }

            return "";
        }

        /// <summary>
        /// Get the list of target tables and columns in an hashtable defined on the instantiation
        /// </summary>
        public Dictionary<string, List<string>> TargetTablesAndColumns => _tgtTblCol;

        /// <summary>
        /// Set the IDE meta name
        /// </summary>
        public string IdeMeta { set => _ideMeta = value; }

        /// <summary>
        /// Set the type meta name
        /// </summary>
        public string TypeMeta { set => _typeMeta = value; }


        /// <summary>
        /// ColumnsWithAlias processed through a dictionnary
        /// </summary>
        public Dictionary<string, string> ColumnsWithAlias
        {
            get => dictionnaryColumnsWithAlias;
            set => dictionnaryColumnsWithAlias = value;
        }


        /// <summary>
        /// Only stores the text and the vendor; nothing is parsed until AnalyzeStatement is called.
        /// </summary>
        public sqlStatementParser(string stmt, EDbVendor bddType)
        {
            _sqlParser = new TGSqlParser(bddType) {sqltext = stmt};
        }

        /// <summary>
        /// GetCommonTableExpression
        /// </summary>
        /// <param name="commonTableExpressions"></param>
        /// <param name="dictOfAlias"></param>
        public void GetCommonTableExpression(TCTE commonTableExpressions, ref Dictionary<string, string> dictOfAlias, TGSqlParser parserSQL)
        {
        }

        /// <summary>
        /// Get the list of table used in a statement defined on the instantiation filtred by an owner name
        /// </summary>
        /// <param name="tableOwner"></param>
        /// <returns></returns>
        public List<string> GetTablesFiltredByOwner(string tableOwner)
        {
            List<string> lstOwner = new List<string>();
            foreach (var item in _srcOwnerTables)
            {
                // An owner is stored as the table's PrefixSchema, which may be null or empty for
                // names with no prefix. Only exact, case-sensitive matches are returned.
                if (item.Value == tableOwner)
                {
                    lstOwner.Add(item.Key);
                }
            }
            
            return lstOwner;
        }


        /// <summary>
        /// Get the list of stored procedures and functions called from the statement
        /// </summary>
        public List<StoredProcedureElement> GetStoredProcedure()
        {
            return _storedProcedureOrFunction;
        }
        
        


        /// <summary>
        /// GetCommonTableExpression - STATIC method
        /// </summary>
        /// <param name="commonTableExpressions"></param>
        /// <param name="hashTableOfAlias"></param>
        public static void GetCommonTableExpression(TCTE commonTableExpressions, ref Hashtable hashTableOfAlias)
        {
        }

        /// <summary>
        /// Parses the text and then flattens nested statements depth-first, so that each block body
        /// is analysed as its own statement. Parents are analysed before their children.
        /// </summary>
        public void AnalyzeStatement()
        {
            _sqlParser.parse();
            // Set before the error check, so the level is reset even when parsing fails.
            FieldTeradataLevel = -1;
            // Any syntax error makes the whole batch yield nothing. Collections already filled by
            // earlier calls are kept as they were.
            if (_sqlParser.ErrorCount != 0) return;
            var iterateStatementList = new List<TCustomSqlStatement>();
            foreach (var stmt in _sqlParser.sqlstatements)
                IterateStmt((TCustomSqlStatement)stmt, ref iterateStatementList);

            foreach (var stmt in iterateStatementList)
                AnalyseCustomSQLStatement(stmt);
        }

        private void AnalyseCustomSQLStatement(TCustomSqlStatement sqlStatement)
        {
            if (sqlStatement.CteList != null)
            {
                foreach (TCTE item in sqlStatement.CteList)
                {
                    // The CTE hooks run before the statement itself is dispatched, so CTE names
                    // reach the alias map first.
                    GetCommonTableExpression(item, ref _srcAliasTables, _sqlParser);
                }
            }

            // Statement types that have no case here are ignored without any error.
            switch (sqlStatement)
            {
                case TInsertSqlStatement stmt:
                    AnalyzeInsert(stmt);
                    break;
                case TSelectSqlStatement stmt:
                    AnalyzeSelect(stmt);
                    break;
                case TUpdateSqlStatement stmt:
                    AnalyzeUpdate(stmt);
                    break;
                case TDeleteSqlStatement stmt:
                    AnalyzeDelete(stmt);
                    break;
                case TMssqlExecute mssqlExecute:
                    AnalyzeMSsqlExecTable(mssqlExecute);
                    break;
            }
        }

        private void AnalyzeSelect(TSelectSqlStatement stmt)
        {
            if (stmt.ResultColumnList != null)
            {
                foreach (TResultColumn colonne in stmt.ResultColumnList)
                {
                    // Result columns whose text contains SELECT, such as scalar subqueries, are
                    // skipped. The check is a substring test, so a column named e.g. SELECTED is
                    // skipped too.
                    if (!colonne.ColumnNameOnly.ToUpper().Contains("SELECT")) _srcColumns.Add(colonne.ColumnNameOnly);
                }
            }

            foreach (TTable t in stmt.tables)
            {
                if (t != null)
                {
                    // For a linked table, the name and schema of the linked target are recorded
                    // instead of the reference itself.
                    var table = t.LinkTable ?? t;
                    var tableName = table.TableName?.String;
                    // A table already in _srcTables is skipped entirely. Its alias is then only
                    // recorded the first time the table appears, so a second alias for the same
                    // table is lost.
                    if (!string.IsNullOrEmpty(tableName) && !tableName.ToUpper().Contains("SELECT") &&
                        !_srcTables.Contains(tableName))
                    {
                        _srcTables.Add(tableName);
                        if (!_srcOwnerTables.ContainsKey(tableName)) _srcOwnerTables.Add(tableName, table.PrefixSchema);

                        if (!string.IsNullOrEmpty(table.AliasName) &&
                            !_srcAliasTables.ContainsKey(table.AliasName)) _srcAliasTables.Add(table.AliasName, tableName);
                    }
                }
            }

            AnalyzeWhereClause(stmt.WhereClause);
        }

        /// <summary>
        /// Groups tables under databases by the part before the dot, and columns under tables by
        /// their middle or first part. A name with any other number of parts goes under the UNKNOWM
        /// bucket.
        /// </summary>
        private void FillDataBaseHierarchy()
        {
            string[] objectSplit = null;
            string databaseName = string.Empty;
            string tableName = string.Empty;

            // Check if we have tables
            if (ListOfTablesObject.Any())
            {
                foreach (Table t in ListOfTablesObject)
                {
                    // "db.tbl" gives database "db". A bare "tbl", or a three-part name, goes under
                    // UNKNOWM.
                    objectSplit = t.Name.Split('.');
                    // we chek if we have Database name
                    if (objectSplit.Count() == 2)
                    {
                        databaseName = objectSplit[0];
                    }
                    else
                    {
                        databaseName = "UNKNOWM";
                    }

                    // we retrieve the current database by it name
                    Base database = ListOfDatabasesObject.FirstOrDefault(p => p.Name == databaseName);
                    // We check if the base exists
                    bool exists = (database != null);
                    //  create the base if it does not exist
                    if (database == null)
                    {
                        database = new Base(databaseName);
                    }

                    // we add the current table to the database
                    database.AddTable(t);

                    // Update the base if already exists
                    if (exists)
                    {
                        // Base is found by reference, so AddTable has already changed the stored
                        // object. Writing it back to the same index has no further effect.
                        ListOfDatabasesObject[ListOfDatabasesObject.IndexOf(database)] = database;
                    }
                    else
                    {
                        // Add the database to the list of databases
                        ListOfDatabasesObject.Add(database);
                    }
                }
            }

            // Check if we have columns
            if (ListOfColumnsObject.Any())
            {
                foreach (Column c in ListOfColumnsObject)
                {
                    objectSplit = c.Name.Split('.');

                    // we chek if we have Table name
                    if (objectSplit.Count() == 3)
                    {
                        // "db.tbl.col" gives table "tbl", and "tbl.col" gives "tbl". The lookup
                        // matches either an alias or a full name.
                        tableName = objectSplit[1];
                    }
                    else if (objectSplit.Count() == 2)
                    {
                        tableName = objectSplit[0];
                    }
                    else
                    {
                        tableName = "UNKNOWM";
                    }

                    // we retrieve the current table by its alias or name
                    Table t = ListOfTablesObject.FirstOrDefault(p => p.Alias == tableName || p.Name == tableName);
                    // We check if the table exists
                    bool exists = (t != null);
                    //  create the table if it does not exist
                    if (t == null)
                    {
                        t = new Table(tableName);
                    }

                    // we add the current column to the table
                    t.AddColumn(c);

                    // Update the table if already exists
                    if (exists)
                    {
                        // Same as for databases: the found table is the object held in the list,
                        // and this write does not change it.
                        ListOfTablesObject[ListOfTablesObject.IndexOf(t)] = t;
                    }
                    else
                    {
                        // Add the table to the list of tables
                        ListOfTablesObject.Add(t);
                    }
                }
            }
        }

        /// <summary>
        /// Add a table to the list of tables
        /// </summary>
        /// <param name="tableViewSynName">Table Name</param>
        /// <param name="tableViewSynAlias">Table Alias</param>
        private void AddTableViewSynToList(string tableViewSynName, string tableViewSynAlias)
        {
            var table = new Table(tableViewSynName, tableViewSynAlias);

            // append the table element to the table list
            ListOfTablesObject.Add(table);
        }


        /// <summary>
        /// Add a column to the list of columns
        /// </summary>
        /// <param name="columnName">Column Name</param>
        private void AddColumnToList(string columnName, string columnAlias, int fieldLevel)
        {
            var column = new Column(columnName);
            ListOfColumnsObject.Add(column);
        }

        /// <summary>
        /// Get the name to the column
        /// </summary>
        /// <param name="columnFieldName"></param>
        /// <returns></returns>
        private string GetColumnName(string columnFieldName)
        {
            // "t.col" gives "col" and "db.t.col" gives "col". A bare name, or four or more parts,
            // gives an empty string.
            string[] tabColumnFieldName = columnFieldName.Split('.');
            if (tabColumnFieldName.Count() == 2)
            {
                return tabColumnFieldName[1];
            }
            else if (tabColumnFieldName.Count() == 3)
            {
                return tabColumnFieldName[2];
            }
            else
            {
                return string.Empty;
            }
        }

        private void AnalyzeDelete(TDeleteSqlStatement stmt)
        {
            // Unlike insert and update, a missing table name is tolerated here. In that case the
            // where clause is not analysed and no target is recorded.
            var table = stmt.TargetTable.LinkTable ?? stmt.TargetTable;
            var tableName = table.TableName?.String;
            if (!string.IsNullOrEmpty(tableName))
            {
                if (!string.IsNullOrEmpty(table.AliasName))
                {
                    if (!_srcAliasTables.ContainsKey(table.AliasName)) _srcAliasTables.Add(table.AliasName, tableName);
                }
                else
                {
                    // With no alias on the target, the name is checked against the aliases of the
                    // other tables. This resolves DELETE a FROM t a to the real table name.
                    for (int i = 0; i < stmt.tables.Count; i++)
                    {
                        if (stmt.tables[i].AliasName == tableName)
                        {
                            tableName = stmt.tables[i].Name;
                        }
                    }
                }

                if (!_tgtTblCol.ContainsKey(tableName)) _tgtTblCol.Add(tableName, new List<string>());

                AnalyzeWhereClause(stmt.WhereClause);
            }

            // Every table in the statement, the target included, is also recorded as a source.
            for (int i = 0; i < stmt.tables.Count; i++)
            {
                if (!_srcTables.Contains(stmt.tables[i].Name))
                {
                    _srcTables.Add(stmt.tables[i].Name);
                }
            }
        }

        private void AnalyzeInsert(TInsertSqlStatement stmt)
        {
            var table = stmt.TargetTable.LinkTable ?? stmt.TargetTable;
            // There is no null check on TableName, unlike the select and delete paths.
            var tableName = table.TableName.String;
            if (!_tgtTblCol.ContainsKey(tableName)) _tgtTblCol.Add(tableName, new List<string>());

            if (stmt.ResultColumnList != null)
            {
                foreach (TResultColumn column in stmt.ResultColumnList)
                {
                    // The raw expression text is stored, which may carry a qualifier such as
                    // "t.col". Repeated columns are added again, since the list does not dedupe.
                    _tgtTblCol[tableName].Add(column.Expr.String);
                }
            }
        }

        private void AnalyzeUpdate(TUpdateSqlStatement stmt)
        {
            var table = stmt.TargetTable.LinkTable ?? stmt.TargetTable;
            var tableName = table.TableName.String;
            if (!string.IsNullOrEmpty(table.PrefixSchema))
            {
                // Target keys become "schema.table" here, while insert and delete use the bare
                // name. The same table can therefore appear under two keys.
                tableName = table.PrefixSchema + "." + tableName;
            }

            if (!_tgtTblCol.ContainsKey(tableName))
                _tgtTblCol.Add(tableName, new List<string>());
            foreach (TResultColumn resultColumn in stmt.ResultColumnList)
            {
                // Takes the left side of each SET assignment, which is the column written to.
                _tgtTblCol[tableName].Add(resultColumn.Expr.LeftOperand.String);
            }

            AnalyzeWhereClause(stmt.WhereClause);
        }

        private void AnalyzeAlterTable(TAlterTableStatement stmt)
        {
            
        }

        private void AnalyzeWhereClause(TWhereClause whereClause)
        {

        }

        private void AnalyzeDropTable(TMssqlDropTable stmt)
        {

        }

        private void AnalyzeCreateTable(TCreateTableSqlStatement stmt)
        {
        }

        

        private static void IterateStmt(TCustomSqlStatement stmt, ref List<TCustomSqlStatement> statementList)
        {
            // The null check protects only the Add. The loop below still reads stmt.Statements.
            if (stmt != null) statementList.Add(stmt);

            foreach (var objStmt in stmt.Statements)
                if (objStmt is TCustomSqlStatement childStmt)
                    IterateStmt(childStmt, ref statementList);
        }

        private void AnalyzeMSsqlExecTable(TMssqlExecute mssqlExecute)
        {
            
            // This tests the whole original SQL text, not the current statement. In a batch, the
            // RENAME branch applies only when the batch itself starts with RENAME TABLE.
            var ModuleOrigine = _sqlParser.sqltext;  

            // Case of a RENAME TABLE command
            if (ModuleOrigine.StartsWith("RENAME TABLE", StringComparison.OrdinalIgnoreCase))
            {
                // \s is part of both name classes, so captured names can carry leading or trailing
                // spaces. A target key already present in _tgtTblCol is kept as it is.
                string StringPattern = @"RENAME TABLE (?<SRC_TBL>[\s\w\.]*) AS (?<TGT_TBL>[\s\w\.]*)";
                var matchModule = Regex.Match(ModuleOrigine, StringPattern, RegexOptions.IgnoreCase);
                if(matchModule.Success)
                {
                    _srcTables.Add(matchModule.Groups["SRC_TBL"].Captures[0].Value);
                    if (!_tgtTblCol.ContainsKey(matchModule.Groups["TGT_TBL"].Captures[0].Value))
                        _tgtTblCol.Add(matchModule.Groups["TGT_TBL"].Captures[0].Value, new List<string>());
                }
            }
            else
            {
                TObjectName objectName = mssqlExecute.ModuleName;

                if (objectName != null)
                {
                    DatabaseElement database = new DatabaseElement() { Technology = "Sql Server" };
                    SchemaElement schema = new SchemaElement()
                    {
                        Name = objectName.SchemaString,
                        Database = database
                    };

                    // Only procedures are recorded, even though the field allows for functions as
                    // well. A procedure with no schema defaults to dbo.
                    if (objectName.DbObjectType.ToString() == "procedure")
                    {
                        if (string.IsNullOrEmpty(schema.Name))
                        {
                            schema.Name = "dbo";
                        }

                        StoredProcedureElement storedProcedureFound = new StoredProcedureElement()
                        {
                            Schema = schema,
                            Name = objectName.TableString
                        };

                        _storedProcedureOrFunction.Add(storedProcedureFound);
                    }
                }
            }

        }
        
        /// <summary>
        /// "db.sch.tbl" gives "tbl". A name with no dot comes back unchanged.
        /// </summary>
        internal static string GetTableNameInString(string stringWithPoint)
        {
            string tableName = string.Empty;
            if (stringWithPoint.Contains("."))
            {
                string[] array = stringWithPoint.Split('.');
                tableName = array[array.Length - 1];
            }
            else
            {
                tableName = stringWithPoint;
            }

            return tableName;
        }
        
        /// <summary>
        /// "db.sch.tbl" gives "db", the first segment, not the one just before the table. A name
        /// with no dot comes back unchanged.
        /// </summary>
        internal static string GetTableOwnerInString(string stringWithPoint)
        {
            string tableName = string.Empty;
            if (stringWithPoint.Contains("."))
            {
                string[] array = stringWithPoint.Split('.');
                tableName = array[0];
            }
            else
            {
                tableName = stringWithPoint;
            }

            return tableName;
        }
    }
}
