/*
 * Collects metadata from a Snowflake account and turns it into cartography elements. Each ExtractX
 * override runs one catalog query through Extract. The result is stored as a DataTable in one
 * shared DataSet, named after the element kind, or after a share or semantic view for per-object
 * detail. The Get methods later filter those tables with DataTable.Select, so most of them throw
 * InvalidOperationException unless the matching extraction ran first. Queries target the
 * configured database's INFORMATION_SCHEMA while HaveDatabaseReadRights is true, and
 * snowflake.account_usage after a Snowflake error 2003. Tasks and streams are instead extracted on
 * demand per schema inside their getters, which open and close the connection themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Core.Cartography;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.ExtendedInformations;
using CalreVik.Connectivity.Models.CartographyInstance.Constants;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;
using Snowflake.Data.Client;

using ProcedureLanguageEnum = CalreVik.Connectivity.Models.Cartography.Constants.ProcedureLanguageEnum;
using TableElementTypeEnum = CalreVik.Connectivity.Models.Cartography.Constants.TableElementTypeEnum;

namespace CalreVik.Connectivity.Snowflake;

/// <summary>
/// Works against one open SnowflakeDbConnection and one DataSet that persist between calls, so
/// extraction and reading must happen on the same instance.
/// </summary>
public class SnowflakeDiscoveryService : DatabaseDiscoveryServiceBase
{
    /// <summary>
    /// Serves both as the switch key in Extract and as the DataSet table name that GetViews reads
    /// materialized views from.
    /// </summary>
    private const string ViewsMaterialized = "ViewsMaterialized";
    private readonly SnowflakeConnectionProvider _dbConnectionProvider;
    private readonly SnowflakeTools _snowflakeTools;
    /// <summary>
    /// Replaced with a fresh connection from the provider on every OpenConnection, and used by
    /// every adapter built in Extract and GetCommandAdapter.
    /// </summary>
    private SnowflakeDbConnection? _dbConnection;
    /// <summary>
    /// Created lazily on the first Extract and never reset, so tables from earlier extractions
    /// remain available to every getter.
    /// </summary>
    private DataSet? _dataSet;
    /// <summary>
    /// Chooses between INFORMATION_SCHEMA queries (true) and snowflake.account_usage queries
    /// (false); OpenConnection sets it to true and Extract sets it to false after error 2003.
    /// </summary>
    public bool HaveDatabaseReadRights { get; private set; }

    /// <summary>
    /// The base class receives the same logger and provider, and SnowflakeTools shares the logger
    /// for the type and boolean conversions used by the getters.
    /// </summary>
    public SnowflakeDiscoveryService(SnowflakeConnectionProvider dbConnectionProvider, NLog.ILogger logger = null)
        : base(logger, dbConnectionProvider)
    {
        _dbConnectionProvider = dbConnectionProvider;
        _snowflakeTools = new SnowflakeTools(logger);
    }

    /// <summary>
    /// Reports success only when the opened connection is in the Open state; any failure, including
    /// the TechnicalException raised by OpenConnection, becomes a message instead of an exception.
    /// </summary>
    public override IConnectionResult TestConnection()
    {
        var r = new ConnectionResult {};
        try
        {
            OpenConnection();
            // OpenConnection either opens or throws, so this check guards against a provider that
            // returns a connection which did not reach Open.
            if (_dbConnection!.State == System.Data.ConnectionState.Open)
            {
                r.IsConnectionOk = true;
                CloseConnection();
            }
        }
        catch (Exception e)
        {
            // IsConnectionOk is left untouched here, so a failed test returns a result carrying
            // only this message.
            r.ReturnMessages.Add(new GlobalConnectivityMessage { ComplementMessage = e.Message, ScheduleMessageKey = "LoggingConnectivityError" });
        }

        return r;
    }

    #region OpenConnection / CloseConnection

    /// <summary>
    /// Every call takes a new connection from the provider and restores HaveDatabaseReadRights to
    /// true, which undoes any fallback chosen by an earlier Extract.
    /// </summary>
    protected override void OpenConnection()
    {
        try
        {
            _dbConnection = (SnowflakeDbConnection)_dbConnectionProvider.GetConnection();
            _dbConnection.Open();
            HaveDatabaseReadRights = true;
        }
        catch (Exception e)
        {
            // Any failure, including a provider connection that is not a SnowflakeDbConnection,
            // surfaces as one TechnicalException that wraps the original.
            throw new TechnicalException(TechnicalExceptionCodesEnum.TechnologyConnectivityOpenConnectionException, "An error has occured during the Snowflake connection opening", e);
        }
    }

    protected override void CloseConnection()
    {
        try
        {
            // With no connection, the null-conditional comparison is true but the Close call below
            // does nothing.
            if (_dbConnection?.State != System.Data.ConnectionState.Closed)
            {
                _dbConnection?.Close();
            }
        }
        catch (Exception e)
        {
            // Close failures are only logged, so callers such as GetTasks continue reading the
            // data already filled.
            Logger.Warn(e, "An error has occured during the Snowflake connection closing");
        }
    }
    #endregion

    /// <summary>
    /// Doubles single quotes so the value can sit inside a quoted SQL literal, for example a'b
    /// becomes a''b; null stays null.
    /// </summary>
    private static string? EscapeSqlLiteral(string? value)
    {
        return value?.Replace("'", "''");
    }

    #region Extractes functions
    /// <summary>
    /// Get data from Snowflake database and stores them in a <see cref="DataSet"/>.
    /// </summary>
    private void Extract(string elementType, string? schema = null, string? database = null)
    {
        // Snowflake errors are handled separately from all other failures in the catch blocks
        // below.
        try
        {
            // Every extraction adds its table to this same DataSet, keyed by table name.
            _dataSet ??= new DataSet();
            var sqlText = string.Empty;
            var filter = string.Empty;
            // Each case only prepares sqlText and an optional filter; the shared tail after the
            // switch runs the query, and a case that leaves sqlText empty adds no table.
            switch (elementType)
            {
                case "Columns":
                    // Without read rights the account_usage view needs TABLE_CATALOG and DELETED
                    // is null to limit rows to live objects of the configured database.
                    if(HaveDatabaseReadRights)
                        sqlText =
                            $"SELECT ORDINAL_POSITION, IS_IDENTITY, IS_NULLABLE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, COLUMN_NAME, COMMENT, TABLE_SCHEMA, TABLE_NAME, NUMERIC_PRECISION, NUMERIC_SCALE, DATETIME_PRECISION FROM {_dbConnectionProvider.Database}.INFORMATION_SCHEMA.COLUMNS WHERE COLUMN_NAME <> 'SYS_MV_SOURCE_PARTITION' ORDER BY ORDINAL_POSITION";
                    else
                        sqlText = $"SELECT ORDINAL_POSITION, IS_IDENTITY, IS_NULLABLE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, COLUMN_NAME, COMMENT, TABLE_SCHEMA, TABLE_NAME, NUMERIC_PRECISION, NUMERIC_SCALE, DATETIME_PRECISION FROM snowflake.account_usage.COLUMNS WHERE TABLE_CATALOG = '{EscapeSqlLiteral(_dbConnectionProvider.Database)}' AND DELETED is null AND COLUMN_NAME <> 'SYS_MV_SOURCE_PARTITION' ORDER BY ORDINAL_POSITION";
                    break;
                case "View":
                    if(HaveDatabaseReadRights)
                        sqlText =
                            $"SELECT TABLE_SCHEMA, TABLE_NAME, COMMENT, IS_UPDATABLE, INSERTABLE_INTO, IS_SECURE, VIEW_DEFINITION FROM {_dbConnectionProvider.Database}.INFORMATION_SCHEMA.VIEWS WHERE 1=1";
                    else
                        sqlText = $"SELECT TABLE_SCHEMA, TABLE_NAME, COMMENT, IS_UPDATABLE, INSERTABLE_INTO, IS_SECURE, VIEW_DEFINITION FROM snowflake.account_usage.VIEWS WHERE TABLE_CATALOG = '{EscapeSqlLiteral(_dbConnectionProvider.Database)}' AND DELETED is null";
                    // GetSqlFilter comes from the base class and yields a condition on the named
                    // column, or an empty string; the tail appends it after " and ", so every
                    // filtered query already ends in a WHERE clause.
                    filter = GetSqlFilter(nameof(ListExtractAppliance.ElementInSchema), "TABLE_NAME", true);
                    
                    break;
                // SHOW MATERIALIZED VIEWS has no account_usage counterpart here, so without read
                // rights no table is created and GetViews treats every view as a plain view.
                case ViewsMaterialized:
                    if(HaveDatabaseReadRights)
                        sqlText = $"SHOW MATERIALIZED VIEWS IN database {_dbConnectionProvider.Database}";
                    break;
                case "Function":
                    if(HaveDatabaseReadRights)
                        sqlText = $"SELECT FUNCTION_SCHEMA, FUNCTION_NAME, DATA_TYPE, COMMENT, VOLATILITY, FUNCTION_DEFINITION, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE FROM {_dbConnectionProvider.Database}.INFORMATION_SCHEMA.FUNCTIONS WHERE 1=1";
                    else
                        sqlText = $"SELECT FUNCTION_SCHEMA, FUNCTION_NAME, DATA_TYPE, COMMENT, VOLATILITY, FUNCTION_DEFINITION, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE FROM snowflake.account_usage.FUNCTIONS WHERE FUNCTION_CATALOG = '{EscapeSqlLiteral(_dbConnectionProvider.Database)}' AND DELETED is null";
                    filter = GetSqlFilter(nameof(ListExtractAppliance.ElementInSchema), "FUNCTION_NAME", true);
                    break;
                case "StoredProcedure":
                    if(HaveDatabaseReadRights)
                        sqlText = $"SELECT PROCEDURE_CATALOG,PROCEDURE_SCHEMA, PROCEDURE_NAME, PROCEDURE_OWNER, PROCEDURE_LANGUAGE, PROCEDURE_DEFINITION FROM {_dbConnectionProvider.Database}.INFORMATION_SCHEMA.procedures WHERE 1=1";
                    else
                        sqlText = $"SELECT PROCEDURE_CATALOG,PROCEDURE_SCHEMA, PROCEDURE_NAME, PROCEDURE_OWNER, PROCEDURE_LANGUAGE, PROCEDURE_DEFINITION FROM snowflake.account_usage.procedures WHERE PROCEDURE_CATALOG = '{EscapeSqlLiteral(_dbConnectionProvider.Database)}' AND DELETED is null";
                    filter = GetSqlFilter(nameof(ListExtractAppliance.ElementInSchema), "PROCEDURE_NAME", true);
                    
                    break;
                // Queries account_usage regardless of HaveDatabaseReadRights and applies no
                // filter, so all live databases of the account are listed.
                case "Bases":
                    sqlText = "SELECT DATABASE_NAME, COMMENT, DATABASE_ID FROM snowflake.account_usage.DATABASES WHERE DELETED is null";
                    break;
                case "Schema":
                    if(HaveDatabaseReadRights)
                        sqlText = $"SELECT CATALOG_NAME, SCHEMA_NAME, COMMENT,SCHEMA_NAME as SCHEMA_ID FROM {_dbConnectionProvider.Database}.INFORMATION_SCHEMA.SCHEMATA where 1=1";
                    else
                        sqlText = $"SELECT CATALOG_NAME, SCHEMA_NAME, COMMENT, SCHEMA_ID, CATALOG_ID FROM snowflake.account_usage.SCHEMATA WHERE CATALOG_NAME = '{EscapeSqlLiteral(_dbConnectionProvider.Database)}' AND DELETED is null";
                    filter = GetSqlFilter(nameof(ListExtractAppliance.Schema), "SCHEMA_NAME", true);
                    break;
                case "Tables":
                    if(HaveDatabaseReadRights)
                        sqlText = $"SELECT TABLE_SCHEMA, TABLE_CATALOG, TABLE_NAME, TABLE_TYPE, COMMENT FROM {_dbConnectionProvider.Database}.INFORMATION_SCHEMA.TABLES where 1=1";
                    else
                        sqlText = $"SELECT TABLE_SCHEMA, TABLE_CATALOG, TABLE_NAME, TABLE_TYPE, COMMENT FROM snowflake.account_usage.TABLES WHERE TABLE_CATALOG = '{EscapeSqlLiteral(_dbConnectionProvider.Database)}' AND DELETED is null";
                        
                    filter = GetSqlFilter(nameof(ListExtractAppliance.ElementInSchema), "TABLE_NAME", true);
                    
                    break;
                case "DataProduct":
                    if (HaveDatabaseReadRights)
                    {
                        // Shares are always read from account_usage, and only when read rights are
                        // available.
                        sqlText = $"SELECT NAME, database_name, target_accounts,COMMENT FROM snowflake.account_usage.SHARES WHERE deleted_on is null";
                        filter = GetSqlFilter(nameof(ListExtractAppliance.ElementInSchema), $"NAME", true);
                        // This unfiltered pass fetches grants for every live share; the filtered
                        // share list itself reaches the "DataProduct" table through the shared
                        // tail.
                        var dataAdapter = new SnowflakeDbDataAdapter(sqlText, _dbConnection!);
                        DataTable dataTable = new DataTable();
                        dataAdapter.Fill(dataTable);
                        foreach (var row in dataTable.Rows)
                        {
                            var name = ((DataRow)row)["NAME"].ToString();
                            var adapter = new SnowflakeDbDataAdapter($"SHOW GRANTS TO SHARE {name}", _dbConnection!);
                            // Each share's grants land in a table named after the share, which
                            // GetDataProducts looks up by name.
                            adapter.Fill(_dataSet, name!);
                        }
                    }
                    break;
                case "Tasks":
                    if(HaveDatabaseReadRights)
                    {
                        // The database argument is switched to first, so that an unqualified
                        // schema in SHOW TASKS resolves inside that database.
                        if (database != null)
                        {
                            _dbConnection!.ChangeDatabase(database);
                        }
                        sqlText = $"SHOW TASKS IN {schema}";
                        var command = new SnowflakeDbDataAdapter(sqlText, _dbConnection!);
                        // Fill without a table name stores the SHOW output under the default table
                        // "Table"; what matters is that the SHOW runs as the session's last query.
                        command.Fill(_dataSet);
                        // RESULT_SCAN(LAST_QUERY_ID()) re-reads the SHOW output as a table, so it
                        // must run right after the SHOW on the same connection; this lets the
                        // filter and the "Tasks" table name apply.
                        sqlText = $"SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())) WHERE 1=1";
                        // SHOW output columns are lowercase and GetLikePart double-quotes the
                        // column name, so the filter column must be "name" rather than "NAME".
                        filter = GetSqlFilter(nameof(ListExtractAppliance.ElementInSchema), $"NAME".ToLower(), true);
                    }

                    break;
                case "Streams":
                    if(HaveDatabaseReadRights)
                    {
                        if (database != null)
                        {
                            _dbConnection!.ChangeDatabase(database);
                        }
                        // Same two-step pattern as tasks: SHOW, then RESULT_SCAN of the last
                        // query, filtered and filled under "Streams".
                        sqlText = $"SHOW STREAMS IN {schema}";
                        var command = new SnowflakeDbDataAdapter(sqlText, _dbConnection!);
                        command.Fill(_dataSet);
                        sqlText = $"SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())) WHERE 1=1";
                        filter = GetSqlFilter(nameof(ListExtractAppliance.ElementInSchema), $"NAME".ToLower(), true);
                    }
                    
                    break;
                case "SemanticLayer":
                    if(HaveDatabaseReadRights)
                    {
                        // sqlText is reassigned inside the loop below, so after the loop it holds
                        // the last statement built, and the shared tail runs that statement into
                        // the "SemanticLayer" table.
                        sqlText = $"SHOW SEMANTIC VIEWS IN DATABASE {_dbConnectionProvider.Database}";
                        var main = new SnowflakeDbDataAdapter(sqlText, _dbConnection!);
                        DataTable mainTable = new DataTable();
                        main.Fill(mainTable);
                        foreach (DataRow sv in mainTable.Rows)
                        {
                            var viewDatabase = sv["DATABASE_NAME"]?.ToString();
                            var viewSchema = sv["SCHEMA_NAME"]?.ToString();
                            var viewName = sv["NAME"]?.ToString();
                            // Rows lacking a database, schema or name cannot form a qualified DESC
                            // statement and are skipped.
                            if(string.IsNullOrEmpty(viewDatabase) || string.IsNullOrEmpty(viewSchema) || string.IsNullOrEmpty(viewName))
                                continue;

                            // Each part is double-quoted so mixed-case or special-character names
                            // are passed exactly as listed.
                            sqlText = $@"DESC SEMANTIC VIEW ""{viewDatabase}"".""{viewSchema}"".""{viewName}""";
                            var command = new SnowflakeDbDataAdapter(sqlText, _dbConnection!);
                            // Each semantic view's description is stored in a table named after
                            // the view, which GetSemanticViews reads back by name.
                            command.Fill(_dataSet, viewName);
                        }
                    }
                    break;
                case "PrimaryKey":
                    if(HaveDatabaseReadRights)
                        sqlText = $"SHOW PRIMARY KEYS IN DATABASE {_dbConnectionProvider.Database}";
                    break;
                default:
                    // This exception is caught by the general catch below and rethrown wrapped in
                    // a TechnicalException.
                    throw new NotImplementedException($"Extraction for {elementType} is not implemented.");
            }

            if (!string.IsNullOrEmpty(sqlText))
            {
                if (!string.IsNullOrEmpty(filter))
                {
                    // Example: "... WHERE 1=1" with filter "\"TABLE_NAME\" not like 'TMP\_%'"
                    // becomes "... WHERE 1=1 and \"TABLE_NAME\" not like 'TMP\_%'".
                    sqlText = sqlText + " and " + filter;
                }
                var dataAdapter = new SnowflakeDbDataAdapter(sqlText, _dbConnection!);
                // The table is named after elementType, which is the exact name the getters later
                // check for.
                dataAdapter.Fill(_dataSet, elementType);
            }
        }
        catch (SnowflakeDbException sfe)
        {
            // Other Snowflake errors are logged and swallowed, so no table is added and the
            // related getter later throws InvalidOperationException.
            Logger.Error(sfe, $"An error has occured during the {elementType} extraction");
            // Error 2003 while using INFORMATION_SCHEMA switches to account_usage and retries
            // once; the retry cannot recurse again because the flag is now false, and the flag
            // stays false until the next OpenConnection.
            if(sfe.ErrorCode == 2003 && HaveDatabaseReadRights){
                HaveDatabaseReadRights = false;
                Extract(elementType, schema, database);
            }
        }
        catch (Exception e)
        {
            // Wraps non-Snowflake failures, including the NotImplementedException for an unknown
            // element type.
            throw new TechnicalException(TechnicalExceptionCodesEnum.TechnologyConnectivityDatabaseExtractionNotImplementedException, $"An error has occured during the {elementType} extraction", e);
        }
    }
    protected override void ExtractColumns()
    {
        Extract("Columns");
    }

    /// <summary>
    /// Both extractions are needed: GetViews reads "View" rows and marks a row as materialized when
    /// a matching entry exists in the materialized table.
    /// </summary>
    protected override void ExtractViews()
    {
        Extract("View");
        //Views materialized
        Extract(ViewsMaterialized);
    }

    protected override void ExtractFunctions()
    {
        Extract("Function");
    }

    protected override void ExtractStoredProcedures()
    {
        Extract("StoredProcedure");
    }

    protected override void ExtractDatabases()
    {
        Extract("Bases");
    }

    protected override void ExtractSchemata()
    {
        Extract("Schema");
    }

    protected override void ExtractTables()
    {
        Extract("Tables");
    }
    
    /// <summary>
    /// SHOW PRIMARY KEYS output is not turned into constraints; GetColumns reads it to set
    /// ColumnElement.PrimaryKey.
    /// </summary>
    protected override void ExtractConstraints()
    {
        Extract("PrimaryKey");
    }

    /// <summary>
    /// Synonyms and database links are not extracted; GetSynonyms and GetDBLinks return null.
    /// </summary>
    protected override void ExtractSynonym()
    { }

    protected override void ExtractDBLink()
    { }
    
    protected override void ExtractDataProducts()
    {
        Extract("DataProduct");
    }
    
    protected override void ExtractSemanticViews()
    {
        Extract("SemanticLayer");
    }
    #endregion

    /// <summary>
    /// Builds a quoted-column LIKE condition where underscores are escaped so they match literally,
    /// for example value STG_% with isExclude gives "TABLE_NAME" not like 'STG\_%'.
    /// </summary>
    protected override string GetLikePart(string value, [StringSyntax(StringSyntaxAttribute.CompositeFormat)] string elementName, bool isExclude, bool isSqlFormat)
    {
        // Underscores are escaped before quotes are doubled, so both escapes survive into the
        // final literal.
        var v = EscapeSqlLiteral(value.Replace("_", @"\_"));
        var like = $@"like '{v}'";
        var not = string.Empty;
        if (isExclude)
        {
            not = "not";
        }
        return $$"""
                 "{{elementName}}" {{not}} {{like}}
                 """;
    }

    /// <summary>
    /// <see cref="DatabaseDiscoveryServiceBase.GetCommandAdapter(string, string, int?)"/>
    /// </summary>
    public override DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null)
    {
        // Targets the configured database and runs on the current _dbConnection, so the caller
        // must have opened the connection first.
        var sqlText = $@"SELECT * FROM {_dbConnectionProvider.Database}.{schema}.{table}";

        // A null, zero or negative lineNumber returns every row; a positive one, for example 100,
        // appends LIMIT 100.
        if (lineNumber is > 0)
        {
            sqlText += $@" LIMIT {lineNumber.Value}";
        }

        return new SnowflakeDbDataAdapter(sqlText, _dbConnection!);
    }
    #region Getters for elements from extracted datas
    /// <summary>
    /// As an iterator, this method checks the loaded data only when enumeration starts, not when it
    /// is called; the same holds for every yield-based getter below.
    /// </summary>
    public override IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains(nameof(ListCartographyElementType.Columns)))
        {
            throw new InvalidOperationException($"{nameof(ListCartographyElementType.Columns)} data have not been loaded");
        }

        // nameof yields "Columns", the same key that ExtractColumns passes to Extract.
        var columnRows = _dataSet.Tables[nameof(ListCartographyElementType.Columns)]?.Select($"TABLE_SCHEMA = '{schema}' AND TABLE_NAME = '{table}'");
        if (columnRows?.Length == 0)
        {
            Logger.Warn("No columns find with this parameters : \"schema name : {0}, table name = {1}\"", schema, table);
        }
        // The PrimaryKey table exists only when primary keys were extracted with read rights; when
        // it is missing this is null and every column gets PrimaryKey false.
        var rowprimaryKey = _dataSet.Tables["PrimaryKey"]?.Select($"schema_name = '{schema}' AND table_name = '{table}'");
        foreach (var pRow in columnRows!)
        {
            SqlDataType sqlDataType;
            // A value that fails to parse leaves the target at 0, so missing precision, scale or
            // length reads as 0.
            int.TryParse(pRow["NUMERIC_PRECISION"].ToString(), out var numericPrecision);
            int.TryParse(pRow["NUMERIC_SCALE"].ToString(), out var numericScale);
            int.TryParse(pRow["ORDINAL_POSITION"].ToString(), out var ordinalPosition);
            int.TryParse(pRow["DATETIME_PRECISION"].ToString(), out var datetimePrecision);
            int.TryParse(pRow["CHARACTER_MAXIMUM_LENGTH"].ToString(), out var length);
            // TryParse gives 0 for an empty value, so the choice of type follows whether a
            // datetime precision is present, not the parsed value.
            if (!string.IsNullOrEmpty(pRow["DATETIME_PRECISION"].ToString()))
            { 
                sqlDataType = new SqlDateTimeDataType
                {
                    IsIdentity = _snowflakeTools.ConvertStringToBoolean(pRow["IS_IDENTITY"].ToString()!),
                    AllowsNull = _snowflakeTools.ConvertStringToBoolean(pRow["IS_NULLABLE"].ToString()!),
                    TypeName = pRow["DATA_TYPE"].ToString()!,
                    Size = length,
                    NumericPrecision = numericPrecision,
                    NumericScale = numericScale,
                    DatetimePrecision = datetimePrecision
                };
            }
            else{
                sqlDataType = new SqlDataType
                {
                    IsIdentity = _snowflakeTools.ConvertStringToBoolean(pRow["IS_IDENTITY"].ToString()!),
                    AllowsNull = _snowflakeTools.ConvertStringToBoolean(pRow["IS_NULLABLE"].ToString()!),
                    TypeName = pRow["DATA_TYPE"].ToString()!,
                    Size = length,
                    NumericPrecision = numericPrecision,
                    NumericScale = numericScale
                };
            }
            // A column is marked as a primary key when any primary key row for the same schema and
            // table has the same column name.
            var result = new ColumnElement
            {
                DataType = _snowflakeTools.SqlDataTypeRedefinition(sqlDataType),
                Name = pRow["COLUMN_NAME"].ToString()!,
                TableName = pRow["TABLE_NAME"].ToString()!,
                Description = pRow["COMMENT"].ToString()!,
                PrimaryKey = rowprimaryKey != null && rowprimaryKey.Any(r => r["column_name"].ToString() == pRow["COLUMN_NAME"].ToString()),
                PositionNumber = ordinalPosition,
                InternalIdentifiant = (parentPath + "." + pRow["COLUMN_NAME"])
            };
            yield return result;
        }
    }

    /// <summary>
    /// Returns the views of one schema, and tags a view as materialized when SHOW MATERIALIZED
    /// VIEWS listed the same name in that schema.
    /// </summary>
    public override IEnumerable<ViewElement> GetViews(string schema, string parentPath)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains(ListCartographyElementType.View.ToString()))
        {
            throw new InvalidOperationException("Views data have not been loaded");
        }

        var viewRows = _dataSet.Tables[ListCartographyElementType.View.ToString()]?.Select($"TABLE_SCHEMA = '{schema}'");
        // SHOW output names the schema column SCHEMA_NAME, unlike TABLE_SCHEMA in the views table;
        // this is null when no materialized table was extracted.
        var materializedRows = _dataSet.Tables[ViewsMaterialized]?.Select($"SCHEMA_NAME= '{schema}'");
        foreach (var pRow in viewRows!)
        {
            TableElementTypeEnum tableElementType;
            if(materializedRows != null ? materializedRows.Any(pm => pm["NAME"].ToString() == pRow["TABLE_NAME"].ToString()):false)
            {
                tableElementType = TableElementTypeEnum.MaterializedView;
            }
            else{
                tableElementType = TableElementTypeEnum.View;
            }
            var result = new ViewElement
            {
                Name = pRow["TABLE_NAME"].ToString()!,
                ElementType = tableElementType,
                IsSecure = _snowflakeTools.ConvertStringToBoolean(pRow["IS_SECURE"].ToString()!),
                Description = pRow["COMMENT"].ToString()!,
                SqlDefinition = pRow["VIEW_DEFINITION"].ToString()!,
                InternalIdentifiant = (parentPath + "." + pRow["TABLE_NAME"])
            };
            // Updatability and insertability have no dedicated properties, so they are attached as
            // boolean extended information.
            result.AddExtendedInformation(new ExtendedInformation
            {
                Name = "IsUpdatable",
                Value = new ExtendedInformationValue(_snowflakeTools.ConvertStringToBoolean(pRow["IS_UPDATABLE"].ToString()!))
            });
            result.AddExtendedInformation(new ExtendedInformation
            {
                Name = "IsInsertableInto",
                Value = new ExtendedInformationValue(_snowflakeTools.ConvertStringToBoolean(pRow["INSERTABLE_INTO"].ToString()!))
            });
            yield return result;
        }
    }
    
    /// <summary>
    /// Yields one element per share whose database matches, with its shared tables and views taken
    /// from that share's grant table.
    /// </summary>
    public override IEnumerable<DataProductElement> GetDataProducts(string database)
    {
        // Without read rights no share data was extracted, so nothing is yielded and no load error
        // is raised.
        if(!HaveDatabaseReadRights)
            yield break;
        if (_dataSet == null || !_dataSet.Tables.Contains(ListCartographyElementType.DataProduct.ToString()))
        {
            throw new InvalidOperationException("Data products data have not been loaded");
        }
        var sds = _dataSet.Tables["DataProduct"]?.Select("DATABASE_NAME = '" + database + "'");
        foreach (var sd in sds!)
        {
            var name = sd["NAME"].ToString();
            var dP = new DataProductElement
            {
                Name = name!,
                TargetAccount = sd["target_accounts"].ToString()!,
                DataBaseName =  sd["database_name"].ToString()!,
                Description =  sd["COMMENT"].ToString()!,
                InternalIdentifiant = $"{_dbConnectionProvider.Server}.{database}(Snowflake).{name}"
            };
            if(!string.IsNullOrWhiteSpace(name) && _dataSet.Tables.Contains(name))
            {
                // Only SELECT grants count as shared content; grants of other privileges are
                // ignored.
                var grants = _dataSet.Tables[name]?.Select().Where(r => r["privilege"]?.ToString() == "SELECT");
                foreach (var grant in grants!)
                {
                    // Grant names are dot-separated: two parts mean schema.object in the given
                    // database, three mean database.schema.object; any other count leaves all
                    // three parts null.
                    var sharedElement = grant["NAME"]?.ToString()!.Split('.');
                    string? schemaStr = null;
                    string? databaseStr = null;
                    string? tableOrViewStr = null;

                    if (sharedElement!.Length == 2)
                    {
                        databaseStr = database;
                        schemaStr = sharedElement[0];
                        tableOrViewStr = sharedElement[1];
                    }
                    else if (sharedElement.Length == 3)
                    {
                        databaseStr = sharedElement[0];
                        schemaStr = sharedElement[1];
                        tableOrViewStr = sharedElement[2];
                    }

                    var schemaElement = new SchemaElement { Name = schemaStr!, Database = new DatabaseElement { Name = databaseStr!, Technology = "Snowflake", ToolTechnologyOrigin = TechnologyEnum.Snowflake } };
                    // granted_on is compared case-insensitively with the Table enum name, so TABLE
                    // gives a TableElement and every other object kind gives a ViewElement.
                    if (string.Equals(grant["granted_on"]?.ToString(), TableElementTypeEnum.Table.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        dP.AddElement(new TableElement { Name = tableOrViewStr!, Schema = schemaElement });
                    }
                    else{
                        dP.AddElement(new ViewElement { Name = tableOrViewStr!, Schema = schemaElement });
                    }
                }
            }
            yield return dP;
        }
    }
    
    /// <summary>
    /// Builds one semantic layer per listed view of the given database and schema, using the
    /// per-view DESC table stored by Extract under the view's name.
    /// </summary>
    public override IEnumerable<SemanticLayerElement> GetSemanticViews(string parentPath, string database, string schema)
    {
        if(!HaveDatabaseReadRights)
            yield break;
        if (_dataSet == null || !_dataSet.Tables.Contains(ListCartographyElementType.SemanticLayer.ToString()))
        {
            throw new InvalidOperationException("Semantic views data have not been loaded");
        }

        var semanticViews = _dataSet.Tables[ListCartographyElementType.SemanticLayer.ToString()]?.
            Select($"DATABASE_NAME = '{database}' AND SCHEMA_NAME = '{schema}'");
        foreach (var sv in semanticViews!)
        {
            var svName = sv["NAME"]?.ToString();
            // Views whose description table is missing are skipped rather than yielded without
            // content.
            if(string.IsNullOrWhiteSpace(svName) || !_dataSet.Tables.Contains(svName))
                continue;
            
            var result = new SemanticLayerElement
            {
                Name = svName,
                Description = sv["COMMENT"]?.ToString(),
                InternalIdentifiant = parentPath + "." + svName
            };

            var definitions = _dataSet.Tables[svName]?.Select();
            // The definition is the property_value of the EXTENSION row, or null when there is
            // none.
            result.Definition = definitions!
                .FirstOrDefault(r => r["object_kind"]?.ToString() == "EXTENSION")?
                ["property_value"]
                ?.ToString();

            // Rows of kind TABLE are grouped by logical table name, each group carrying that
            // table's properties, and each group becomes one dataset.
            var logicalTables = definitions!
                .Where(r => r["object_kind"]?.ToString() == "TABLE")
                .GroupBy(r => r["object_name"]?.ToString());
                
            foreach (var rowGroup in logicalTables!)
            {
                var dataset = new DatasetElement
                {
                    Name = rowGroup.Key,
                    SemanticLayer = result,
                    InternalIdentifiant = result.InternalIdentifiant + "." + rowGroup.Key
                };

                // The base table's database, schema and name come from three property rows of the
                // group, which together give the dataset's source table.
                var catalog = rowGroup.FirstOrDefault(r => r["property"]?.ToString() == "BASE_TABLE_DATABASE_NAME")?["property_value"]?.ToString()!;
                var schemaP = rowGroup.FirstOrDefault(r => r["property"]?.ToString() == "BASE_TABLE_SCHEMA_NAME")?["property_value"]?.ToString()!;
                var table = rowGroup.FirstOrDefault(r => r["property"]?.ToString() == "BASE_TABLE_NAME")?["property_value"]?.ToString()!;

                dataset.AddSourceElement(new TableElement { Name = table, Schema = new SchemaElement { Name = schemaP, Database = new DatabaseElement { Name = catalog, Technology = "Snowflake", ToolTechnologyOrigin = TechnologyEnum.Snowflake } } });
                // Metrics belong to a logical table through parent_entity and are grouped by
                // metric name so that each metric's properties are read together.
                foreach (var columnGroup in definitions?
                             .Where(r => r["object_kind"]?.ToString() == "METRIC" 
                                         && r["parent_entity"]?.ToString() == rowGroup.Key)
                             .GroupBy(r => r["object_name"]?.ToString())!)
                {
                    var objectName = columnGroup.Key;
                    var formule = columnGroup.FirstOrDefault(r => r["property"]?.ToString() == "EXPRESSION")?["property_value"]?.ToString()!;
                    var aggregate = formule;
                    // Example: logical table orders on base DB.S.RAW with expression
                    // SUM(orders.amt) gives select SUM(DB.S.RAW.amt) from DB.S.RAW, while
                    // Aggregate keeps SUM(orders.amt).
                    formule = formule.Replace(rowGroup.Key!, $"{catalog}.{schemaP}.{table}", StringComparison.InvariantCultureIgnoreCase);
                    // An expression that already contains select is kept as a full query instead
                    // of being wrapped.
                    if (!formule.Contains("select", StringComparison.InvariantCultureIgnoreCase))
                    {
                        formule =  $"select {formule} from {catalog}.{schemaP}.{table}";
                    }
                    var comment = columnGroup.FirstOrDefault(r => r["property"]?.ToString() == "COMMENT")?["property_value"]?.ToString()!;
                    var svo = new SemanticLayerObjectElement
                    {
                        Name = objectName,
                        FormuleSelect = formule,
                        Aggregate = aggregate,
                        Description = comment,
                        TypeObject = "METRIC",
                        InternalIdentifiant = dataset.InternalIdentifiant + "." + objectName
                    };

                    dataset.AddElement(svo);
                }
                
                result.AddElement(dataset);
            }
                
            yield return result;
        }
    }
    
    public override IEnumerable<SynonymElement>? GetSynonyms(string schema, string parentPath)
    {
        return null;
    }

    public override IEnumerable<DBLinkElement>? GetDBLinks(string parentPath)
    {
        return null;
    }

    /// <summary>
    /// The loaded-data check uses the enum name, while the rows are read from the literal
    /// "Function" table that ExtractFunctions fills.
    /// </summary>
    public override IEnumerable<FunctionElement>? GetFunctions(string schema, string parentPath)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains(ListCartographyElementType.Function.ToString()))
        {
            throw new InvalidOperationException("Functions data have not been loaded");
        }

        var functionRows = _dataSet.Tables["Function"]?.Select($"FUNCTION_SCHEMA = '{schema}'");
        foreach (var pRow in functionRows!)
        {
            int.TryParse(pRow["NUMERIC_PRECISION"].ToString(), out var numericPrecision);
            int.TryParse(pRow["NUMERIC_SCALE"].ToString(), out var numericScale);
            int.TryParse(pRow["CHARACTER_MAXIMUM_LENGTH"].ToString(), out var length);
            // Function return types carry no identity or nullability, so only the type name, size,
            // precision and scale are set.
            var sqlDataType = new SqlDataType
            {
                TypeName = pRow["DATA_TYPE"].ToString()!,
                Size = length,
                NumericPrecision = numericPrecision,
                NumericScale = numericScale
            };
            var result = new FunctionElement
            {
                Name = pRow["FUNCTION_NAME"].ToString()!,
                Description = pRow["COMMENT"].ToString()!,
                FunctionDefinition = pRow["FUNCTION_DEFINITION"].ToString()!,
                DataType = _snowflakeTools.SqlDataTypeRedefinition(sqlDataType),
                InternalIdentifiant = (parentPath + "." + pRow["FUNCTION_NAME"])
            };
            result.AddExtendedInformation(new ExtendedInformation
            {
                Name = "Volatility",
                Value = new ExtendedInformationValue(pRow["VOLATILITY"].ToString()!)
            });
            yield return result;
        }
    }
    
    /// <summary>
    /// Always empty; primary keys are reported through GetColumns instead.
    /// </summary>
    public override IEnumerable<ConstraintElementBase>? GetConstraints(string schema, string table, string parentPath)
    {
        return new List<ConstraintElementBase>();
    }
    #endregion
    
    #region GetDataBases/Schemata/Tables
    /// <summary>
    /// Yields every non-deleted database from account_usage, not only the configured one; for
    /// example server acct and database SALES give the identifier acct.SALES(Snowflake).
    /// </summary>
    public override IEnumerable<DatabaseElement> GetDatabases()
    {
        if (_dataSet == null || !_dataSet.Tables.Contains("Bases"))
        {
            throw new InvalidOperationException("Databases data have not been loaded");
        }

        var baseRows = _dataSet.Tables["Bases"]?.Select();
        foreach (var pRow in baseRows!)
        {
            var result = new DatabaseElement
            {
                Name = pRow["DATABASE_NAME"].ToString()!,
                Description = pRow["COMMENT"].ToString()!,
                Technology = "Snowflake",
                Uid = pRow["DATABASE_ID"].ToString()!,
                InternalIdentifiant = ($"{_dbConnectionProvider.Server}.{pRow["DATABASE_NAME"].ToString()}(Snowflake)")
            };
            yield return result;
        }
    }

    public override DatabaseElement? GetDatabase(string database)
    {
        if (_dataSet == null || (!_dataSet.Tables.Contains("Bases") && !_dataSet.Tables.Contains("AllDatabases")))
        {
            throw new InvalidOperationException("Databases data have not been loaded");
        }

        // Unlike the iterators, this throws at once; First throws InvalidOperationException when
        // no row has the requested name.
        var pRow = _dataSet.Tables["Bases"]!.Select($"DATABASE_NAME = '{database}'")!.First();
        var result = new DatabaseElement
        {
            Name = pRow["DATABASE_NAME"].ToString()!,
            Description = pRow["COMMENT"].ToString()!,
            Technology = "Snowflake",
            Uid = pRow["DATABASE_ID"].ToString()!,
            InternalIdentifiant = ($"{_dbConnectionProvider.Server}.{pRow["DATABASE_NAME"].ToString()}(Snowflake)")
        };
        return result;
    }

    public override IEnumerable<SchemaElement> GetSchemata( string database, string parentPath)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains("Schema"))
        {
            throw new InvalidOperationException("Schemata data have not been loaded");
        }

        // INFORMATION_SCHEMA is excluded because it is Snowflake's system catalog, not a user
        // schema.
        var schemaRows = _dataSet.Tables["Schema"]?.Select("CATALOG_NAME = '" + database + "' AND SCHEMA_NAME <> 'INFORMATION_SCHEMA'");
        foreach (var pRow in schemaRows!)
        {
            var result = new SchemaElement
            {
                Name = pRow["SCHEMA_NAME"].ToString()!,
                Description = pRow["COMMENT"].ToString()!,
                Uid = pRow["SCHEMA_ID"].ToString()!,
                InternalIdentifiant = (parentPath + "." + pRow["SCHEMA_NAME"])
            };
            yield return result;
        }
    }

    public override SchemaElement? GetSchema(string database, string schema, string parentPath)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains("Schema"))
        {
            throw new InvalidOperationException("Schemata data have not been loaded");
        }

        // First throws InvalidOperationException when the database and schema pair is not in the
        // extracted rows.
        var pRow = _dataSet.Tables["Schema"]!.Select("CATALOG_NAME = '" + database + "' AND SCHEMA_NAME = '" + schema + "'")!.First();
        var result = new SchemaElement
        {
            Name = pRow["SCHEMA_NAME"].ToString()!,
            Description = pRow["COMMENT"].ToString()!,
            Uid = pRow["SCHEMA_ID"].ToString()!,
            InternalIdentifiant = (parentPath + "." + pRow["SCHEMA_NAME"])
        };
        return result;
    }

    public override IEnumerable<TableElement> GetTables(string schema, string database, string parentPath)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains("Tables"))
        {
            throw new InvalidOperationException("Tables data have not been loaded");
        }

        // Only BASE TABLE rows are returned, so views come from GetViews instead, and the table
        // name doubles as Uid.
        var tableRows = _dataSet.Tables["Tables"]?.Select("TABLE_SCHEMA = '" + schema + "' AND TABLE_CATALOG = '" + database + "' AND TABLE_TYPE = 'BASE TABLE'");
        foreach (var pRow in tableRows!)
        {
            var result = new TableElement
            {
                Name = pRow["TABLE_NAME"].ToString()!,
                Uid = pRow["TABLE_NAME"].ToString()!,
                ElementType = TableElementTypeEnum.Table,
                Description = pRow["COMMENT"].ToString()!,
                InternalIdentifiant = (parentPath + "." + pRow["TABLE_NAME"])
            };
            yield return result;
        }
    }
    #endregion

    /// <summary>
    /// Requires a server in the connection settings and uses it as both name and identifier.
    /// </summary>
    public override DBServerElement? GetEntryServer()
    {
        if (string.IsNullOrEmpty(_dbConnectionProvider.Server))
        {
            throw new InvalidOperationException("No entry server specified in connection");
        }

        return new DBServerElement
        {
            Name = _dbConnectionProvider.Server,
            InternalIdentifiant = _dbConnectionProvider.Server ?? ""
        };
    }

    /// <summary>
    /// Builds a bare element from the configured database name, without reading extracted data.
    /// </summary>
    public override DatabaseElement? GetEntryDatabase()
    {
        if (string.IsNullOrEmpty(_dbConnectionProvider.Database))
        {
            throw new InvalidOperationException("No entry database specified in connection");
        }

        return new DatabaseElement
        {
            Name = _dbConnectionProvider.Database
        };
    }

    /// <summary>
    /// Builds a bare element from the configured research schema name, without reading extracted
    /// data.
    /// </summary>
    public override SchemaElement? GetEntryResearchSchema()
    {
        if (string.IsNullOrEmpty(_dbConnectionProvider.ResearchSchema))
        {
            throw new InvalidOperationException("No entry research schema specified in connection");
        }

        return new SchemaElement
        {
            Name = _dbConnectionProvider.ResearchSchema
        };

    }
    /// <summary>
    /// Reads the "StoredProcedure" table and maps the language text to ProcedureLanguageEnum.
    /// </summary>
    public override IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains("StoredProcedure"))
        {
            throw new InvalidOperationException("Procedures data have not been loaded");
        }

        var procedureRows = _dataSet.Tables["StoredProcedure"]?.Select("PROCEDURE_SCHEMA = '" + schema + "'");
        foreach (var pRow in procedureRows!)
        {
            var result = new StoredProcedureElement
            {
                Name = pRow["PROCEDURE_NAME"].ToString()!,
                SQLDefinition = pRow["PROCEDURE_DEFINITION"].ToString()!,
                ProcedureLanguage = ProcedureLanguageEnumExtensions.StringToProcedureLanguageEnum(pRow["PROCEDURE_LANGUAGE"].ToString()!),
                InternalIdentifiant = parentPath + "." + pRow["PROCEDURE_NAME"]
            };
            yield return result;
        }
    }

    /// <summary>
    /// Runs its own extraction for the given schema each time it is enumerated, because SHOW TASKS
    /// is scoped to one schema.
    /// </summary>
    public override IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath)
    {
        if(!HaveDatabaseReadRights)
            yield break;
        //Clear TasksTable if Exists
        OpenConnection();
        // Rows left from the previous schema are cleared first, because Fill would otherwise
        // append to the existing "Tasks" table.
        _dataSet!.Tables["Tasks"]?.Clear();
        // A Snowflake error here is only logged inside Extract, leaving either no table or an
        // empty one, so the loop below yields nothing.
        Extract("Tasks", schema, database);
        CloseConnection();
        if(_dataSet != null && _dataSet.Tables.Contains("Tasks"))
        {
            var taskRows = _dataSet.Tables["Tasks"]?.Select();
            foreach (var pRow in taskRows!)
            {
                var result = new TasksElement()
                {
                    Name = pRow[nameof(TasksElement.Name)].ToString()!,
                    Description = pRow["comment"].ToString()!,
                    Uid = pRow["id"].ToString()!,
                    SqlDefinition = pRow["definition"].ToString()!,
                    InternalIdentifiant = parentPath + "." + pRow[nameof(TasksElement.Name)]
                };
                yield return result;
            }
        }
    }

    /// <summary>
    /// Extracts streams per schema on demand, following the same open, clear, extract and close
    /// sequence as GetTasks.
    /// </summary>
    public override IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath)
    {
        if(!HaveDatabaseReadRights)
            yield break;
        //Clear StreamsTable if Exists
        OpenConnection();
        // Earlier rows are cleared so that only this schema's streams remain after Fill appends.
        _dataSet!.Tables["Streams"]?.Clear();
        Extract("Streams", schema, database);
        CloseConnection();
        if(_dataSet != null && _dataSet.Tables.Contains("Streams"))
        {
            var streamsRows = _dataSet.Tables["Streams"]?.Select();
            foreach (var pRow in streamsRows!)
            {
                // We don't manage all Streams Attributes like erorrIfMissing or bundleID
                var result = new StreamElement()
                {
                    Name = pRow[nameof(StreamElement.Name)].ToString()!,
                    ElementType = TableElementTypeEnum.Stream,
                    Description = pRow["comment"].ToString()!,
                    Uid = pRow[nameof(StreamElement.Name)].ToString()!,
                    InternalIdentifiant = parentPath + "." + pRow[nameof(StreamElement.Name)]
                };
                var tableRelated = pRow["TABLE_NAME"].ToString()!;
                // The source table must be fully qualified, for example DB.SCH.T gives table T in
                // schema SCH of database DB.
                var tableList = tableRelated.Split('.').ToList();
                if(tableList.Count !=3)
                {
                    Logger.Warn("The source table name " + tableRelated + " is not in the expected format 'database.schema.table'");
                    // A stream whose source table has an unexpected format is skipped entirely,
                    // not yielded without a source.
                    continue;
                }
                var table = new TableElement()
                {
                    Name = tableList[2],
                    Schema = new SchemaElement()
                    {
                        Name = tableList[1],
                        Database = new DatabaseElement()
                        {
                            Name = tableList[0],
                            Technology = "Snowflake"
                        }
                    }
                };
                // The source table is attached as a child element of the stream before the stream
                // is yielded.
                result.AddElement(table);
                yield return result;
            }
        }
    }
}
