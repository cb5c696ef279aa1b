using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;
using Microsoft.Data.SqlClient;

namespace CalreVik.Connectivity.SqlServer;

/// <summary>
/// Implementation of data base discovery service on SqlServer instance.
/// </summary>
/// <seealso cref="DatabaseDiscoveryServiceBase" />
public class SqlServerDiscoveryService : DatabaseDiscoveryServiceBase
{
    /// <summary>
    /// The database connection provider
    /// </summary>
    private readonly SqlServerConnectionProvider _dbConnectionProvider;

    /// <summary>
    /// The SQL server tools
    /// </summary>
    private readonly SqlServerTools _sqlServerTools;

    /// <summary>
    /// The database connection
    /// </summary>
    private SqlConnection _dbConnection;

    /// <summary>
    /// The data set
    /// </summary>
    private DataSet _dataSet;

    public SqlServerDiscoveryService(SqlServerConnectionProvider dbConnectionProvider, NLog.ILogger logger = null)
        : base(logger, dbConnectionProvider)
    {
        _dbConnectionProvider = dbConnectionProvider;
        _sqlServerTools = new SqlServerTools(logger);
    }

    /// <summary>
    /// Sets the database.
    /// </summary>
    /// <param name="databaseName">Name of the database.</param>
    public override void SetDatabase(string databaseName)
    {
        // The database name is stored in the provider's Schema property, and every Extract query
        // later switches to it with "use". The connection string is rebuilt here so that the next
        // OpenConnection targets the new database.
        _dbConnectionProvider.SetSchema(databaseName);
    }

    /// <summary>
    /// Tests the connection.
    /// </summary>
    /// <returns>The result of the connection.</returns>
    public override IConnectionResult TestConnection()
    {
        // IsConnectionOk stays false unless the opened connection reports Open, so a failure and
        // an unexpected state look the same to the caller.
        var conRes = new ConnectionResult();
        try
        {
            // OpenConnection wraps failures in a TechnicalException. The catch below turns it into
            // a "LoggingConnectivityError" message, so this method never throws for connection
            // problems.
            OpenConnection();
            if (_dbConnection.State == ConnectionState.Open)
            {
                conRes.IsConnectionOk = true;
                CloseConnection();
            }
        }
        catch (Exception ex)
        {
            conRes.ReturnMessages.Add(new GlobalConnectivityMessage
            {
                ComplementMessage = ex.Message, ScheduleMessageKey = "LoggingConnectivityError"
            });
        }

        return conRes;
    }

    /// <summary>
    /// Opens the SQL server connection.
    /// </summary>
    /// <exception cref="TechnicalException">A technical error has occured during the sql server connection opening, contact administrator with the following error code for help (Code 170).</exception>
    protected override void OpenConnection()
    {
        try
        {
            // Each call fetches a new connection from the provider and replaces the previous
            // reference, so close the old one first if it must not stay open.
            _dbConnection = (SqlConnection)_dbConnectionProvider.GetConnection();
            _dbConnection.Open();
        }
        catch (Exception ex)
        {
            throw new TechnicalException(
                TechnicalExceptionCodesEnum.SqlServerConnectionOpeningError,
                "An error has occured during the Sql Server connection opening", ex);
        }
    }

    /// <summary>
    /// Closes the SQL server connection.
    /// </summary>
    protected override void CloseConnection()
    {
        try
        {
            // The null-conditional makes this a no-op when no connection was ever opened. Close
            // errors are only logged, so cleanup never hides an exception raised earlier.
            if (_dbConnection?.State != ConnectionState.Closed)
                _dbConnection?.Close();
        }
        catch (Exception ex)
        {
            Logger.Warn(ex, "An error has occured during the Sql Server connection closing");
        }
    }

    #region Extract methods

