/*
 * Reads Starburst cluster metadata over ODBC into an in-memory DataSet and turns the rows into
 * catalog, schema, table, view, column and function elements. Each Extract override runs one SQL
 * query against the catalog held by the connection provider and fills a DataTable named after the
 * element type. The Get methods then filter those tables with DataTable.Select and yield element
 * objects whose InternalIdentifiant extends the parent path they are given. Functions differ:
 * GetFunctions opens a connection, queries a single schema and closes the connection, all while
 * being enumerated. The provider's Catalog and Cluster must be set before extraction and element
 * building.
 */
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Framework.Exceptions.Technical;
using System.Data.Odbc;
using System;
using System.Collections.Generic;
using CalreVik.Framework.Helpers;
using System.Data;
using CalreVik.Connectivity.Core.Service;
using System.Data.Common;
using CalreVik.Connectivity.Models.Cartography.Elements;
using System.Linq;
using CalreVik.Connectivity.Models.Connection;

namespace CalreVik.Connectivity.Startburst
{
    /// <summary>
    /// Loads metadata into one shared DataSet, one DataTable per element type keyed by the name
    /// passed to Extract; the Get methods only read those tables and throw if their type was not
    /// loaded.
    /// </summary>
    public class StarburstDiscoveryService : DatabaseDiscoveryServiceBase
    {
        /// <summary>
        /// Supplies the ODBC connection, the Catalog that every query except the catalog listing
        /// targets, and the Cluster that prefixes catalog identifiers.
        /// </summary>
        private readonly StarburstConnectionProvider _dbConnectionProvider;
        /// <summary>
        /// Replaced by each OpenConnection call; Extract and GetCommandAdapter use whatever
        /// instance it holds at the time.
        /// </summary>
        private OdbcConnection _dbConnection;
        /// <summary>
        /// Kept for the object's lifetime, so tables filled by earlier calls stay available and are
        /// what every Get method reads.
        /// </summary>
        private System.Data.DataSet _dataSet;

        public StarburstDiscoveryService(StarburstConnectionProvider dbConnectionProvider, NLog.ILogger logger = null)
            : base(logger, dbConnectionProvider)
        {
            _dbConnectionProvider = dbConnectionProvider;
        }

