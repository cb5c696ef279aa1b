/*
 * Parses one SQL text with the GSP parser and collects, across every statement and nested
 * statement in it, the tables, columns, owners and aliases that are read, and the tables and
 * columns that are written. The constructor only stores the text, and the collections stay empty
 * until AnalyzeStatement runs. AnalyzeStatement parses the text, flattens the statement tree
 * parent-first, then sends each statement by type to an Analyze method, and those methods all add
 * to the same sets and dictionaries. The public getters read those collections, which nothing here
 * clears, so a second AnalyzeStatement call adds to the first results.
 */
using System.Collections;
using System.Text.RegularExpressions;
using gudusoft.gsqlparser;
using gudusoft.gsqlparser.nodes;
using gudusoft.gsqlparser.stmt;
using gudusoft.gsqlparser.stmt.mssql;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using SQLParser.Model;

namespace SQLParser.CalreVik;

public class sqlStatementParser
{
    private readonly TGSqlParser _sqlParser;

    /// <summary>
    /// Column names read by SELECT statements; as a set it keeps a name seen twice only once.
    /// </summary>
    private HashSet<string> _srcColumns = new HashSet<string>();
    private HashSet<string> _srcTables = new HashSet<string>();
    /// <summary>
    /// Maps a table name to the schema prefix seen with it on its first SELECT occurrence; only
    /// AnalyzeSelect writes it.
    /// </summary>
    private Dictionary<string, string> _srcOwnerTables = new Dictionary<string, string>();
    /// <summary>
    /// Maps an alias to a table name; the first mapping for an alias wins, because later adds are
    /// skipped when the key already exists.
    /// </summary>
    private Dictionary<string, string> _srcAliasTables = new Dictionary<string, string>();

    private string _ideMeta;
    private string _typeMeta;
    private string BddTypeParser { get; set; }
    
    /// <summary>
    /// These three lists are written only by AddTableViewSynToList, AddColumnToList and
    /// FillDataBaseHierarchy; the Analyze methods do not touch them.
    /// </summary>
    private List<Base>? ListOfDatabasesObject { get; set; } = new List<Base>();
    private List<Table>? ListOfTablesObject { get; set; } = new List<Table>();
    private List<Column>? ListOfColumnsObject { get; set; } = new List<Column>();

    public List<Column>? GetTeradataListOfColumns { get { return ListOfColumnsObject; } }

    public List<Table>? GetTeradataListOfTables { get { return ListOfTablesObject; } }

    public List<Base>? GetTeradataListOfDatabases { get { return ListOfDatabasesObject; } }

    /// <summary>
    /// Set to -1 at the start of each AnalyzeStatement call, before the parse error check.
    /// </summary>
    private int FieldTeradataLevel { get; set; }

    public List<string> SourceColumns
    {
        get
        {
            // The array is sized to the set's count and CopyTo fills it, so the returned list is a
            // fresh copy and callers cannot change the set through it.
            string[] arr = new string[_srcColumns.Count - 1 + 1];
            _srcColumns.CopyTo(arr);
            return new List<string>(arr);
        }
    }

    public List<string> SourceTables
    {
        get
        {
            string[] arr = new string[_srcTables.Count - 1 + 1];
            _srcTables.CopyTo(arr);
            return new List<string>(arr);
        }
    }

    /// <summary>
    /// Keeps non-empty source table names that are not also a key of the alias map; for example,
    /// tables {orders, t} with alias t→orders give [orders].
    /// </summary>
    public List<string> SourceTablesWithoutAlias
    {
        get
        {
            List<string> srcTablesWithoutAliasList = new List<string>();
                
            foreach (var tableName in SourceTables)
            {
                if (!string.IsNullOrEmpty(tableName))
                {
                    if (!_srcAliasTables.ContainsKey(tableName))
                    {
                        srcTablesWithoutAliasList.Add(tableName);
                    }
                }
            }

            return srcTablesWithoutAliasList;
        }
    }

