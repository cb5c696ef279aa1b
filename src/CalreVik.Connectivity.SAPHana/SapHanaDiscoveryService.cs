/*
 * Reads SAP HANA catalog metadata into an in-memory DataSet and turns its rows into cartography
 * elements. The Extract overrides run one catalog query per element type and store the rows in a
 * DataTable named after that type's key. The Get methods then filter these tables in memory and
 * build elements. Each element's InternalIdentifiant is its parent path plus its own name, so
 * identifiers chain from server to column. Extraction needs an open connection, and it has to run
 * before the matching Get call. Because most Get methods are iterators, a missing table or a bad
 * row only raises an error once the caller enumerates the result.
 */
namespace CalreVik.Connectivity.SAPHana;

using System;
using System.Collections.Generic;
using CalreVik.Connectivity.Core.Cartography.Database;
using System.Linq;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;
using CalreVik.Connectivity.Models.Connection;
using Sap.Data.Hana;
using System.Data.Common;
using System.Data;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Framework.Exceptions.Technical;

public class SapHanaDiscoveryService : DatabaseDiscoveryServiceBase
{
    /// <summary>
    /// These are catalog column names used both in DataTable filter expressions and as row
    /// indexers. PARENT_NAME is an alias that exists only in the Columns query.
    /// </summary>
    private const string SchemaName = "SCHEMA_NAME";
    private const string ParentName = "PARENT_NAME";
    private const string TableName = "TABLE_NAME";
    private const string ViewName = "VIEW_NAME";
    private const string ColumnName = "COLUMN_NAME";
    private const string Comments = "COMMENTS";
    private const string Definition = "DEFINITION";
    private const string CreationDate = "CREATE_TIME";

    private readonly SapHanaConnectionProvider _dbConnectionProvider;
    /// <summary>
    /// The field stays null until OpenConnection succeeds. ExtractDataSet and GetCommandAdapter use
    /// whatever connection it holds at the time.
    /// </summary>
    private HanaConnection? _dbConnection;
    /// <summary>
    /// The DataSet is created on the first extraction and gains one table per element key, such as
    /// "Columns" or "Schema".
    /// </summary>
    private DataSet? _dataSet = null;

    public SapHanaDiscoveryService(SapHanaConnectionProvider dbConnectionProvider, NLog.ILogger logger = null)
        : base(logger, dbConnectionProvider)
    {
        _dbConnectionProvider = dbConnectionProvider;
    }

    /// <inheritdoc/>
    public override IConnectionResult TestConnection()
    {
        var connectionResult = new ConnectionResult();
        try
        {
            this.OpenConnection();
            // The connection is closed again only when Open left it open. A failure in
            // OpenConnection arrives here as a TechnicalException and becomes a return message, so
            // the result reports it instead of throwing.
            if (this._dbConnection!.State == ConnectionState.Open)
            {
                connectionResult.IsConnectionOk = true;
                CloseConnection();
            }
        }
        catch (Exception ex)
        {
            connectionResult.ReturnMessages.Add(new()
            {
                ComplementMessage = ex.Message,
                ScheduleMessageKey = "LoggingConnectivityError",
            });
        }

        return connectionResult;
    }

    protected override void OpenConnection()
    {
        try
        {
            // The provider builds a new HanaConnection on each call, so each call replaces the
            // field with a fresh connection.
            this._dbConnection = (HanaConnection)this._dbConnectionProvider.GetConnection()!;
            this._dbConnection.Open();
        }
        catch (Exception exception)
        {
            // Any failure, including the cast, is rethrown as a TechnicalException with the SAP
            // HANA code, and the original is kept as the inner exception.
            throw new TechnicalException(TechnicalExceptionCodesEnum.EXCEPTION_SAPHANA,
                "An error has occured during the SAP HANA connection opening", exception);
        }
    }

    protected override void CloseConnection()
    {
        try
        {
            // If no connection was ever created, the null-conditional State is null, which is not
            // Closed, and the null-conditional Close call then does nothing.
            if (this._dbConnection?.State != ConnectionState.Closed)
            {
                this._dbConnection?.Close();
            }
        }
        catch (Exception exception)
        {
            // Errors on close are only logged as warnings and are never thrown to the caller.
            Logger.Warn(exception, "An error has occured during the Sap Hana connection closing");
        }
    }