        public override IConnectionResult TestConnection()
        {
            // IsConnectionOk is set only after a successful open; on failure the result carries a
            // message instead of the exception.
            ConnectionResult connectionResult = new();

            try
            {
                OpenConnection();

                // Success is decided by the reported state, not just by the absence of an
                // exception, and the connection is closed only in this branch.
                if (_dbConnection.State == System.Data.ConnectionState.Open)
                {
                    connectionResult.IsConnectionOk = true;
                    CloseConnection();
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error has occured during the Starburst test connection");

                // The exception text goes into ReturnMessages under a fixed message key, so the
                // caller gets a result object rather than a thrown error.
                connectionResult.ReturnMessages.Add(new()
                {
                    ComplementMessage = ex.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });

            }

            return connectionResult;
        }

        protected override void OpenConnection()
        {
            try
            {
                // The provider's connection is cast to OdbcConnection, so a provider returning
                // another type fails here and surfaces as the wrapped PROVIDER_CONNECTION
                // exception below.
                _dbConnection = (OdbcConnection)_dbConnectionProvider.GetConnection();
                _dbConnection.Open();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error has occured during the Starburst open connection");
                throw new TechnicalException(TechnicalExceptionCodesEnum.PROVIDER_CONNECTION, "An error has occured during the Starburst connection opening", ex);
            }
        }

        protected override void CloseConnection()
        {
            try
            {
                // With a null connection the first ?. yields null, which is not Closed, so the
                // branch is entered and the second ?. turns Close into a no-op.
                if (_dbConnection?.State != System.Data.ConnectionState.Closed)
                {
                    _dbConnection?.Close();
                }
            }
            catch (Exception ex)
            {
                // Close failures are logged and swallowed, so cleanup never replaces the caller's
                // result or exception.
                Logger.Error(ex, "An error has occured during the Starburst connection closing");
            }
        }

        /// <summary>
        /// haveDatabaseReadRights=false is only set through the retry below, switching the catalog
        /// listing to SHOW CATALOGS, which returns no connector column.
        /// </summary>
        private void Extract(string elementType, string schemaName = null, bool haveDatabaseReadRights = true)
        {
            string sql = string.Empty;
            string filter = string.Empty;

            // Created on first use; later calls add tables to the same DataSet.
            if (_dataSet == null)
                _dataSet = new();

            // Every element type except the catalog list is read from inside a catalog, so a
            // catalog must be set first.
            if (elementType != "Bases" && string.IsNullOrWhiteSpace(_dbConnectionProvider.Catalog))
                throw new TechnicalException(TechnicalExceptionCodesEnum.ELEMENT_IS_NULL, "The catalog name is null");

            // The element-type string picks the query and also names the DataTable, so the Get
            // methods must use the same literals: "Bases", "Schema", "Tables", "View", "Columns"
            // and "Function".
            switch (elementType)
            {
                case "Bases":
                    // The first attempt reads system.metadata.catalogs, which also gives
                    // connector_name for GetDatabase's technology lookup.
                    if (haveDatabaseReadRights)
                        sql = "SELECT catalog_name as Catalog, connector_name FROM system.metadata.catalogs";
                    else
                        sql = "SHOW CATALOGS";
                    break;

                case "Schema":

                    // WHERE 1=1 lets the optional filter always be appended with " AND ".
                    sql = $"SELECT SCHEMA_NAME FROM {QuoteIdentifier(_dbConnectionProvider.Catalog)}.information_schema.schemata WHERE 1=1";
                    // Whatever filter comes back is appended after the base condition in the try
                    // block below; an empty filter leaves the query unchanged.
                    filter = GetSqlFilter("Schema", "SCHEMA_NAME", true);
                    break;

                case "Tables":
                    // Only BASE TABLE rows are kept, so views do not appear twice; they come from
                    // the separate views query.
                    sql = $"SELECT table_schema, TABLE_NAME, table_type FROM {QuoteIdentifier(_dbConnectionProvider.Catalog)}.information_schema.tables WHERE table_type = 'BASE TABLE'";
                    filter = GetSqlFilter("ElementInSchema", "TABLE_NAME", true);
                    break;

                case "View":
                    sql = $"SELECT table_schema, TABLE_NAME, view_definition FROM {QuoteIdentifier(_dbConnectionProvider.Catalog)}.information_schema.views WHERE 1=1";
                    filter = GetSqlFilter("ElementInSchema", "TABLE_NAME", true);
                    break;

                case "Columns":
                    // No schema filter here: columns for the whole catalog are loaded once and
                    // split per table in memory.
                    sql = $"SELECT table_schema, TABLE_NAME, column_name, data_type FROM {QuoteIdentifier(_dbConnectionProvider.Catalog)}.information_schema.columns ORDER BY table_schema, TABLE_NAME";
                    break;

                case "Function":
                    // schemaName is read only in this case; both catalog and schema are quoted,
                    // e.g. catalog hive and schema sales give SHOW FUNCTIONS FROM "hive"."sales".
                    sql = $"SHOW FUNCTIONS FROM {QuoteIdentifier(_dbConnectionProvider.Catalog)}.{QuoteIdentifier(schemaName)}";
                    break;

                default:
                    // This throw and the catalog check above sit outside the try, so they reach
                    // the caller unwrapped rather than as TechnicalException.
                    throw new NotImplementedException($"Extraction for {elementType} is not implemented.");
            }

            try
            {
                if (!string.IsNullOrEmpty(filter))
                {
                    // SHOW FUNCTIONS accepts no AND clause; Function never gets a filter, so this
                    // branch is unreachable as written.
                    string connector = ((elementType == "Function") ? " " : " AND ");
                    // With base "... WHERE 1=1" and filter F the text becomes "... WHERE 1=1  AND
                    // F"; the doubled spaces do not change the query.
                    sql = sql + " " + connector + " " + filter;
                }

                // Under standard DbDataAdapter behaviour, Fill opens the connection itself when it
                // is closed and closes it again afterwards.
                OdbcDataAdapter dataAdapter = new(sql, _dbConnection);
                // Fill appends into an existing table of the same name, so repeated calls
                // accumulate rows unless the table is cleared first.
                dataAdapter.Fill(_dataSet, elementType);

            }
            catch (OdbcException odbcEx)
            {
                Logger.Error(odbcEx, "An error has occured during the " + elementType + " extraction");

                // Set only when the failing call was the catalog listing with full rights still
                // assumed; every other failure is rethrown.
                bool retryWithoutRights = false;

                // SQLSTATE 28000 and 42000 are the codes that trigger the SHOW CATALOGS fallback;
                // any other state, even for "Bases", leads to the rethrow.
                foreach (OdbcError error in odbcEx.Errors)
                {
                    // Vérifier le code d'erreur SQLSTATE
                    if (error.SQLState == "28000" || error.SQLState == "42000")
                    {
                        if (elementType == "Bases" && haveDatabaseReadRights)
                        {
                            haveDatabaseReadRights = false;
                            retryWithoutRights = true;
                        }
                    }
                }

                // Recurses at most once, since the retry runs with haveDatabaseReadRights already
                // false.
                if(retryWithoutRights)
                    Extract(elementType, schemaName, haveDatabaseReadRights);
                else
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ELEMENT_IS_NULL, "An error has occurred during the " + elementType + " extraction", odbcEx);
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the OdbcException handler, including those from the
                // retry, are not caught by this clause, so nothing is wrapped twice; other
                // failures get the same ELEMENT_IS_NULL code.
                Logger.Error(ex, "An error has occured during the Starburst extraction");
                throw new TechnicalException(TechnicalExceptionCodesEnum.ELEMENT_IS_NULL, "An error has occurred during the " + elementType + " extraction", ex);
            }
        }
        /// <summary>
        /// Each of these overrides loads one DataTable through Extract; the order in which they run
        /// is left to the caller.
        /// </summary>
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