    /// <summary>
    /// Returns the schema recorded for the table on its first SELECT, or an empty string for a name
    /// never recorded; the recorded schema can itself be empty.
    /// </summary>
    public string SourceOwnerTables(string TableName)
    {
        if (_srcOwnerTables.ContainsKey(TableName))
        {
            return _srcOwnerTables[TableName];
        }

        return "";
    }

    /// <summary>
    /// Resolves an alias to its table name, or returns an empty string for an unknown alias.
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
    /// Returns the live dictionary, not a copy. INSERT and UPDATE list the column expressions they
    /// write under the target table, while DELETE and RENAME TABLE add the table with an empty
    /// list.
    /// </summary>
    public Dictionary<string, List<string>> TargetTablesAndColumns
    {
        get { return _tgtTblCol; }
    }

    /// <summary>
    /// Write-only; the stored value is not read anywhere in this class.
    /// </summary>
    public string IdeMeta
    {
        set { _ideMeta = value; }
    }

    public string TypeMeta
    {
        set { _typeMeta = value; }
    }

    /// <summary>
    /// The setter replaces the dictionary object itself, so later reads see the caller's instance.
    /// </summary>
    public Dictionary<string, string> ColumnsWithAlias 
    {
        get { return dictionnaryColumnsWithAlias; } 
        set { dictionnaryColumnsWithAlias = value; }
    }

    private Dictionary<string, List<string>> _tgtTblCol = new Dictionary<string, List<string>>();
    private List<StoredProcedureElement> _storedProcedureOrFunction = new();

    /// <summary>
    /// key is Alias, Value is TableName or Subquery
    /// </summary>
    private Dictionary<string, string> dictionnaryColumnsWithAlias = new Dictionary<string, string>();


    /// <summary>
    /// Only creates the vendor-specific parser and gives it the text; parsing waits until
    /// AnalyzeStatement.
    /// </summary>
    public sqlStatementParser(string stmt, gudusoft.gsqlparser.EDbVendor bddType)
    {
        _sqlParser = new TGSqlParser(bddType);
        _sqlParser.sqltext = stmt;
    }

    public void GetCommonTableExpression(TCTE commonTableExpressions, ref Dictionary<string, string> dictOfAlias,
        TGSqlParser parserSQL)
    {
    }

    /// <summary>
    /// Reverse lookup over the owner map using exact, case-sensitive equality; for example, owners
    /// {a→dbo, b→hr} with "dbo" give [a].
    /// </summary>
    public List<string> GetTablesFiltredByOwner(string tableOwner)
    {
        List<string> srcTablesWithoutAliasList = new List<string>();
                
        foreach (var table in _srcOwnerTables)
        {
            if (table.Value == tableOwner)
            {
                srcTablesWithoutAliasList.Add(table.Key);
            }
        }

        return srcTablesWithoutAliasList;
    }

    /// <summary>
    /// Returns the live list of procedures found in EXEC statements, with duplicates by name and
    /// schema already removed.
    /// </summary>
    public List<StoredProcedureElement> GetStoredProcedure()
    {
        return _storedProcedureOrFunction;
    }

    public static void GetCommonTableExpression(TCTE commonTableExpressions, ref Hashtable hashTableOfAlias)
    {
    }

    /// <summary>
    /// On any parse error it returns without changing any collection. Otherwise it flattens the
    /// whole statement tree first, so nested statements are analyzed in the same pass as top-level
    /// ones.
    /// </summary>
    public void AnalyzeStatement()
    {
        _sqlParser.parse();
        FieldTeradataLevel = -1;
        if (_sqlParser.getErrorCount() != 0) return;

        List<TCustomSqlStatement> statementList = new List<global::gudusoft.gsqlparser.TCustomSqlStatement>();
        // IterateStmt appends each statement before its children, so the list is in depth-first,
        // parent-first order.
        foreach (TCustomSqlStatement parsedStatement in _sqlParser.sqlstatements)
        {
            IterateStmt(parsedStatement, ref statementList);
        }

        foreach (var sqlStatement in statementList)
        {
            AnalyseCustomSQLStatement(sqlStatement);
        }
    }