    /// <summary>
    /// Get rows in dataset.
    /// </summary>
    /// <param name="tableName">Table name.</param>
    /// <param name="filter">Filter.</param>
    /// <returns>Data rows.</returns>
    private DataRow[] GetRowsInDataset(string tableName, string filter)
    {
        Logger.Trace("Start creating " + tableName);
        // Precondition: the matching Extract call must already have filled this table, or the read
        // fails with InvalidOperationException.
        if (this._dataSet == null || !this._dataSet.Tables.Contains(tableName))
        {
            throw new InvalidOperationException("Data for " + tableName + " have not been loaded");
        }

        // Select takes DataTable filter-expression syntax, and a null or empty filter returns
        // every row.
        return this._dataSet.Tables[tableName]?.Select(filter) ?? Array.Empty<DataRow>();
    }


    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetColumns"/>.
    public override IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath)
    {
        // The Columns table holds both table and view columns under PARENT_NAME, so this one
        // filter serves tables and views alike.
        var rows = this.GetRowsInDataset("Columns",
            $"{SchemaName} = '{schema}' AND {ParentName} = '{table}'");
        // No matching columns is only logged as a warning, and the sequence is simply empty.
        if (rows.Length == 0)
        {
            Logger.Warn("No columns find with this parameters : \"schema name : {0}, table name = {1}\"", schema, table);
        }

        // Primary key rows for the table are fetched once and then matched against each column by
        // name.
        var rowprimaryKey = this.GetRowsInDataset("PrimaryKey",
            $"{SchemaName} = '{schema}' AND {TableName} = '{table}'");
        foreach (var pRow in rows)
        {
            // A failed parse leaves 0, or false for nullability. For example, a DBNull SCALE
            // becomes an empty string and so gives NumericScale 0. bool.TryParse accepts "TRUE"
            // and "FALSE" in any case.
            int.TryParse(pRow["SCALE"].ToString(), out var numericsScale);
            int.TryParse(pRow["POSITION"].ToString(), out var position);
            int.TryParse(pRow["LENGTH"].ToString(), out var size);
            bool.TryParse(pRow["IS_NULLABLE"].ToString(), out var isnullable);
            var dataType = new SqlDataType
            {
                AllowsNull = isnullable,
                TypeName = pRow["DATA_TYPE_NAME"].ToString(),
                Size = size,
                NumericScale = numericsScale
            };
            // The identifier extends the caller's path, for example "hana01.HXE(SAP Hana).S1.T1"
            // plus column "ID" gives "hana01.HXE(SAP Hana).S1.T1.ID".
            var column = new ColumnElement
            {
                Name = pRow[ColumnName].ToString(),
                TableName = pRow[ParentName].ToString(),
                Description = pRow[Comments].ToString(),
                DataType = dataType,
                PrimaryKey = rowprimaryKey.Any(r => r[ColumnName].ToString() == pRow[ColumnName].ToString()),
                PositionNumber = position,
                InternalIdentifiant = parentPath + "." + pRow[ColumnName].ToString()
            };
            yield return column;
        }
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetViews"/>.
    public override IEnumerable<ViewElement> GetViews(string schema, string parentPath)
    {
        // The schema name is placed inside single quotes in the DataTable filter expression.
        var rows = this.GetRowsInDataset("View", "SCHEMA_NAME = '" + schema + "'");

        foreach (var pRow in rows)
        {
            var viewElement = new ViewElement
            {
                Name = pRow[ViewName].ToString(),
                Description = pRow[Comments].ToString(),
                ElementType = TableElementTypeEnum.View,
                SqlDefinition = pRow[Definition].ToString(),
                Uid = pRow["VIEW_OID"].ToString(),
                InternalIdentifiant = parentPath + "." + pRow[ViewName].ToString()
            };

            yield return viewElement;
        }
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetFunctions"/>.
    public override IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath)
    {
        var rows = this.GetRowsInDataset("Function", "SCHEMA_NAME= '" + schema + "'");

        foreach (var pRow in rows)
        {
            // The catalog FUNCTION_TYPE value is stored as the function's data type name.
            var type = new SqlDataType()
            {
                TypeName = pRow["FUNCTION_TYPE"].ToString()
            };

            var function = new FunctionElement
            {
                Name = pRow["FUNCTION_NAME"].ToString(),
                Uid = pRow["FUNCTION_OID"].ToString(),
                FunctionDefinition = pRow[Definition].ToString(),
                DataType = type,
                InternalIdentifiant = parentPath + "." + pRow["FUNCTION_NAME"].ToString()
            };
            yield return function;
        }
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetStoredProcedures"/>.
    public override IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath)
    {
        var rows = this.GetRowsInDataset("StoredProcedure", "SCHEMA_NAME= '" + schema + "'");

        foreach (var pRow in rows)
        {
            var storedProcedure = new StoredProcedureElement()
            {
                Name = pRow["PROCEDURE_NAME"].ToString(),
                SQLDefinition = pRow[Definition].ToString(),
                Uid = pRow["PROCEDURE_OID"].ToString(),
                InternalIdentifiant = parentPath + "." + pRow["PROCEDURE_NAME"].ToString()
            };
            yield return storedProcedure;
        }
    }

    public override IEnumerable<ConstraintElementBase> GetConstraints(string schema, string table, string parentPath)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetEntryServer"/>.
    public override DBServerElement GetEntryServer()
    {
        // The server name is required, and it serves as both the name and the identifier of the
        // root element that every other identifier path starts from.
        if (string.IsNullOrEmpty(this._dbConnectionProvider.Server))
        {
            throw new InvalidOperationException("No entry server specified in connection");
        }

        return new()
        {
            Name = this._dbConnectionProvider.Server,
            InternalIdentifiant = this._dbConnectionProvider.Server
        };
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetEntryDatabase"/>.
    public override DatabaseElement GetEntryDatabase()
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetEntryResearchSchema"/>.
    public override SchemaElement GetEntryResearchSchema()
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetDatabases"/>.
    public override IEnumerable<DatabaseElement> GetDatabases()
    {
        // An empty filter returns every database row that was loaded.
        var rows = this.GetRowsInDataset("Bases", string.Empty);

        foreach (var pRow in rows)
        {
            // The identifier has the form server.database(SAP Hana); server "hana01" and database
            // "HXE" give "hana01.HXE(SAP Hana)".
            var newDatabase = new DatabaseElement
            {
                Name = pRow["DATABASE_NAME"].ToString(),
                Description = pRow["DESCRIPTION"].ToString(),
                Technology = "SAP Hana",
                InternalIdentifiant = $"{this._dbConnectionProvider.Server}.{pRow["DATABASE_NAME"].ToString()}({"SAP Hana"})"
            };
            yield return newDatabase;
        }
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetDatabases"/>.
    public override DatabaseElement GetDatabase(string database)
    {
        // First throws when no loaded row has this name. The identifier is built from the
        // argument, in the same form GetDatabases uses.
        var row = this.GetRowsInDataset("Bases", "DATABASE_NAME = '" + database + "'").First();

        return new()
        {
            Name = row["DATABASE_NAME"].ToString(),
            Description = row["DESCRIPTION"].ToString(),
            Technology = "SAP Hana",
            InternalIdentifiant = $"{this._dbConnectionProvider.Server}.{database}({"SAP Hana"})"
        };
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetSchemata"/>.
    public override IEnumerable<SchemaElement> GetSchemata(string database, string parentPath)
    {
        // A null filter returns every loaded schema row; the database argument does not narrow the
        // selection.
        var rows = this.GetRowsInDataset("Schema", null!);

        foreach (var pRow in rows)
        {
            var newSchema = new SchemaElement
            {
                Name = pRow[SchemaName].ToString(),
                InternalIdentifiant = parentPath + "." + pRow[SchemaName].ToString()
            };
            yield return newSchema;
        }
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetSchema"/>.
    public override SchemaElement GetSchema(string database, string schema, string parentPath)
    {
        // First throws when no loaded schema row carries this name.
        var row = this.GetRowsInDataset("Schema", "SCHEMA_NAME= '" + schema + "'").First();

        var newSchema = new SchemaElement
        {
            Name = row[SchemaName].ToString(),
            InternalIdentifiant = parentPath + "." + row[SchemaName].ToString()
        };
        return newSchema;
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetTables"/>.
    public override IEnumerable<TableElement> GetTables(string schema, string database, string parentPath)
    {
        // The Tables query already excludes system tables, so only user tables reach this filter.
        var rows = this.GetRowsInDataset("Tables", "SCHEMA_NAME= '" + schema + "'");

        foreach (var pRow in rows)
        {
            var table = new TableElement
            {
                Name = pRow[TableName].ToString(),
                Uid = pRow["TABLE_OID"].ToString(),
                Description = pRow[Comments].ToString(),
                ElementType = TableElementTypeEnum.Table,
                InternalIdentifiant = parentPath + "." + pRow[TableName].ToString()
            };

            yield return table;
        }
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetSynonyms"/>.
    public override IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetTasks"/>.
    public override IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetStreams"/>.
    public override IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase.GetDBLinks"/>.
    public override IEnumerable<DBLinkElement> GetDBLinks(string parentPath)
    {
        throw new NotImplementedException();
    }

    public override DbDataAdapter? GetCommandAdapter(string schema, string table, int? lineNumber = null)
    {
        // Both names are quoted. LIMIT is added only for a positive lineNumber, so 10 gives "...
        // LIMIT 10", while null, 0 or a negative value reads all rows.
        string sql = $"SELECT * FROM {QuoteIdentifier(schema)}.{QuoteIdentifier(table)}";
        if (lineNumber != null && lineNumber > 0)
        {
            sql += $" LIMIT {lineNumber.Value}";
        }

        // The adapter uses the current connection field as it stands and does not open that
        // connection itself.
        return new HanaDataAdapter(sql, this._dbConnection);
    }

    /// <summary>
    /// Quote an identifier for use in a SAP HANA statement.
    /// </summary>
    /// <param name="name">Identifier.</param>
    /// <returns>Delimited identifier.</returns>
    private static string QuoteIdentifier(string name)
    {
        // Embedded double quotes are doubled, so my"tab becomes "my""tab". A null name becomes ""
        // with its surrounding quotes.
        return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Extract data.
    /// </summary>
    /// <param name="query">Query.</param>
    /// <param name="tableName">Table name.</param>
    private void ExtractDataSet(string query, string tableName)
    {
        try
        {
            // Every extraction adds to the same DataSet, which is created here on first use.
            if (this._dataSet == null)
            {
                this._dataSet = new DataSet();
            }

            using var adapter = new HanaDataAdapter(query, this._dbConnection);
            // Fill puts the rows into a DataTable named tableName, the same key that
            // GetRowsInDataset later looks up.
            adapter.Fill(this._dataSet, tableName);
        }
        catch (Exception ex)
        {
            // The failing query text is added to the message to help diagnosis, and the cause is
            // kept as the inner exception.
            throw new TechnicalException(TechnicalExceptionCodesEnum.EXCEPTION_SAPHANA_EXTRACTION,
                "An error has occured during the SAP HANA data extraction, query =" +
                query + " ", ex);
        }
    }


    /// <summary>
    /// Extract data for an element type
    /// </summary>
    /// <param name="elementType">Element type.</param>
    private void Extract(string elementType)
    {
        // The element key also serves as the DataTable name, so these case labels must match the
        // names the Get methods pass to GetRowsInDataset.
        string query = string.Empty;
        var filter = string.Empty;
        switch (elementType)
        {
            case "Columns":
                // The union gives table and view columns one shape by aliasing TABLE_NAME and
                // VIEW_NAME to PARENT_NAME, and VIEW_OID to TABLE_OID.
                query = @"
                            select SCHEMA_NAME, TABLE_NAME as PARENT_NAME, TABLE_OID, COLUMN_NAME, POSITION, DATA_TYPE_NAME, OFFSET, LENGTH, SCALE, IS_NULLABLE, COMMENTS
                            from public.TABLE_COLUMNS
                            union
                            select SCHEMA_NAME, VIEW_NAME as PARENT_NAME, VIEW_OID as TABLE_OID, COLUMN_NAME, POSITION, DATA_TYPE_NAME, OFFSET, LENGTH, SCALE, IS_NULLABLE, COMMENTS
                            from public.VIEW_COLUMNS";
                break;
            case "View":
                // "where 1=1" lets an optional filter be appended with " and " without a special
                // case.
                query = "select SCHEMA_NAME, VIEW_NAME, VIEW_OID, IS_READ_ONLY, DEFINITION, COMMENTS, VIEW_TYPE, CREATE_TIME from public.views where 1=1";
                // GetSqlFilter receives a filter category and the name column it applies to; its
                // result is appended only when it is not empty.
                filter = this.GetSqlFilter("ElementInSchema", ViewName);
                break;
            case "Function":
                query = "select SCHEMA_NAME, FUNCTION_NAME, FUNCTION_OID, DEFINITION, FUNCTION_TYPE, CREATE_TIME from public.FUNCTIONS where 1=1";
                filter = this.GetSqlFilter("ElementInSchema", "FUNCTION_NAME");
                break;
            case "StoredProcedure":
                query = "select SCHEMA_NAME, PROCEDURE_NAME, PROCEDURE_OID, DEFINITION, PROCEDURE_TYPE, CREATE_TIME from public.PROCEDURES where 1=1";
                filter = this.GetSqlFilter("ElementInSchema", "PROCEDURE_NAME");
                break;
            case "Bases":
                // Bases and PrimaryKey set no filter, so every returned row is loaded.
                query = "SELECT DATABASE_NAME,DESCRIPTION from SYS.M_DATABASES";
                break;
            case "Schema":
                query = "select SCHEMA_NAME,CREATE_TIME from public.SCHEMAS where 1=1";
                filter = this.GetSqlFilter("Schema", SchemaName);
                break;
            case "Tables":
                // This query already has a real WHERE clause, so a filter appended with " and "
                // further narrows the non-system tables.
                query = "select SCHEMA_NAME,TABLE_NAME, TABLE_OID, TABLE_TYPE, COMMENTS from public.TABLES where IS_SYSTEM_TABLE='FALSE'";
                filter = this.GetSqlFilter("ElementInSchema", TableName);
                break;
            case "PrimaryKey":
                query = "select SCHEMA_NAME,TABLE_NAME,COLUMN_NAME from public.CONSTRAINTS where IS_PRIMARY_KEY ='TRUE'";
                break;
            default:
                // An unknown element key throws rather than leaving the DataSet without that
                // table.
                throw new NotImplementedException("Extraction for " + elementType + " is not implemented.");
        }

        // When the filter is empty, the query is run unchanged.
        if (!string.IsNullOrEmpty(filter))
        {
            query += " and " + filter;
        }

        this.ExtractDataSet(query, elementType);
    }


    /// <inheritdoc cref="DatabaseDiscoveryServiceBase"/>.
    protected override void ExtractColumns() => this.Extract("Columns");

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase"/>.
    protected override void ExtractViews() => this.Extract("View");

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase"/>.
    protected override void ExtractFunctions() => this.Extract("Function");

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase"/>.
    protected override void ExtractStoredProcedures() => this.Extract("StoredProcedure");

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase"/>.
    protected override void ExtractDatabases() => this.Extract("Bases");

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase"/>.
    protected override void ExtractSchemata() => this.Extract("Schema");


    /// <inheritdoc cref="DatabaseDiscoveryServiceBase"/>.
    protected override void ExtractTables() => this.Extract("Tables");

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase"/>.
    protected override void ExtractConstraints() => this.Extract("PrimaryKey");

    /// <inheritdoc cref="DatabaseDiscoveryServiceBase"/>.
    protected override void ExtractSynonym()
    {
    }


    /// <inheritdoc cref="DatabaseDiscoveryServiceBase"/>.
    protected override void ExtractDBLink()
    {
    }
}
