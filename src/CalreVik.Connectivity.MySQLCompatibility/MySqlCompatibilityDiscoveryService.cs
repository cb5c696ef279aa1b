/*
 * Opens one connection through the provider, runs one information_schema query per requested kind
 * into a named DataTable, and then answers each Get call by selecting rows from that table with a
 * filter expression built from quoted literals. Each Extract method must run on an open connection
 * before its Get counterpart, or Rows throws InvalidOperationException. Identifiers grow by
 * appending each child name to the parentPath passed in, starting from
 * server.database(technology). Constraints, synonyms, DB links, tasks and streams are not read,
 * and their Get calls return empty sequences. GetCommandAdapter builds a data-sampling query on
 * the same connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;
using MySqlConnector;
using NLog;

namespace CalreVik.Connectivity.MySQLCompatibility;

/// <summary>
/// Reads the information_schema of a MySQL-compatible server into one cached DataSet, one named
/// table per element kind; the Get calls filter those rows. A MySQL database is its only schema.
/// </summary>
public class MySqlCompatibilityDiscoveryService : DatabaseDiscoveryServiceBase
{
    /// <summary>
    /// These are the server's own schemas, and every Extract query excludes them through NOT IN.
    /// The string already holds its parentheses and quotes, so it is pasted straight into the SQL.
    /// </summary>
    private const string SystemSchemas = "('information_schema','mysql','performance_schema','sys')";

    private readonly MySqlCompatibilityConnectionProvider _dbConnectionProvider;
    private readonly string _technology;
    /// <summary>
    /// Set by OpenConnection and used by Fill and GetCommandAdapter, so OpenConnection has to run
    /// before either of them.
    /// </summary>
    private MySqlConnection _dbConnection;
    /// <summary>
    /// Created by the first Fill and kept for the life of the service. Each kind's rows live in a
    /// table named after it: Databases, Schemata, Tables, Views, Columns, Functions or Procedures.
    /// </summary>
    private DataSet _dataSet;

    public MySqlCompatibilityDiscoveryService(MySqlCompatibilityConnectionProvider dbConnectionProvider, string technology, ILogger logger = null)
        : base(logger, dbConnectionProvider)
    {
        _dbConnectionProvider = dbConnectionProvider;
        _technology = technology;
    }

    protected override void OpenConnection()
    {
        try
        {
            _dbConnection = (MySqlConnection)_dbConnectionProvider.GetConnection();
            _dbConnection.Open();
        }
        catch (Exception ex)
        {
            // Any failure to get or open the connection reaches the caller as a
            // TechnicalException, with the driver error kept as the inner exception.
            throw new TechnicalException(TechnicalExceptionCodesEnum.DatabaseConnectionOpenedFailed, $"An error has occured during the {_technology} connection opening", ex);
        }
    }

    protected override void CloseConnection()
    {
        try
        {
            // When the connection is null, the null-conditional gives null, which is not Closed,
            // so the branch is entered and the second ?. turns Close into a no-op.
            if (_dbConnection?.State != ConnectionState.Closed)
            {
                _dbConnection?.Close();
            }
        }
        catch (Exception ex)
        {
            // A failure while closing is only logged, so cleanup never replaces the outcome of the
            // work done before it.
            Logger.Warn(ex, $"An error has occured during the {_technology} connection closing");
        }
    }

    private void Fill(string tableName, string query)
    {
        try
        {
            _dataSet ??= new DataSet();
            // The existing table is cleared before refilling because DataAdapter.Fill appends rows
            // to a table that already exists; without this, a second extraction would duplicate
            // every row.
            _dataSet.Tables[tableName]?.Clear();
            new MySqlDataAdapter(query, _dbConnection).Fill(_dataSet, tableName);
        }
        catch (Exception ex)
        {
            // Errors name the table being loaded, for example Columns, and keep the driver error
            // as the inner exception.
            throw new TechnicalException(TechnicalExceptionCodesEnum.MetadataExtractionFailed, $"An error has occured during the {tableName} recuperation", ex);
        }
    }

    private DataRow[] Rows(string tableName, string filter = null)
    {
        // A kind whose Extract method has not run has no table, so asking for it is treated as a
        // usage error rather than as an empty result.
        if (_dataSet is null || !_dataSet.Tables.Contains(tableName))
        {
            throw new InvalidOperationException($"{tableName} data have not been loaded");
        }

        // A null filter returns every row. Comparisons follow the DataSet's CaseSensitive setting,
        // which is false by default.
        return _dataSet.Tables[tableName].Select(filter);
    }

    /// <summary>
    /// Quotes a value for a DataTable filter expression by doubling embedded single quotes, so
    /// O'Brien becomes 'O''Brien'. A null value gives '', which matches only empty names.
    /// </summary>
    private static string Literal(string value) => "'" + value?.Replace("'", "''") + "'";

    protected override void ExtractDatabases()
        => Fill("Databases", $"SELECT SCHEMA_NAME FROM information_schema.SCHEMATA WHERE SCHEMA_NAME NOT IN {SystemSchemas}");

    /// <summary>
    /// This uses the same query as ExtractDatabases because here a database and its schema carry
    /// the same name.
    /// </summary>
    protected override void ExtractSchemata()
        => Fill("Schemata", $"SELECT SCHEMA_NAME FROM information_schema.SCHEMATA WHERE SCHEMA_NAME NOT IN {SystemSchemas}");

    /// <summary>
    /// TABLE_TYPE = 'BASE TABLE' keeps views out of Tables; views are read separately from
    /// information_schema.VIEWS.
    /// </summary>
    protected override void ExtractTables()
        => Fill("Tables", $"SELECT TABLE_SCHEMA, TABLE_NAME, TABLE_COMMENT FROM information_schema.TABLES WHERE TABLE_TYPE = 'BASE TABLE' AND TABLE_SCHEMA NOT IN {SystemSchemas}");

    protected override void ExtractViews()
        => Fill("Views", $"SELECT TABLE_SCHEMA, TABLE_NAME, VIEW_DEFINITION FROM information_schema.VIEWS WHERE TABLE_SCHEMA NOT IN {SystemSchemas}");

    /// <summary>
    /// Columns of every table and view are loaded in one query; GetColumns later picks them out by
    /// schema and table name.
    /// </summary>
    protected override void ExtractColumns()
        => Fill("Columns", $"SELECT TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, COLUMN_COMMENT, DATA_TYPE, COLUMN_TYPE, CHARACTER_MAXIMUM_LENGTH, ORDINAL_POSITION, IS_NULLABLE, NUMERIC_PRECISION, NUMERIC_SCALE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA NOT IN {SystemSchemas}");

    /// <summary>
    /// DATA_TYPE is the function's return type and is selected only here, because procedures have
    /// none.
    /// </summary>
    protected override void ExtractFunctions()
        => Fill("Functions", $"SELECT ROUTINE_SCHEMA, ROUTINE_NAME, ROUTINE_DEFINITION, ROUTINE_COMMENT, DATA_TYPE FROM information_schema.ROUTINES WHERE ROUTINE_TYPE = 'FUNCTION' AND ROUTINE_SCHEMA NOT IN {SystemSchemas}");

    protected override void ExtractStoredProcedures()
        => Fill("Procedures", $"SELECT ROUTINE_SCHEMA, ROUTINE_NAME, ROUTINE_DEFINITION, ROUTINE_COMMENT FROM information_schema.ROUTINES WHERE ROUTINE_TYPE = 'PROCEDURE' AND ROUTINE_SCHEMA NOT IN {SystemSchemas}");

    /// <summary>
    /// Left empty; GetConstraints, GetSynonyms and GetDBLinks below return empty sequences and
    /// never read the DataSet.
    /// </summary>
    protected override void ExtractConstraints()
    {
    }

    protected override void ExtractSynonym()
    {
    }

    protected override void ExtractDBLink()
    {
    }

    public override IEnumerable<DatabaseElement> GetDatabases()
    {
        // ToList builds every DatabaseElement during this call. Each name goes through
        // GetDatabase, so both paths produce the same identifier.
        return Rows("Databases").Select(row => GetDatabase(row["SCHEMA_NAME"].ToString())).ToList();
    }

    public override DatabaseElement GetDatabase(string database)
    {
        // With server host1 and technology MySQL, database shop gets the identifier
        // host1.shop(MySQL).
        return new DatabaseElement
        {
            Name = database,
            Technology = _technology,
            InternalIdentifiant = $"{_dbConnectionProvider.Server}.{database}({_technology})"
        };
    }

    public override IEnumerable<SchemaElement> GetSchemata(string database, string parentPath)
    {
        // Rows are read only when the result is enumerated, so a missing Schemata table throws at
        // that point. The filter yields at most the one schema named like the database, or nothing
        // for a system schema.
        foreach (DataRow row in Rows("Schemata", "SCHEMA_NAME = " + Literal(database)))
        {
            yield return new SchemaElement
            {
                Name = row["SCHEMA_NAME"].ToString(),
                InternalIdentifiant = parentPath + "." + row["SCHEMA_NAME"]
            };
        }
    }

    public override SchemaElement GetSchema(string database, string schema, string parentPath)
    {
        // Built from the arguments alone, without looking at the loaded rows; the database
        // argument is not used.
        return new SchemaElement { Name = schema, InternalIdentifiant = parentPath + "." + schema };
    }

    public override IEnumerable<TableElement> GetTables(string schema, string database, string parentPath)
    {
        // The database argument is not used; the schema name alone selects the rows, which matches
        // a MySQL database being its only schema.
        foreach (DataRow row in Rows("Tables", "TABLE_SCHEMA = " + Literal(schema)))
        {
            yield return new TableElement
            {
                Name = row["TABLE_NAME"].ToString(),
                Description = row["TABLE_COMMENT"].ToString(),
                ElementType = TableElementTypeEnum.Table,
                InternalIdentifiant = parentPath + "." + row["TABLE_NAME"]
            };
        }
    }

    public override IEnumerable<ViewElement> GetViews(string schema, string parentPath)
    {
        foreach (DataRow row in Rows("Views", "TABLE_SCHEMA = " + Literal(schema)))
        {
            yield return new ViewElement
            {
                Name = row["TABLE_NAME"].ToString(),
                ElementType = TableElementTypeEnum.View,
                SqlDefinition = row["VIEW_DEFINITION"].ToString(),
                InternalIdentifiant = parentPath + "." + row["TABLE_NAME"]
            };
        }
    }

    public override IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath)
    {
        // Rows are matched on both schema and table name, so a table name that exists in two
        // schemas is kept apart.
        var columns = Rows("Columns", "TABLE_SCHEMA = " + Literal(schema) + " AND TABLE_NAME = " + Literal(table));
        // An empty result is only logged as a warning; the method then yields nothing rather than
        // failing.
        if (columns.Length == 0)
        {
            Logger.Warn("No columns find with this parameters : \"schema name : {0}, table name = {1}\"", schema, table);
        }

        foreach (DataRow row in columns)
        {
            // CHARACTER_MAXIMUM_LENGTH can exceed the int range, as for LONGTEXT at 4294967295, so
            // it is read as a long and capped: 4294967295 becomes 2147483647. Non-text columns
            // have NULL there and get a null Size. AllowsNull is true only for the exact text YES.
            var dataType = new SqlDataType
            {
                TypeName = row["DATA_TYPE"].ToString(),
                Size = row["CHARACTER_MAXIMUM_LENGTH"] is DBNull ? null : Convert.ToInt32(Math.Min(Convert.ToInt64(row["CHARACTER_MAXIMUM_LENGTH"]), int.MaxValue)),
                NumericPrecision = row["NUMERIC_PRECISION"] is DBNull ? null : Convert.ToInt32(row["NUMERIC_PRECISION"]),
                NumericScale = row["NUMERIC_SCALE"] is DBNull ? null : Convert.ToInt32(row["NUMERIC_SCALE"]),
                AllowsNull = row["IS_NULLABLE"].ToString().Equals("YES"),
            };
            // COLUMN_TYPE keeps the full declaration, such as varchar(50), while DATA_TYPE holds
            // only the base name.
            dataType.FullTypeName = row["COLUMN_TYPE"].ToString();

            // PositionNumber comes from ORDINAL_POSITION, which starts at 1.
            yield return new ColumnElement
            {
                Name = row["COLUMN_NAME"].ToString(),
                Description = row["COLUMN_COMMENT"].ToString(),
                DataType = dataType,
                TableName = table,
                PositionNumber = Convert.ToInt32(row["ORDINAL_POSITION"]),
                InternalIdentifiant = parentPath + "." + row["COLUMN_NAME"]
            };
        }
    }

    public override IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath)
    {
        // Functions and procedures are kept in separate tables, filtered on ROUTINE_TYPE, so the
        // same routine name never appears in both lists.
        foreach (DataRow row in Rows("Functions", "ROUTINE_SCHEMA = " + Literal(schema)))
        {
            yield return new FunctionElement
            {
                Name = row["ROUTINE_NAME"].ToString(),
                Description = row["ROUTINE_COMMENT"].ToString(),
                FunctionDefinition = row["ROUTINE_DEFINITION"].ToString(),
                OuputType = row["DATA_TYPE"].ToString(),
                InternalIdentifiant = parentPath + "." + row["ROUTINE_NAME"]
            };
        }
    }

    public override IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath)
    {
        foreach (DataRow row in Rows("Procedures", "ROUTINE_SCHEMA = " + Literal(schema)))
        {
            yield return new StoredProcedureElement
            {
                Name = row["ROUTINE_NAME"].ToString(),
                Description = row["ROUTINE_COMMENT"].ToString(),
                SQLDefinition = row["ROUTINE_DEFINITION"].ToString(),
                InternalIdentifiant = parentPath + "." + row["ROUTINE_NAME"]
            };
        }
    }

    /// <summary>
    /// These kinds are not read for this technology, and each returns an empty collection rather
    /// than null, so callers can enumerate the result directly.
    /// </summary>
    public override IEnumerable<ConstraintElementBase> GetConstraints(string schema, string table, string parentPath) => [];

    public override IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath) => [];

    public override IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath) => [];

    public override IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath) => [];

    public override IEnumerable<DBLinkElement> GetDBLinks(string parentPath) => [];

    public override DBServerElement GetEntryServer()
    {
        // When no server is configured, InternalIdentifiant falls back to an empty string while
        // Name stays null.
        return new DBServerElement
        {
            Name = _dbConnectionProvider.Server,
            InternalIdentifiant = _dbConnectionProvider.Server ?? ""
        };
    }

    public override DatabaseElement GetEntryDatabase() => null;

    public override SchemaElement GetEntryResearchSchema()
    {
        // A null or empty configured schema gives null; otherwise the result is a name-only
        // SchemaElement with no identifier.
        return string.IsNullOrEmpty(_dbConnectionProvider.Schema) ? null : new SchemaElement { Name = _dbConnectionProvider.Schema };
    }

    public override DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null)
    {
        // Backticks inside names are doubled so each name stays a single quoted identifier: a`b
        // becomes `a``b`. A null name leaves an empty pair of backticks.
        var query = $"SELECT * FROM `{schema?.Replace("`", "``")}`.`{table?.Replace("`", "``")}`";
        var adapter = new MySqlDataAdapter(query, _dbConnection);
        // LIMIT is added only for a positive lineNumber, and the value is bound as a parameter;
        // null, zero or a negative value reads every row.
        if (lineNumber != null && lineNumber > 0)
        {
            adapter.SelectCommand.CommandText += " LIMIT @lineNumber";
            adapter.SelectCommand.Parameters.AddWithValue("@lineNumber", lineNumber.Value);
        }
        return adapter;
    }

    public override IConnectionResult TestConnection()
    {
        var result = new ConnectionResult();
        try
        {
            OpenConnection();
            // CloseConnection runs only after a successful open. If OpenConnection throws, control
            // goes straight to the catch.
            if (_dbConnection.State == ConnectionState.Open)
            {
                result.IsConnectionOk = true;
                CloseConnection();
            }
        }
        catch (Exception ex)
        {
            // ex.Message here is the TechnicalException text raised by OpenConnection.
            // IsConnectionOk stays false, so failure is reported through the result instead of an
            // exception.
            result.ReturnMessages.Add(new GlobalConnectivityMessage
            {
                ComplementMessage = ex.Message,
                ScheduleMessageKey = "LoggingConnectivityError"
            });
        }
        return result;
    }
}