    private void AnalyseCustomSQLStatement(TCustomSqlStatement sqlStatement)
    {
        // Common table expressions are visited before the statement is dispatched, with the shared
        // alias map passed by reference.
        TCTEList cteList = sqlStatement.getCteList();
        if (cteList is not null)
        {
            foreach (TCTE? commonTableExpression in cteList)
            {
                GetCommonTableExpression(commonTableExpression, ref _srcAliasTables, _sqlParser);
            }
        }

        // Statement types without a case, such as ALTER TABLE, CREATE TABLE or DROP TABLE, fall
        // through and add nothing.
        switch (sqlStatement)
        {
            case TInsertSqlStatement stmtInsert:
                AnalyzeInsert(stmtInsert);
                break;
            case TSelectSqlStatement stmtSelect:
                AnalyzeSelect(stmtSelect);
                break;
            case TUpdateSqlStatement stmtUpdate:
                AnalyzeUpdate(stmtUpdate);
                break;
            case TDeleteSqlStatement stmtDelete:
                AnalyzeDelete(stmtDelete);
                break;
            case TMssqlExecute mssqlExecute:
                AnalyzeMSsqlExecTable(mssqlExecute);
                break;
        }
    }
    
    private void AnalyzeSelect(TSelectSqlStatement stmt)
    {
        // parse Columns
        TResultColumnList stmtColumnList = stmt.getResultColumnList();
        if (stmtColumnList != null)
        {
            foreach (TResultColumn stmtColumnListTok in stmtColumnList)
            {
                // A result column whose name contains SELECT in any case is skipped, so a column
                // such as LAST_SELECTED is skipped as well.
                string columnName = stmtColumnListTok.getColumnNameOnly();
                if (!columnName.ToUpper().Contains("SELECT"))
                {
                    _srcColumns.Add(columnName);
                }
            }
        }

        // When a table reference has a linked table, the linked table replaces it, so that table's
        // name, schema and alias are the ones recorded.
        foreach (TTable? stmtTableTok in stmt.tables)
        {
            if (stmtTableTok != null)
            {
                TTable realTable = stmtTableTok;
                if (stmtTableTok.getLinkTable() != null)
                {
                    realTable = stmtTableTok.getLinkTable();
                }

                string tableName = realTable.getTableName()?.toString();
                if (!string.IsNullOrEmpty(tableName))
                {
                    // Table names containing SELECT in any case are skipped by the same rule as
                    // columns.
                    if (!tableName.ToUpper().Contains("SELECT"))
                    {
                        // Owner and alias are recorded only the first time a table name is seen,
                        // so with orders o and later orders o2 only o is mapped.
                        if (!_srcTables.Contains(tableName))
                        {
                            _srcTables.Add(tableName);
                            if (!_srcOwnerTables.ContainsKey(tableName))
                            {
                                _srcOwnerTables.Add(tableName, realTable.getPrefixSchema());
                            }

                            string tableAlias = realTable.getAliasName();
                            if (!string.IsNullOrEmpty(tableAlias))
                            {
                                if (!_srcAliasTables.ContainsKey(tableAlias))
                                    _srcAliasTables.Add(tableAlias, tableName);
                            }
                        }
                    }
                }
            }
        }

        // parse where clause
        AnalyzeWhereClause(stmt.getWhereClause());
    }