        protected override void ExtractViews()
        {
            Extract("View");
        }

        protected override void ExtractColumns()
        {
            Extract("Columns");
        }
        /// <summary>
        /// Functions are extracted on demand inside GetFunctions, per schema.
        /// </summary>
        protected override void ExtractFunctions()
        {

        }

        /// <summary>
        /// Stored procedures, synonyms, DB links and constraints load nothing, and their Get
        /// methods below throw NotImplementedException.
        /// </summary>
        protected override void ExtractStoredProcedures()
        {

        }

        protected override void ExtractSynonym()
        {
           
        }

        protected override void ExtractDBLink()
        {
           
        }

        protected override void ExtractConstraints()
        {

        }

        #region GetEssentialData Methods

        /// <summary>
        /// Only builds the adapter; no query runs until the caller fills it. For example, catalog
        /// hive, schema sales, table orders and lineNumber 10 give SELECT * FROM
        /// "hive"."sales"."orders" LIMIT 10.
        /// </summary>
        public override DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null)
        {
            string lineNumberFirst = $"SELECT * FROM {QuoteIdentifier(_dbConnectionProvider.Catalog)}.{QuoteIdentifier(schema)}.{QuoteIdentifier(table)}";

            // Zero, negative or null leaves the query unlimited; e.g. 100 appends " LIMIT 100".
            if (lineNumber != null && lineNumber > 0)
                lineNumberFirst += $" LIMIT {lineNumber.Value}";

            return new OdbcDataAdapter(lineNumberFirst, _dbConnection);
        }

        /// <summary>
        /// Being an iterator, this method checks for loaded data on first enumeration, not at the
        /// call; the same holds for every yield-based Get below.
        /// </summary>
        public override IEnumerable<DatabaseElement> GetDatabases()
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Bases"))
                throw new InvalidOperationException("Databases data have not been loaded");