    /// <summary>
    /// Extracts the columns.
    /// </summary>
    /// <exception cref="TechnicalException">A technical error has occured during the sql server columns recuperation, contact administrator with the following error code for help (Code 180).</exception>
    protected override void ExtractColumns()
    {
        var sqlRequest = string.Empty;
        try
        {
            // One DataSet is created lazily and shared by every Extract method and by
            // PreviewTable. Each method fills its own named table, which the matching Get method
            // looks up by the same name.
            if (_dataSet == null)
                _dataSet = new DataSet();
            // Database names are bracket-quoted, and any "]" is doubled so the name cannot end the
            // identifier early. For example, "a]b" becomes "use [a]]b];".
            var da = new SqlDataAdapter("use [" + _dbConnectionProvider.Schema?.Replace("]", "]]") + "]; " + "SELECT sc.column_id AS ID_COL, " +
                                        "sc.name AS NAME, " +
                                        "sc.precision AS DATA_PRECISION, " +
                                        "sc.scale as DATA_SCALE, " +
                                        "sc.is_nullable AS[NULLABLE], " +
                                        "sc.column_id AS COL_ORDER, " +
                                        "sc.object_id AS Parent_ID, " +
                                        "st.name AS DATA_TYPE, " +
                                        "CASE WHEN st.name IN('nchar', 'nvarchar') " +
                                        "THEN CAST(sc.max_length / 2 AS VARCHAR(4)) " +
                                        "WHEN st.name IN('int', 'decimal', 'numeric', 'float', 'real') " +
                                        "THEN CAST(sc.precision AS varchar(4)) " +
                                        "ELSE CAST(sc.max_length AS VARCHAR(4)) " +
                                        "END AS DATA_LENGTH, " +
                                        "STUFF((SELECT" +
                                        "[name] + ' : ' + CAST([value] AS VARCHAR(MAX)) + '\r\n' " +
                                        "FROM sys.extended_properties " +
                                        "WHERE major_id = sc.object_id and minor_id = sc.column_id and class = 1 " +
                                        "FOR XML PATH(''),TYPE" +
                                        ").value('(./text())[1]', 'NVARCHAR(MAX)') ,1,0,'') " +
                                        "AS CMT " +
                                        "from sys.columns sc " +
                                        "left join sys.types as st on sc.user_type_id = st.user_type_id", _dbConnection);
            // The table name "Columns" must stay in step with the check in GetColumns.
            da.Fill(_dataSet, "Columns");
            
        }
        catch (Exception ex)
        {
            throw new TechnicalException(
                TechnicalExceptionCodesEnum.SqlServerDatabasesRecuperationError,
                "An error has occured during the columns recuperation", ex);
        }
    }

    /// <summary>
    /// Extracts the tables.
    /// </summary>
    /// <exception cref="TechnicalException">A technical error has occured during the sql server tables recuperation, contact administrator with the following error code for help (Code 180).</exception>
    protected override void ExtractTables()
    {
        var sqlRequest = string.Empty;
        try
        {
            if (_dataSet == null)
                _dataSet = new DataSet();
            sqlRequest = "use [" + _dbConnectionProvider.Schema?.Replace("]", "]]") + "]; " +
                         "select distinct " +
                         " a.name, " +
                         "a.object_id, " +
                         "a.schema_id, " +
                         "a.create_date, " +
                         "a.modify_date " +
                         ", STUFF((SELECT " +
                         "[name] + ' : ' + CAST([value] AS VARCHAR(MAX)) + '\r\n' " +
                         "FROM sys.extended_properties " +
                         "WHERE(major_id = a.object_id) " +
                         "FOR XML PATH(''),TYPE" +
                         ").value('(./text())[1]', 'NVARCHAR(MAX)') ,1,0,'') " +
                         "AS CMT " +
                         "from sys.tables a " +
                         "group by a.name, a.object_id, a.schema_id,a.create_date, a.modify_date ";

            var da = new SqlDataAdapter(sqlRequest, _dbConnection);
            da.Fill(_dataSet, "Tables");

        }
        catch (SqlException sqlEx)
        {
            Logger.Error("An error has occured during the views recuperation : " + sqlRequest);
            Logger.Error(sqlEx, "An error has occured during the tables recuperation");
        }
        catch (Exception excep)
        {
            Logger.Error("An error has occured during the views recuperation : " + sqlRequest);
            throw new TechnicalException(
                TechnicalExceptionCodesEnum.SqlServerDatabasesRecuperationError,
                "An error has occured during the tables recuperation", excep);
        }
    }

    /// <summary>
    /// Extracts the views.
    /// </summary>
    /// <exception cref="TechnicalException">A technical error has occured during the sql server views recuperation, contact administrator with the following error code for help (Code 180).</exception>
    protected override void ExtractViews()
    {
        var sqlRequest = string.Empty;
        try
        {
            if (_dataSet == null)
                _dataSet = new DataSet();
            // The inner join keeps only views that have a row in sys.sql_modules, which supplies
            // the definition text. is_ms_shipped = 0 drops objects shipped with the server.
            sqlRequest =
                "use [" + _dbConnectionProvider.Schema?.Replace("]", "]]") + "]; " +
                "select a.name, a.object_id, a.schema_id, a.create_date, a.modify_date, vw_desc.definition " +
                ", STUFF((SELECT [name] + ' : ' + CAST([value] AS VARCHAR(MAX)) + '\r\n' " +
                "FROM sys.extended_properties " +
                "WHERE(major_id = a.object_id) " +
                "FOR XML PATH(''),TYPE" +
                ").value('(./text())[1]', 'NVARCHAR(MAX)') ,1,0,'') " +
                "AS CMT " +
                "from sys.all_views a " +
                "inner JOIN sys.sql_modules AS vw_desc WITH(NOLOCK) ON vw_desc.OBJECT_ID = a.object_id " +
                "where is_ms_shipped = 0 " +
                "group by a.name, a.object_id, a.schema_id, a.create_date, a.modify_date, vw_desc.definition";
            var da = new SqlDataAdapter(sqlRequest, _dbConnection);
            da.Fill(_dataSet, "Views");
        }
        catch (Exception ex)
        {
            Logger.Error("An error has occured during the views recuperation " + sqlRequest);

            throw new TechnicalException(
                TechnicalExceptionCodesEnum.SqlServerDatabasesRecuperationError,
                "An error has occured during the views recuperation", ex);
        }
    }