    /// <summary>
    /// Groups the collected tables under databases and the collected columns under tables by
    /// splitting dotted names. A table name with exactly two parts, such as sales.orders, goes
    /// under database sales, and any other form goes under "UNKNOWM". A column name uses its middle
    /// part when it has three parts (db.orders.id → orders), its first part when it has two
    /// (orders.id → orders), and otherwise "UNKNOWM". That part is then matched against each
    /// table's Alias or Name.
    /// </summary>
    private void FillDataBaseHierarchy()
    {
        string[] arrayResultSplitedByDots = null;
        string databaseName = string.Empty;
        string tableName = string.Empty;
        
        if (ListOfTablesObject.Any())
        {
            foreach (var table in ListOfTablesObject)
            {
                arrayResultSplitedByDots = table.Name.Split('.');
                
                if (arrayResultSplitedByDots.Count() == 2)
                {
                    databaseName = arrayResultSplitedByDots[0];
                }
                else
                {
                    databaseName = "UNKNOWM";
                }
                
                // Lookup is by exact name, so each database name yields one Base that collects all
                // its tables.
                Base database = ListOfDatabasesObject.FirstOrDefault(p => p.Name == databaseName);
                bool isdatabaseExists = database is not null;
                if (database is null)
                {
                    database = new Base(databaseName);
                }
                
                database.AddTable(table);
                
                if (isdatabaseExists)
                {
                    ListOfDatabasesObject[ListOfDatabasesObject.IndexOf(database)] = database;
                }
                else
                {
                    ListOfDatabasesObject.Add(database);
                }
            }
        }

        // The table pass has already run, so tables created in this loop are added to
        // ListOfTablesObject but are not placed under a database during this call.
        if (ListOfColumnsObject.Any())
        {
            foreach (var column in ListOfColumnsObject)
            {
                arrayResultSplitedByDots = column.Name.Split('.');

                if (arrayResultSplitedByDots.Count() == 3)
                {
                    tableName = arrayResultSplitedByDots[1];
                }
                else if (arrayResultSplitedByDots.Count() == 2)
                {
                    tableName = arrayResultSplitedByDots[0];
                }
                else
                {
                    tableName = "UNKNOWM";
                }
                
                // The first table whose alias or name equals the part wins.
                Table table = ListOfTablesObject.FirstOrDefault(p => p.Alias == tableName || p.Name == tableName);
                bool istableExists = table is not null;
                if (table is null)
                {
                    table = new Table(tableName);
                }
                
                table.AddColumn(column);
                
                if (istableExists)
                {
                    ListOfTablesObject[ListOfTablesObject.IndexOf(table)] = table;
                }
                else
                {
                    ListOfTablesObject.Add(table);
                }
            }
        }
    }

    /// <summary>
    /// Appends a new entry without checking for an existing entry with the same name.
    /// </summary>
    private void AddTableViewSynToList(string tableViewSynName, string tableViewSynAlias)
    {
        Table tableView = new Table(tableViewSynName, tableViewSynAlias);

        ListOfTablesObject.Add(tableView);
    }

    /// <summary>
    /// Builds the Column from the name alone and appends it.
    /// </summary>
    private void AddColumnToList(string columnName, string columnAlias, int fieldLevel)
    {
        Column column = new Column(columnName);

        ListOfColumnsObject.Add(column);
    }

    /// <summary>
    /// Returns the last part of a two- or three-part dotted name (t.id → id, db.t.id → id); a plain
    /// name, or one with four or more parts, gives an empty string.
    /// </summary>
    private string GetColumnName(string columnFieldName)
    {
        string[] result = columnFieldName.Split('.');

        if (result.Count() == 2)
        {
            return result[1];
        }

        if (result.Count() == 3)
        {
            return result[2];
        }

        return string.Empty;
    }