            foreach (DataRow row in _dataSet.Tables["Bases"].Rows)
            {
                // For example cluster c1 and catalog hive give the identifier c1.hive(Starburst);
                // unlike GetDatabase, these elements get no technology values.
                yield return new()
                {
                    Name = row["Catalog"].ToString(),
                    InternalIdentifiant = $"{_dbConnectionProvider.Cluster}.{row["Catalog"].ToString()}(Starburst)",
                };
            }
        }

        /// <summary>
        /// Returns every row of the Schema table, that is all schemas of the catalog last loaded,
        /// with Name and Uid both set to the schema name.
        /// </summary>
        public override IEnumerable<SchemaElement> GetSchemata(string database, string parentPath)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Schema"))
                throw new InvalidOperationException("Schemata data have not been loaded");

            foreach (DataRow row in _dataSet.Tables["Schema"].Rows)
            {
                yield return new()
                {
                    Name = row["SCHEMA_NAME".ToLower()].ToString(),
                    Uid = row["SCHEMA_NAME".ToLower()].ToString(),
                    InternalIdentifiant = $"{parentPath}.{row["SCHEMA_NAME".ToLower()]}",
                };
            }
        }

        /// <summary>
        /// Filters the loaded rows by table_schema only; for schema sales and parent path p, a
        /// table orders gets the identifier p.orders.
        /// </summary>
        public override IEnumerable<TableElement> GetTables(string schema, string database, string parentPath)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Tables"))
                throw new InvalidOperationException("Tables data have not been loaded");

            // Quotes are doubled so that a name with an apostrophe stays a valid DataTable filter
            // literal.
            DataRow[] rows = _dataSet.Tables["Tables"].Select("table_schema = '" + EscapeFilterValue(schema) + "'");

            foreach (DataRow row in rows)
            {
                yield return new()
                {
                    Name = row["TABLE_NAME".ToLower()].ToString(),
                    ElementType = TableElementTypeEnum.Table,
                    InternalIdentifiant = $"{parentPath}.{row["TABLE_NAME".ToLower()]}"
                };
            }
        }

        public override IEnumerable<ViewElement> GetViews(string schema, string parentPath)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("View"))
                throw new InvalidOperationException("Views data have not been loaded");

            // Same schema filter as GetTables; each view also carries its view_definition text as
            // SqlDefinition.
            DataRow[] rows = _dataSet.Tables["View"].Select("table_schema = '" + EscapeFilterValue(schema) + "'");

            foreach (DataRow row in rows)
            {
                yield return new()
                {
                    Name = row["TABLE_NAME".ToLower()].ToString(),
                    ElementType = TableElementTypeEnum.View,
                    SqlDefinition = row["view_definition"].ToString(),
                    InternalIdentifiant = $"{parentPath}.{row["TABLE_NAME".ToLower()]}"
                };
            }
        }

        public override IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Columns"))
                throw new InvalidOperationException("Columns data have not been loaded");

            // Both schema and object name must match, so a table and a view with the same name in
            // one schema would share columns; a column id under parent p.orders becomes
            // p.orders.id.
            DataRow[] rows = _dataSet.Tables["Columns"].Select($"table_schema = '{EscapeFilterValue(schema)}' AND TABLE_NAME = '{EscapeFilterValue(table)}'");

            foreach (DataRow row in rows)
            {
                yield return new()
                {
                    Name = row["column_name"].ToString(),
                    DataType = new()
                    {
                        TypeName = row["data_type"].ToString()
                    },
                    InternalIdentifiant = $"{parentPath}.{row["column_name"]}"
                };
            }
        }

        /// <summary>
        /// Exact-name lookup on the catalog rows; unlike GetDatabases, it also sets the fixed
        /// Technology "Starburst" and ToolTechnologyOrigin from the connector name.
        /// </summary>
        public override DatabaseElement GetDatabase(string database)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Bases"))
                throw new InvalidOperationException("Databases data have not been loaded");

            // Returns null when no catalog matches; callers dereference the result without
            // checking.
            DataRow row = _dataSet.Tables["Bases"].Select("Catalog = '" + EscapeFilterValue(database) + "'").FirstOrDefault();

            if (row != null)
            {
                TechnologyEnum technology = TechnologyEnum.Unknown;

                // Present only when the catalog list came from system.metadata.catalogs; after the
                // SHOW CATALOGS fallback the technology stays Unknow.
                if (row.Table.Columns.Contains("connector_name"))
                {
                    try
                    {
                        //Nettoyage du nom de la technologie
                        technology = DataFormatter.GetFormattedTechnologyName(row["connector_name"].ToString()).Parse<TechnologyEnum>();
                    }
                    catch
                    {
                        // A connector name that does not parse to the enum becomes Other rather
                        // than failing the discovery.
                        technology = TechnologyEnum.Other;
                    }
                }

                return new()
                {
                    Name = row["Catalog"].ToString(),
                    ToolTechnologyOrigin = technology,
                    Technology = "Starburst",
                    InternalIdentifiant = $"{_dbConnectionProvider.Cluster}.{row["Catalog"].ToString()}(Starburst)"
                };
            }

            return null;
        }

        public override SchemaElement GetSchema(string database, string schema, string parentPath)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Schema"))
                throw new InvalidOperationException("Schemata data have not been loaded");

            // Returns the first exact match or null; unlike GetSchemata, the element gets no Uid.
            DataRow row = _dataSet.Tables["Schema"].Select("SCHEMA_NAME = '" + EscapeFilterValue(schema) + "'").FirstOrDefault();

            if(row != null)
            {
                return new()
                {                    
                    Name = row["SCHEMA_NAME".ToLower()].ToString(),
                    InternalIdentifiant = parentPath + "." + row["SCHEMA_NAME".ToLower()].ToString()
                };
            }

            return null;
        }

        /// <summary>
        /// This is an iterator, so the query runs only when the result is enumerated, not when the
        /// method is called.
        /// </summary>
        public override IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath)
        {
            Logger.Trace("Start creating functions");

            // Opens a fresh connection for each schema, replacing _dbConnection; this runs during
            // enumeration, not when GetFunctions is called.
            OpenConnection();

            // Clears rows from the previous schema, since Fill appends; the null-conditional
            // covers the first call, before the table exists. _dataSet must already exist, though,
            // or this line throws.
            _dataSet.Tables["Function"]?.Clear();

            Extract("Function", schema);

            // Not reached if Extract throws, so the connection is left open on failure.
            CloseConnection();

            if (_dataSet == null || !_dataSet.Tables.Contains("Function"))
                throw new InvalidOperationException("Function data have not been loaded for the schema " + schema);

            // Applied to in-memory rows, so the filter is built as a DataTable expression rather
            // than as SQL.
            string sql = GetSqlFilter("ElementInSchema", "Function", false);
            DataRow[] rows = _dataSet.Tables["Function"].Select(sql);

            foreach (DataRow row in rows)
            {
                // SHOW FUNCTIONS columns are read by their display names: "Function", "Function
                // Type", "Return Type" and "Argument Types".
                var functionType = row["Function Type"].ToString();
                var functionTypeConverted = ConvertFunctionType(functionType);

                string functionName = row["Function"].ToString();

                // For example function abs with argument types bigint and return type bigint gets
                // the definition "abs(bigint) -> bigint" and the identifier parentPath.abs.
                yield return new FunctionElement()
                {
                    Name = functionName.ToString(),
                    OuputType = row["Return Type"].ToString(),
                    FunctionDefinition = $"{functionName}({row["Argument Types"]}) -> {row["Return Type"]}",
                    ElementType = functionTypeConverted,
                    InternalIdentifiant = $"{parentPath}.{functionName}"
                };

            }

            Logger.Trace("End creating functions");

        }

        /// <summary>
        /// Cluster serves as both the name and the identifier of the root element, and GetDatabases
        /// and GetDatabase use the same value as the prefix of catalog identifiers.
        /// </summary>
        public override DBServerElement GetEntryServer()
        {
            // InternalIdentifiant falls back to an empty string, but an empty cluster has already
            // been rejected here.
            if (string.IsNullOrEmpty(_dbConnectionProvider.Cluster))
            {
                throw new InvalidOperationException("No entry server specified in connection");
            }

            return new()
            {
                Name = _dbConnectionProvider.Cluster,
                InternalIdentifiant = _dbConnectionProvider.Cluster ?? ""
            };
        }

        /// <summary>
        /// The Get methods from here on throw NotImplementedException; the Starburst connector's
        /// traversal calls none of them.
        /// </summary>
        public override IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath)
        {
            throw new NotImplementedException();
        }
        public override IEnumerable<CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints.ConstraintElementBase> GetConstraints(string schema, string table, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<DBLinkElement> GetDBLinks(string parentPath)
        {
            throw new NotImplementedException();
        }

        public override DatabaseElement GetEntryDatabase()
        {
            throw new NotImplementedException();
        }
        public override SchemaElement GetEntryResearchSchema()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Utils

        /// <summary>
        /// Unknown or new function kinds default to scalar.
        /// </summary>
        private TableElementTypeEnum ConvertFunctionType(string functionType)
        {
            TableElementTypeEnum functionTypeConverted;

            // Matching ignores case through ToLower, so "AGGREGATE" and "aggregate" both map to
            // AggregateFunction.
            switch (functionType.ToLower())
            {
                case "aggregate": functionTypeConverted = TableElementTypeEnum.AggregateFunction;
                    break;
                case "scalar": functionTypeConverted = TableElementTypeEnum.ScalarFunction;
                    break;
                case "table": functionTypeConverted = TableElementTypeEnum.TableFunction;
                    break;
                default:
                    functionTypeConverted = TableElementTypeEnum.ScalarFunction;
                    break;
            };

            return functionTypeConverted;
        }

        private static string QuoteIdentifier(string identifier)
        {
            // Doubles embedded quotes, e.g. my"cat becomes "my""cat"; null becomes the empty
            // identifier "".
            return "\"" + (identifier ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Doubles single quotes for DataTable.Select literals, e.g. o'brien becomes o''brien; a
        /// null stays null, and concatenating it into a filter yields the empty literal ''.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value?.Replace("'", "''");
        }

        #endregion

    }
}