    /// <summary>
    /// Extracts the synonym.
    /// </summary>
    /// <exception cref="TechnicalException">A technical error has occured during the sql server synonyms recuperation, contact administrator with the following error code for help (Code 180).</exception>
    protected override void ExtractSynonym()
    {
        var sqlRequest = string.Empty;
        try
        {
            if (_dataSet == null)
                _dataSet = new DataSet();
            // base_object_name holds the target as written when the synonym was created.
            // GetSynonyms splits it into owner and table.
            sqlRequest =
                "use [" + _dbConnectionProvider.Schema?.Replace("]", "]]") + "]; " +
                "select a.name, a.object_id, a.schema_id, a.create_date, a.modify_date, a.base_object_name " +
                ", STUFF((SELECT [name] + ' : ' + CAST([value] AS VARCHAR(MAX)) + '\r\n' " +
                "FROM sys.extended_properties " +
                "WHERE(major_id = a.object_id) " +
                "FOR XML PATH(''),TYPE" +
                ").value('(./text())[1]', 'NVARCHAR(MAX)') ,1,0,'') " +
                "AS CMT " +
                "from sys.synonyms as a " +
                "where is_ms_shipped = 0 " +
                "group by a.name, a.object_id, a.schema_id, a.create_date, a.modify_date, a.base_object_name";
            var da = new SqlDataAdapter(sqlRequest, _dbConnection);
            da.Fill(_dataSet, "Synonyms");
        }
        catch (Exception ex)
        {
            Logger.Error("An error has occured during the synonyms recuperation " + sqlRequest);

            throw new TechnicalException(
                TechnicalExceptionCodesEnum.SqlServerDatabasesRecuperationError,
                "An error has occured during the views recuperation", ex);
        }
    }

    /// <summary>
    /// Extracts the database link. Not used in sql server.
    /// </summary>
    protected override void ExtractDBLink()
    {
    }

    /// <summary>
    /// Extracts the constraints.
    /// </summary>
    protected override void ExtractConstraints()
    {
    }