    /// <summary>
    /// Records the delete target in the target map and every table of the statement in the source
    /// set.
    /// </summary>
    private void AnalyzeDelete(TDeleteSqlStatement stmt)
    {
        TTable targetTable = stmt.getTargetTable();
        // When the target has a linked table, the linked table stands in for it.
        if (targetTable.getLinkTable() != null)
        {
            targetTable = stmt.getTargetTable().getLinkTable();
        }

        string targetTableName = targetTable.getTableName()?.toString();
        if (!string.IsNullOrEmpty(targetTableName))
        {
            string tableAlias = targetTable.getAliasName();
            // When the target has an alias, that alias is mapped to the target name in the shared
            // alias map, and the first mapping wins.
            if (!string.IsNullOrEmpty(tableAlias))
            {
                if (!_srcAliasTables.ContainsKey(tableAlias))
                    _srcAliasTables.Add(tableAlias, targetTableName);
            }
            else
            {
                // Without an alias, the target may itself be the alias of a FROM table: in DELETE
                // t FROM orders t the target is t, and the matching table's name, orders, replaces
                // it.
                for (int i = 0; i < stmt.tables.size(); i++)
                {
                    TTable tbl = (TTable)stmt.tables.getElement(i);
                    if (tbl.getAliasName() == targetTableName)
                        targetTableName = tbl.getName();
                }
            }

            // The target gets an empty column list, since a delete names no single columns.
            if (!_tgtTblCol.ContainsKey(targetTableName))
            {
                _tgtTblCol.Add(targetTableName, new List<string>());
            }

            // The where clause is visited only when the target has a name.
            AnalyzeWhereClause(stmt.getWhereClause());
        }

        // Every table reference, the target included, is added as a source by getName, with no
        // owner or alias recorded.
        for (int i = 0; i < stmt.tables.size(); i++)
        {
            string srcTableName = ((TTable)stmt.tables.getElement(i)).getName();
            if (!_srcTables.Contains(srcTableName))
            {
                _srcTables.Add(srcTableName);
            }
        }
    }

    /// <summary>
    /// Records the insert target and, under it, the text of each result column expression.
    /// </summary>
    private void AnalyzeInsert(TInsertSqlStatement stmt)
    {
        TTable tInsertedTable = stmt.getTargetTable();
        if (tInsertedTable.getLinkTable() != null)
        {
            tInsertedTable = stmt.getTargetTable().getLinkTable();
        }

        // The key is the bare table name without schema, whereas AnalyzeUpdate adds the schema, so
        // one table can appear under two keys.
        string insertedTableName = tInsertedTable.getTableName().toString();

        if (!_tgtTblCol.ContainsKey(insertedTableName))
        {
            _tgtTblCol.Add(insertedTableName, new List<string>());
        }

        // Expressions are appended as they are, so a second insert into the same table adds its
        // columns again.
        if (stmt.getResultColumnList() != null)
        {
            foreach (TResultColumn trcol in stmt.getResultColumnList())
            {
                _tgtTblCol[insertedTableName].Add(trcol.getExpr().toString());
            }
        }
    }

    /// <summary>
    /// Records the update target, with its schema when there is one, and each column the statement
    /// sets.
    /// </summary>
    private void AnalyzeUpdate(TUpdateSqlStatement stmt)
    {
        TTable tbl = stmt.getTargetTable();
        if (tbl.getLinkTable() != null)
        {
            tbl = stmt.getTargetTable().getLinkTable();
        }

        // The key takes the schema prefix when present (dbo.orders) and is otherwise the bare
        // name.
        string tblName = tbl.getTableName().ToString();
        if (!string.IsNullOrEmpty(tbl.getPrefixSchema()))
        {
            tblName = tbl.getPrefixSchema() + "." + tblName;
        }

        if (!_tgtTblCol.ContainsKey(tblName))
        {
            _tgtTblCol.Add(tblName, new List<string>());
        }

        // Each SET item is an assignment whose left operand is the column written; SET qty = qty +
        // 1 records qty.
        foreach (TResultColumn trcol in stmt.getResultColumnList())
        {
            _tgtTblCol[tblName].Add(trcol.getExpr().getLeftOperand().ToString());
        }

        AnalyzeWhereClause(stmt.getWhereClause());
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

    /// <summary>
    /// Depth-first walk that adds the statement and then recurses into its child statements; the
    /// list is passed by reference, so every level appends to the same list.
    /// </summary>
    private static void IterateStmt(TCustomSqlStatement stmt, ref List<TCustomSqlStatement> statementList)
    {
        if (stmt != null)
        {
            statementList.Add(stmt);
        }

        foreach (var childStatement in stmt.getStatements())
        {
            if (childStatement is TCustomSqlStatement tStmt)
            {
                IterateStmt(tStmt, ref statementList);
            }
        }
    }
    
    /// <summary>
    /// Checks the whole SQL text given to the constructor, not this statement alone, for a leading
    /// RENAME TABLE in any case; otherwise it records the executed module when that module is a
    /// procedure.
    /// </summary>
    private void AnalyzeMSsqlExecTable(TMssqlExecute mssqlExecute)
    {
        string currentStatement = _sqlParser.sqltext;
        if (currentStatement.StartsWith("RENAME TABLE",StringComparison.OrdinalIgnoreCase))
        {
            // The groups are greedy runs of word characters, dots and whitespace. RENAME TABLE
            // db.a AS db.b gives source db.a and target db.b, and if AS appears more than once,
            // the last one splits the names.
            var pattern = "RENAME TABLE (?<SRC_TBL>[\\s\\w\\.]*) AS (?<TGT_TBL>[\\s\\w\\.]*)";
            var resultMatch = Regex.Match(currentStatement, pattern, RegexOptions.IgnoreCase);
            if (resultMatch.Success)
            {
                // The source set ignores a name it already holds.
                _srcTables.Add(
                    resultMatch.Groups["SRC_TBL"].Captures[0].Value
                );
                // A target already present is kept as it is.
                if (!_tgtTblCol.ContainsKey(resultMatch.Groups["TGT_TBL"].Captures[0].Value))
                    _tgtTblCol.Add(
                        resultMatch.Groups["TGT_TBL"].Captures[0].Value, new List<string>()
                    );
            }
        }
        else
        {
            TObjectName name = mssqlExecute.getModuleName();
            
            if (name is not null)
            {
                // Each executed module gets its own database and schema objects, labelled Sql
                // Server.
                DatabaseElement database = new()
                {
                    Technology = "Sql Server"
                };
                SchemaElement Schema = new()
                {
                    Name = name.getSchemaString(),
                    Database = database
                };

                // Only modules whose object type text is "procedure" are kept; other EXEC targets
                // add nothing.
                if (name.getDbObjectType().ToString() == "procedure")
                {
                    // A call without a schema, such as EXEC usp_load, is placed under dbo.
                    if (String.IsNullOrEmpty(Schema.Name))
                    {
                        Schema.Name = "dbo";
                    }
                    StoredProcedureElement storedProcedure = new()
                    {
                        Schema = Schema,
                        Name = name.getTableString(),
                    };

                    // Duplicates are matched on procedure name and schema name, so EXEC dbo.p run
                    // twice keeps one entry.
                    if (!_storedProcedureOrFunction.Any(s => s.Name == storedProcedure.Name && s.Schema.Name == storedProcedure.Schema.Name))
                        _storedProcedureOrFunction.Add(storedProcedure);
                }
            }
        }
    }
    
    /// <summary>
    /// Returns the part after the last dot (db.dbo.orders → orders), or the whole string when there
    /// is no dot.
    /// </summary>
    internal static string GetTableNameInString(string stringWithPoint)
    {
        string result = string.Empty;
        
        if (stringWithPoint.Contains("."))
        {
            string[] splitAccordingToPoint = stringWithPoint.Split('.');
            result = splitAccordingToPoint[splitAccordingToPoint.Length - 1];
        }
        else
        {
            result = stringWithPoint;
        }

        return result;
    }
    
    /// <summary>
    /// Returns the part before the first dot (db.dbo.orders → db), or the whole string when there
    /// is no dot, so a bare name is its own owner.
    /// </summary>
    internal static string GetTableOwnerInString(string stringWithPoint)
    {
        string result = string.Empty;
        
        if (stringWithPoint.Contains("."))
        {
            string[] splitAccordingToPoint = stringWithPoint.Split('.');
            result = splitAccordingToPoint[0];
        }
        else
        {
            result = stringWithPoint;
        }

        return result;
    }
}