    /// <summary>
    /// Extracts the databases.
    /// </summary>
    /// <exception cref="TechnicalException">A technical error has occured during the sql server database recuperation, contact administrator with the following error code for help (Code 180).</exception>
    protected override void ExtractDatabases()
    {
        var sqlRequest = string.Empty;
        try
        {
            if (_dataSet == null)
                _dataSet = new DataSet();
            // When a database is set, the query switches to it before listing sys.databases. The
            // other branches run in whatever database the connection opened on. sqlRequest starts
            // empty, so += behaves like a plain assignment here.
            if (!string.IsNullOrEmpty(_dbConnectionProvider.Schema))
            {
                sqlRequest = $"use [{_dbConnectionProvider.Schema.Replace("]", "]]")}]; ";
                sqlRequest += @"SELECT name, database_id, create_date FROM sys.databases";
            }
            else if (_dbConnectionProvider.Version == SqlServerVersionEnum.SqlAzure)
            {
                // The SqlAzure (version 12) branch joins sys.database_service_objectives to add edition,
                // service objective and elastic pool columns. It leaves out rows whose edition is
                // 'DataWarehouse'. GetDatabases and GetDatabase read only name and database_id, so
                // the extra columns are not mapped.
                sqlRequest += "SELECT db.name, " +
                              " db.database_id, " +
                              " db.create_date , ds.edition AS [Edition] , " +
                              "ds.service_objective AS [Service Objective] , " +
                              "ds.elastic_pool_name AS [elastic pool name] " +
                              "FROM sys.database_service_objectives ds " +
                              "JOIN sys.databases db ON ds.database_id = db.database_id " +
                              "Where  ds.edition!='DataWarehouse'";
            }
            else
                sqlRequest += "SELECT name, database_id, create_date FROM sys.databases";

            var da = new SqlDataAdapter(sqlRequest, _dbConnection);
            // Both GetDatabases and GetDatabase read the table named "AllDatabases".
            da.Fill(_dataSet, "AllDatabases");
        }
        catch (Exception excep)
        {
            throw new TechnicalException(
                TechnicalExceptionCodesEnum.SqlServerDatabasesRecuperationError,
                "An error has occured during the databases recuperation", excep);
        }
    }

    /// <summary>
    /// Extracts the SCHEMATA.
    /// </summary>
    /// <exception cref="TechnicalException">A technical error has occured during the sql server schemata recuperation, contact administrator with the following error code for help (Code 180).</exception>
    protected override void ExtractSchemata()
    {
        var sqlRequest = string.Empty;
        try
        {
            if (_dataSet == null)
                _dataSet = new DataSet();
            // Only schemas whose owning principal has database access (hasdbaccess = 1) are
            // listed. Schemas owned by roles without that flag are left out.
            sqlRequest = $"use [{_dbConnectionProvider.Schema?.Replace("]", "]]")}]; " +
                         @"SELECT s.name as name, schema_id FROM sys.schemas s Inner JOIN sys.sysusers u ON s.principal_id = u.uid where u.hasdbaccess = 1";
            var da = new SqlDataAdapter(sqlRequest, _dbConnection);
            da.Fill(_dataSet, "Schemata");
        }
        catch (Exception ex)
        {
            Logger.Error("An error has occured during the schemata recuperation " + sqlRequest);
            throw new TechnicalException(
                TechnicalExceptionCodesEnum.SqlServerDatabasesRecuperationError,
                "An error has occured during the schemata recuperation", ex);
        }
    }

    /// <summary>
    /// Extracts the functions.
    /// </summary>
    /// <exception cref="TechnicalException">A technical error has occured during the sql server functions recuperation, contact administrator with the following error code for help (Code 180).</exception>
    protected override void ExtractFunctions()
    {
        var sqlRequest = string.Empty;
        try
        {
            if (_dataSet == null)
                _dataSet = new DataSet();
            // In this query sysobjects.uid holds the schema id; it is not a user id. It is exposed
            // as schema_id so that GetFunctions can filter on it.
            sqlRequest = $"use [{_dbConnectionProvider.Schema?.Replace("]", "]]")}]; SELECT so.uid as schema_id, " +
                         "so.name as name, so.id as id, so.type as type, sm.definition " +
                         "FROM sysobjects as so " +
                         "inner join sys.sql_modules as sm on so.id = sm.object_id " +
                         "inner join sys.schemas as s on s.schema_id = so.uid " +
                         "WHERE so.type in ('FN', 'IF') " +
                         "AND so.category = '0' " +
                         "ORDER BY so.uid,so.type, so.name";
            var da = new SqlDataAdapter(sqlRequest, _dbConnection);
            da.Fill(_dataSet, "Functions");
        }
        catch (Exception ex)
        {
            Logger.Error("An error has occured during the functions recuperation " + sqlRequest);
            throw new TechnicalException(
                TechnicalExceptionCodesEnum.SqlServerDatabasesRecuperationError,
                "An error has occured during the functions recuperation", ex);
        }
    }

    /// <summary>
    /// Extracts the stored procedures.
    /// </summary>
    /// <exception cref="TechnicalException">A technical error has occured during the sql server stored prodecures recuperation, contact administrator with the following error code for help (Code 180).</exception>
    protected override void ExtractStoredProcedures()
    {
        var sqlRequest = string.Empty;
        try
        {
            if (_dataSet == null)
                _dataSet = new DataSet();
            // This query keeps only stored procedures (type 'P'), with the same schema_id alias
            // and category 0 filter as the function query.
            sqlRequest = $"use [{_dbConnectionProvider.Schema?.Replace("]", "]]")}]; SELECT so.uid as schema_id, " +
                         "so.name as name, so.id as id, sm.definition " +
                         "FROM sysobjects as so " +
                         "inner join sys.sql_modules as sm on so.id = sm.object_id " +
                         "inner join sys.schemas as s on s.schema_id = so.uid " +
                         "WHERE so.type = 'P' " +
                         "AND so.category = '0' " +
                         "ORDER BY so.uid,so.type, so.name";
            var da = new SqlDataAdapter(sqlRequest, _dbConnection);
            // The table name "StoredProdecures" is spelled this way on purpose to match the lookup
            // in GetStoredProcedures. Change both together.
            da.Fill(_dataSet, "StoredProdecures");
        }
        catch (Exception ex)
        {
            Logger.Error("An error has occured during the stored prodecure recuperation " + sqlRequest);
            throw new TechnicalException(
                TechnicalExceptionCodesEnum.SqlServerDatabasesRecuperationError,
                "An error has occured during the stored prodecure recuperation", ex);
        }
    }

    #endregion

    /// <summary>
    /// Extracts table data.
    /// </summary>
    /// <param name="schema">The database identity where the table is.</param>
    /// <param name="table">The table name.</param>
    /// <param name="lineNumber">The number of lines to extract.</param>
    /// <returns>The data.</returns>
    public override IEnumerable<RowElementValue> PreviewTable(string schema, string table, int? lineNumber = null)
    {
        // The connection is opened outside the try, so an opening failure propagates as
        // TechnicalException. Query errors inside the try are only logged, and the rows collected
        // so far, possibly none, are returned.
        OpenConnection();
        var listJsons = new List<RowElementValue>();
        var sqlRequest = string.Empty;
        try
        {
            if (_dataSet == null)
                _dataSet = new DataSet();
            sqlRequest = $"use [{_dbConnectionProvider.Schema?.Replace("]", "]]")}]; " +
                         "SELECT ";
            // TOP is added only for a positive count. When the count is null, zero or negative,
            // every row of the table is returned.
            if (lineNumber.HasValue && lineNumber > 0)
            {
                sqlRequest += $"TOP {lineNumber.Value} ";
            }

            // Schema and table are bracket-quoted with "]" doubled, in the same way as the
            // database name. For example, dbo and "x]y" become [dbo].[x]]y].
            sqlRequest += "* FROM [" + schema?.Replace("]", "]]") + "].[" + table?.Replace("]", "]]") + "]";
            var da = new SqlDataAdapter(sqlRequest, _dbConnection);
            if (_dataSet.Tables.Contains("PreviewValue"))
                _dataSet.Tables.Remove("PreviewValue");
            da.Fill(_dataSet, "PreviewValue");
            var rows = _dataSet.Tables["PreviewValue"];
            var userRows = rows.Select();
            // The first element is always the header, listing the column names in result order.
            // Each data row follows as an array of strings in the same order.
            listJsons.Add(new RowElementValue()
            {
                Value = rows.Columns.Cast<DataColumn>().Select(col => col.ColumnName).ToArray(),
                IsHeader = true
            });
            foreach (var userRow in userRows)
            {
                listJsons.Add(new RowElementValue()
                {
                    Value = userRow.ItemArray.Select(x => x?.ToString()).ToArray(),
                });
            }
        }
        catch (Exception)
        {
            Logger.Error("An error has occured during the stored prodecure recuperation " + sqlRequest);
        }

        // Reached on both success and logged failure, so the connection is closed whenever
        // OpenConnection succeeded.
        CloseConnection();
        return listJsons;
    }

    /// <summary>
    /// Gets the columns.
    /// </summary>
    /// <param name="schema">The database identity where the table is.</param>
    /// <param name="table">The table name.</param>
    /// <param name="parentPath">internal identifiant of parent table element.</param>
    /// <returns>Collection of columns elements.</returns>
    /// <exception cref="InvalidOperationException">Columns data have not been loaded.</exception>
    public override IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath)
    {
        Logger.Trace("Start creating coluns");
        if (_dataSet == null || !_dataSet.Tables.Contains("Columns"))
        {
            throw new InvalidOperationException("Columns data have not been loaded");
        }

        // The table argument must be the numeric object_id, not the table name, because it is
        // compared to Parent_ID in a DataTable filter expression. For example, "Parent_ID =
        // 245575913".
        var rows = _dataSet.Tables["Columns"].Select("Parent_ID = " + table);
        if (rows.Length == 0)
        {
            Logger.Warn("No columns find with this parameters : \"schema name : {0}, table name = {1}\"", schema,
                table);
        }

        foreach (var row in rows)
        {
            SqlDataType sqlType = new SqlDataType();
            // A TryParse failure leaves the value at 0, so NULL precision, scale or length become
            // 0 instead of raising an error.
            int.TryParse(row["DATA_PRECISION"].ToString(), out var dataPrecision);
            int.TryParse(row["DATA_SCALE"].ToString(), out var dataScale);
            int.TryParse(row["COL_ORDER"].ToString(), out var colOrder);
            var dataType = row["DATA_TYPE"].ToString();
            int.TryParse(row["DATA_LENGTH"].ToString(), out var dataLength);
            // is_nullable arrives as a bit and is loaded as bool. The "Y" string comparison
            // handles any source that returns the flag as text.
            var nullable = row["NULLABLE"] is bool isNullable ? isNullable : row["NULLABLE"].ToString().Equals("Y");
            sqlType = new SqlDataType()
            {
                AllowsNull = nullable,
                TypeName = dataType,
                Size = dataLength,
                NumericPrecision = dataPrecision,
                NumericScale = dataScale
            };
            var col = new ColumnElement
            {
                Name = row["NAME"].ToString(),
                Uid = row["ID_COL"].ToString(),
                InternalIdentifiant = parentPath + "." + row["NAME"],
                DataType = _sqlServerTools.SqlDataTypeRedefinition(sqlType),
                ProviderComment = row["CMT"].ToString(),
                PositionNumber = colOrder,
            };
            yield return col;
        }

        Logger.Trace("End creating coluns");
    }

    /// <summary>
    /// Gets the views.
    /// </summary>
    /// <param name="schema">The database identity.</param>
    /// <param name="parentPath">internal identifiant of parent table element.</param>
    /// <returns>Collection of view elements.</returns>
    /// <exception cref="InvalidOperationException">Views data have not been loaded.</exception>
    public override IEnumerable<ViewElement> GetViews(string schema, string parentPath)
    {
        Logger.Trace("Start creating views");
        if (_dataSet == null || !_dataSet.Tables.Contains("Views"))
        {
            throw new InvalidOperationException("Views data have not been loaded");
        }

        // schema is expected to be the numeric schema_id, which is compared in a DataTable filter.
        // For example, "schema_id = 1".
        var rows = _dataSet.Tables["Views"].Select("schema_id = " + schema);

        foreach (var row in rows)
        {
            int.TryParse(row["object_id"].ToString(), out var idViewSchema);
            var element = new ViewElement()
            {
                Name = row["NAME"].ToString(),
                ProviderComment = row["CMT"].ToString(),
                ElementType = TableElementTypeEnum.View,
                SqlDefinition = row["definition"].ToString(),
                Uid = row["object_id"].ToString(),
                InternalIdentifiant = parentPath + "." + row["NAME"]
            };
            yield return element;
        }

        Logger.Trace("End creating views");
    }

    /// <summary>
    /// Gets the tables.
    /// </summary>
    /// <param name="schema">The database identity.</param>
    /// <param name="database">The database.</param>
    /// <param name="parentPath">internal identifiant of parent table element.</param>
    /// <returns>Collection of tables elements.</returns>
    /// <exception cref="InvalidOperationException">Tables data have not been loaded.</exception>
    public override IEnumerable<TableElement> GetTables(string schema, string database, string parentPath)
    {
        Logger.Trace("Start creating tables");
        if (_dataSet == null || !_dataSet.Tables.Contains("Tables"))
        {
            throw new InvalidOperationException("Tables data have not been loaded");
        }

        // As with views, schema is the numeric schema_id. An empty result yields nothing, and no
        // warning is logged.
        var rows = _dataSet.Tables["Tables"].Select("schema_id = " + schema);

        foreach (var row in rows)
        {
            int.TryParse(row["object_id"].ToString(), out var idTablesSchema);
            var element = new TableElement()
            {
                Name = row["name"].ToString(),
                ProviderComment = row["CMT"].ToString(),
                ElementType = TableElementTypeEnum.Table,
                Uid = row["object_id"].ToString(),
                InternalIdentifiant = parentPath + "." + row["name"],
            };
            yield return element;
        }

        Logger.Trace("End creating tables");
    }

    /// <summary>
    /// Gets the synonyms.
    /// </summary>
    /// <param name="database">The database.</param>
    /// <param name="parentPath">internal identifiant of parent table element.</param>
    /// <returns>Collection of synonym elements.</returns>
    /// <exception cref="InvalidOperationException">Synonyms data have not been loaded.</exception>
    public override IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath)
    {
        Logger.Trace("Start creating synonyms");
        if (_dataSet == null || !_dataSet.Tables.Contains("Synonyms"))
        {
            throw new InvalidOperationException("Synonyms data have not been loaded");
        }

        // The value passed as database is used as a schema_id filter, so callers must pass the
        // numeric schema id here.
        var rows = _dataSet.Tables["Synonyms"].Select("schema_id = " + database);
        foreach (var row in rows)
        {
            int.TryParse(row["object_id"].ToString(), out var idTablesSchema);
            // The last part is the table and the one before it is the owner. For example,
            // "[db].[dbo].[Orders]" gives owner dbo and table Orders. Split always returns at
            // least one element, so TableName is always set.
            var baseObjNameSplit = row["base_object_name"].ToString().Split('.');
            var element = new SynonymElement()
            {
                Name = row["name"].ToString(),
                ProviderComment = row["CMT"].ToString(),
                ElementType = TableElementTypeEnum.Synonym,
                Uid = row["object_id"].ToString(),
                InternalIdentifiant = parentPath + "." + row["name"],
            };
            if (baseObjNameSplit.Length >= 1)
            {
                element.TableName = baseObjNameSplit[baseObjNameSplit.Length - 1].TrimStart('[').TrimEnd(']');
                if (baseObjNameSplit.Length >= 2)
                    element.TableOwner = baseObjNameSplit[baseObjNameSplit.Length - 2].TrimStart('[').TrimEnd(']');
            }
            yield return element;
        }

        Logger.Trace("End creating synonyms");
    }

    /// <summary>
    /// Gets all databases.
    /// </summary>
    /// <returns>Collection of databases elements.</returns>
    /// <exception cref="InvalidOperationException">Databases data have not been loaded.</exception>
    public override IEnumerable<DatabaseElement> GetDatabases()
    {
        Logger.Trace("Start creating databases");
        if (_dataSet == null || (!_dataSet.Tables.Contains("Databases") && !_dataSet.Tables.Contains("AllDatabases")))
        {
            throw new InvalidOperationException("Databases data have not been loaded");
        }

        // Rows are always read from "AllDatabases", the table filled by ExtractDatabases.
        var rows = _dataSet.Tables["AllDatabases"].Select();

        foreach (var row in rows)
        {
            var element = new DatabaseElement()
            {
                Name = row["name"].ToString(),
                Uid = row["database_id"].ToString(),
                Technology = "Sql Server",
                InternalIdentifiant = $"{_dbConnectionProvider.Server}.{row["name"]}(Sql Server)"
            };
            yield return element;
        }

        Logger.Trace("End creating databases");
    }

    /// <summary>
    /// Gets the database.
    /// </summary>
    /// <param name="database">The database.</param>
    /// <returns>The database element.</returns>
    /// <exception cref="InvalidOperationException">Databases data have not been loaded.</exception>
    public override DatabaseElement GetDatabase(string database)
    {
        if (_dataSet == null || (!_dataSet.Tables.Contains("AllDatabases")))
        {
            throw new InvalidOperationException("Databases data have not been loaded");
        }

        // Single quotes are doubled for the filter literal, so O'Neil becomes 'O''Neil'. When no
        // row matches, null is returned rather than an exception thrown.
        var row = _dataSet.Tables["AllDatabases"].Select("name = '" + database?.Replace("'", "''") + "'").FirstOrDefault();

        if (row != null)
        {
            var element = new DatabaseElement()
            {
                Name = row["name"].ToString(),
                Technology = "Sql Server",
                Uid = row["database_id"].ToString(),
                InternalIdentifiant = $"{_dbConnectionProvider.Server}.{row["name"]}(Sql Server)",
            };

            return element;
        }

        return null;
    }

    /// <summary>
    /// Gets the functions.
    /// </summary>
    /// <param name="schema">The database identity.</param>
    /// <param name="parentPath">internal identifiant of parent table element.</param>
    /// <returns>Collection of function elements.</returns>
    /// <exception cref="InvalidOperationException">Databases data have not been loaded.</exception>
    public override IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath)
    {
        Logger.Trace("Start creating functions");
        if (_dataSet == null || !_dataSet.Tables.Contains("Functions"))
        {
            throw new InvalidOperationException("Databases data have not been loaded");
        }

        var rows = _dataSet.Tables["Functions"].Select("schema_id = " + schema);
        foreach (var row in rows)
        {
            var type = row["type"].ToString();
            // Any type other than 'IF' is shown as scalar, which covers 'FN', the only other type
            // the query selects.
            var typeDisplayName = "Scalar Function";
            if (type == "IF")
            {
                typeDisplayName = "Table function";
            }

            var element = new FunctionElement()
            {
                Name = row["name"].ToString(),
                Uid = row["id"].ToString(),
                FunctionDefinition = row["definition"].ToString(),
                ElementType = TableElementTypeEnumExtensions.StringToTableElementType(typeDisplayName),
                InternalIdentifiant = parentPath + "." + row["name"]
            };
            yield return element;
        }

        Logger.Trace("End creating functions");
    }

    /// <summary>
    /// Gets the stored procedures.
    /// </summary>
    /// <param name="schema">The database identity.</param>
    /// <param name="parentPath">internal identifiant of parent table element.</param>
    /// <returns>Collection of stored procedure elements.</returns>
    /// <exception cref="InvalidOperationException">StoredProdecures data have not been loaded.</exception>
    public override IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath)
    {
        Logger.Trace("Start creating stored procedure");
        if (_dataSet == null || !_dataSet.Tables.Contains("StoredProdecures"))
        {
            throw new InvalidOperationException("StoredProdecures data have not been loaded");
        }

        var rows = _dataSet.Tables["StoredProdecures"].Select("schema_id = " + schema);
        foreach (var row in rows)
        {
            var element = new StoredProcedureElement()
            {
                Name = row["name"].ToString(),
                Uid = row["id"].ToString(),
                SQLDefinition = row["definition"].ToString(),
                InternalIdentifiant = parentPath + "." + row["name"],
            };
            yield return element;
        }

        Logger.Trace("End creating stored procedure");
    }

    /// <summary>
    /// Gets the constraint.
    /// </summary>
    /// <param name="schema">The database identity where the table is.</param>
    /// <param name="table">The table name.</param>
    /// <param name="parentPath">The table element parent path.</param>
    /// <returns>No constraints for sql server case, return null.</returns>
    public override IEnumerable<ConstraintElementBase> GetConstraints(string schema, string table, string parentPath)
    {
        // Returns null rather than an empty sequence, so callers must check for null before
        // enumerating.
        return null;
    }

    /// <summary>
    /// Gets the schemata.
    /// </summary>
    /// <param name="database">The external database identity.</param>
    /// <param name="parentPath">The table element parent path.</param>
    /// <exception cref="InvalidOperationException">Schemata data have not been loaded.</exception>
    public override IEnumerable<SchemaElement> GetSchemata(string database, string parentPath)
    {
        Logger.Trace("Start creating schema");
        if (_dataSet == null || !_dataSet.Tables.Contains("Schemata"))
        {
            throw new InvalidOperationException("Schemata data have not been loaded");
        }

        var rows = _dataSet.Tables["Schemata"].Select();
        foreach (var row in rows)
        {
            var element = new SchemaElement()
            {
                Name = row["name"].ToString(),
                Uid = row["schema_id"].ToString(),
                InternalIdentifiant = parentPath + "." + row["name"]
            };
            yield return element;
        }

        Logger.Trace("End creating schema");
    }

    /// <summary>
    /// Gets the schema.
    /// </summary>
    /// <param name="database">The external database identity.</param>
    /// <param name="schema">The external schema identity.</param>
    /// <param name="parentPath">The table element parent path.</param>
    /// <returns>Schema element.</returns>
    public override SchemaElement GetSchema(string database, string schema, string parentPath)
    {
        if (_dataSet == null || !_dataSet.Tables.Contains("Schemata"))
        {
            throw new InvalidOperationException("Schemata data have not been loaded");
        }

        var row = _dataSet.Tables["Schemata"].Select("name = '" + schema?.Replace("'", "''") + "'").FirstOrDefault();
        if (row == null)
        {
            return null;
        }

        var element = new SchemaElement()
        {
            Name = row["name"].ToString(),
            Uid = row["schema_id"].ToString(),
            InternalIdentifiant = parentPath + "." + row["name"]
        };
        return element;
    }

    /// <summary>
    /// Gets the entry server.
    /// </summary>
    /// <returns>The DBE server element.</returns>
    public override DBServerElement GetEntryServer()
    {
        // The server name is also the root internal identifiant, which GetDatabases prefixes to
        // each database, so it must not be empty.
        if (string.IsNullOrEmpty(_dbConnectionProvider.Server))
        {
            throw new InvalidOperationException("No entry server specified in connection");
        }

        var element = new DBServerElement
        {
            Name = _dbConnectionProvider.Server,
            InternalIdentifiant = _dbConnectionProvider.Server
        };
        return element;
    }

    /// <summary>
    /// Gets the entry database. Just there for abstract, returning null.
    /// </summary>
    /// <returns>The database element.</returns>
    public override DatabaseElement GetEntryDatabase()
    {
        // Returns null, so callers must be prepared for no entry database.
        return null;
    }

    /// <summary>
    /// Gets the entry schema. Just there for abstract, returning null.
    /// </summary>
    /// <returns>The schema element.</returns>
    public override SchemaElement GetEntryResearchSchema()
    {
        return null;
    }

    /// <summary>
    /// Gets the DB links. Not used in sql server case.
    /// </summary>
    /// <param name="parentPaths">The table element parent path.</param>
    /// <returns>No links, return null.</returns>
    public override IEnumerable<DBLinkElement> GetDBLinks(string parentPaths)
    {
        // Returns null rather than an empty sequence, so callers must check for null before
        // enumerating.
        return null;
    }

    public override IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath) => [];

    public override IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath) => [];

    public override System.Data.Common.DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null)
    {
        var adapter = new SqlDataAdapter($"SELECT {(lineNumber > 0 ? "TOP (@lineNumber) " : "")}* FROM [{schema?.Replace("]", "]]")}].[{table?.Replace("]", "]]")}]", _dbConnection);
        if (lineNumber > 0)
            adapter.SelectCommand.Parameters.AddWithValue("@lineNumber", lineNumber.Value);
        return adapter;
    }
}
