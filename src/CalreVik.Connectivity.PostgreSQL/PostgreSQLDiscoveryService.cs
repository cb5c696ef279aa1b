/*
 * Reads PostgreSQL catalog metadata into one shared DataSet and turns it into cartography
 * elements. Each Extract method runs a single query through an NpgsqlDataAdapter on the open
 * connection. It fills a named DataTable ("Tables", "Views", "Columns" or "Schemata"), and system
 * schemas are left out. The matching Get methods filter those tables in memory and yield elements
 * whose InternalIdentifiant extends the caller's parentPath with ".name". OpenConnection must run
 * before any Extract method, and a Get method throws if its table was never filled. Server and
 * database elements come from the connection provider's settings, not from a query.
 */
using CalreVik.Connectivity.Connection;
using System.Data;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Connectivity.Core.Cartography.Database;
using Npgsql;
using CalreVik.Framework.Helpers;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Connection;
using System.Data.Common;
using CalreVik.Connectivity.Models.Cartography.Elements;

namespace CalreVik.Connectivity.PostgreSQL
{
    public class PostgreSQLDiscoveryService : DatabaseDiscoveryServiceBase
    {
        /// <summary>
        /// Supplies the connection, plus the Server and Database values used for the server and
        /// database identifiers.
        /// </summary>
        private readonly PostgreSQLConnectionProvider _dbConnectionProvider;
        private readonly PostgreSQLTools _PostgreSQLTools;
        /// <summary>
        /// Stays null until OpenConnection runs. Every adapter created below is bound to this
        /// connection.
        /// </summary>
        private NpgsqlConnection? _dbConnection;
        /// <summary>
        /// Created by whichever Extract method runs first. All later extractions add their named
        /// tables to this same set.
        /// </summary>
        private DataSet? _dataSet;

        public PostgreSQLDiscoveryService(PostgreSQLConnectionProvider dbConnectionProvider, NLog.ILogger logger = null)
            : base(logger, dbConnectionProvider)
        {
            _dbConnectionProvider = dbConnectionProvider;
            _PostgreSQLTools = new PostgreSQLTools(logger);
        }

        protected override void OpenConnection()
        {
            try
            {
                // The provider's connection is cast to NpgsqlConnection. A failed cast or a failed
                // Open is wrapped in a TechnicalException coded DatabaseConnectionOpenedFailed.
                _dbConnection = (NpgsqlConnection?)_dbConnectionProvider.GetConnection();
                _dbConnection.Open();
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DatabaseConnectionOpenedFailed, "An error has occured during the PostgreSQL connection opening", ex);
            }
        }

        protected override void CloseConnection()
        {
            try
            {
                // When _dbConnection is null the comparison is still true, but the
                // null-conditional Close then does nothing.
                if (_dbConnection?.State != ConnectionState.Closed)
                {
                    _dbConnection?.Close();
                }
            }
            catch (Exception ex)
            {
                // A failure while closing is only logged as a warning, so callers never see it.
                Logger.Warn(ex, "An error has occured during the PostgreSQL connection closing");
            }
        }
        protected override void ExtractTables()
        {
            try
            {
                if (_dataSet is null)
                {
                    _dataSet = new DataSet();
                }

                // Fill adds rows to an existing "Tables" DataTable, so running this extraction
                // twice on the same DataSet lists each table twice.
                NpgsqlDataAdapter daTables = new NpgsqlDataAdapter("SELECT tablename, schemaname FROM pg_tables WHERE schemaname not in('pg_toast','pg_catalog','information_schema')", _dbConnection);
                daTables.Fill(_dataSet, "Tables");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.MetadataExtractionFailed, "An error has occured during the tables recuperation", ex);
            }
        }
        protected override void ExtractViews()
        {
            // The query text is declared outside the try block so that the catch block can write
            // it to the log.
            var queryText = string.Empty;
            try
            {
                if (_dataSet is null)
                {
                    _dataSet = new DataSet();
                }
                queryText = "SELECT viewname, schemaname, definition FROM pg_views where schemaname not in('pg_toast','pg_catalog','information_schema')";
                NpgsqlDataAdapter daViews = new NpgsqlDataAdapter(queryText, _dbConnection);
                daViews.Fill(_dataSet, "Views");
            }
            catch (Exception ex)
            {
                Logger.Error("An error has occured during the views recuperation" + queryText);    
                throw new TechnicalException(TechnicalExceptionCodesEnum.MetadataExtractionFailed, "An error has occured during the views recuperation", ex);
            }
        }
        protected override void ExtractColumns()
        {
            try
            {
                if (_dataSet is null)
                {
                    _dataSet = new DataSet();
                }
                // In information_schema.columns, character_maximum_length, numeric_precision and
                // numeric_scale are NULL when they do not apply to a column. GetColumns turns
                // those NULLs into 0.
                NpgsqlDataAdapter daColumns = new NpgsqlDataAdapter("SELECT column_name, data_type, character_maximum_length, ordinal_position, is_nullable,  numeric_precision, numeric_scale, table_name, table_schema  FROM information_schema.columns  WHERE table_schema not in('pg_toast', 'pg_catalog', 'information_schema') ", _dbConnection);
                daColumns.Fill(_dataSet, "Columns");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.MetadataExtractionFailed, "An error has occured during the columns recuperation", ex);
            }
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
        protected override void ExtractDatabases()
        {
        }
        protected override void ExtractSchemata()
        {
            try
            {
                if (_dataSet is null)
                {
                    _dataSet = new DataSet();
                }

                // Only schemas of the connected database are kept, matched by comparing
                // upper-cased names. If the connection has no database name, the parameter is the
                // empty string.
                NpgsqlDataAdapter daSchemas = new NpgsqlDataAdapter("SELECT schema_name FROM information_schema.schemata WHERE UPPER(catalog_name)=@catalogName and schema_name not in('pg_toast','pg_catalog','information_schema')", _dbConnection);
                daSchemas.SelectCommand!.Parameters.AddWithValue("catalogName", _dbConnection.Database?.ToUpper() ?? string.Empty);
                daSchemas.Fill(_dataSet, "Schemata");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.MetadataExtractionFailed, "An error has occured during the databases recuperation", ex);
            }
        }
        protected override void ExtractFunctions()
        {
        }

        protected override void ExtractStoredProcedures()
        {
        }

        /// <summary>
        /// Because this is an iterator, the loaded-data check and the row selection run only when
        /// enumeration starts, not at call time.
        /// </summary>
        public override IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath)
        {
            if (_dataSet is null || !_dataSet.Tables.Contains("Columns"))
            {
                throw new InvalidOperationException("Columns data have not been loaded");
            }

            // DataTable.Select takes a filter expression, so single quotes in the names are
            // doubled to keep each one a single string literal.
            DataRow[] Columns = _dataSet.Tables["Columns"].Select("table_schema = '" + schema?.Replace("'", "''") + "' AND TABLE_NAME = '" + table?.Replace("'", "''") + "'");

            // If nothing matches, a warning is logged and the sequence is empty; no exception is
            // raised.
            if(Columns.Length == 0)
            {
                Logger.Warn("No columns find with this parameters : \"schema name : {0}, table name = {1}\"", schema, table);
            }

            foreach (DataRow Column in Columns)
            {
                var datatype = new SqlDataType();

                // Numeric type
                int.TryParse(Column["numeric_precision"].ToString(), out int numPrec);
                int.TryParse(Column["numeric_scale"].ToString(), out int numScale);

                // Order
                int.TryParse(Column["ordinal_position"].ToString(), out int ordinalPosition);

                // Column
                string typeName = Column["data_type"].ToString();
                
                int.TryParse(Column["character_maximum_length"].ToString(), out int size);
                // information_schema reports "YES" or "NO", and this comparison is case-sensitive.
                bool allowsNull = Column["is_nullable"].ToString().Equals("YES");


                datatype = new SqlDataType
                {
                    AllowsNull = allowsNull,
                    TypeName = typeName,
                    Size = size,
                    NumericPrecision = numPrec,
                    NumericScale = numScale
                };

                // SqlDataTypeRedefinition sets FullTypeName here. The identifier extends the
                // table's identifier, for example "….public.orders.id".
                var element = new ColumnElement
                {
                    DataType = _PostgreSQLTools.SqlDataTypeRedefinition(datatype),
                    Name = Column["column_name"].ToString(),
                    TableName = table,
                    PositionNumber = ordinalPosition,
                    InternalIdentifiant = parentPath + "." + Column["column_name"].ToString()
                };

                yield return element;
            }
        }


        public override IEnumerable<ViewElement> GetViews(string schema, string parentPath)
        {
            if (_dataSet is null || !_dataSet.Tables.Contains("Views"))
            {
                throw new InvalidOperationException("Views data have not been loaded");
            }

            // Views are filtered by schema name the same way as tables, and each one keeps its SQL
            // text from pg_views.definition.
            DataRow[] views = _dataSet.Tables["Views"].Select("schemaname = '" + schema?.Replace("'", "''") + "'");
            
            
            foreach (DataRow view in views)
            {
                var viewElement = new ViewElement
                {
                    Name = view["viewname"].ToString(),
                    ElementType = TableElementTypeEnum.View,
                    SqlDefinition = view["definition"].ToString(),
                    InternalIdentifiant = parentPath + "." + view["viewname"].ToString()
                };

                yield return viewElement;
            }
        }
          
        
        public override IEnumerable<TableElement> GetTables(string schema, string database, string parentPath)
        {
            if (_dataSet is null || !_dataSet.Tables.Contains("Tables"))
            {
                throw new InvalidOperationException("Tables data have not been loaded");
            }

            DataRow[] tables = _dataSet.Tables["Tables"].Select("schemaname = '" + schema?.Replace("'", "''") + "'");

            foreach (DataRow t in tables)
            {
                var tableElement = new TableElement
                {
                    Name = t["tablename"].ToString(),
                    ElementType = TableElementTypeEnum.Table,
                    InternalIdentifiant = parentPath + "." + t["tablename"].ToString()
                };

                yield return tableElement;
            }
        }

        public override IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath)
        {
            return null;
        }

        public override IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath)
        {
            return null;
        }

        public override IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath)
        {
            return null;
        }

        /// <summary>
        /// Schema and table are wrapped in double quotes with any embedded quote doubled, so
        /// mixed-case names are kept. For example, public and My"T become "public"."My""T".
        /// </summary>
        public override DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null)
        {
            var query = $"SELECT * FROM \"{schema?.Replace("\"", "\"\"")}\".\"{table?.Replace("\"", "\"\"")}\"";
            // LIMIT is added only for a positive lineNumber, and its value goes in as a parameter.
            // A null, zero or negative value reads every row.
            if (lineNumber != null && lineNumber > 0)
                query += " LIMIT @lineNumber";

            // The adapter is only created here, on the current connection. Nothing runs until a
            // caller fills it.
            var adapter = new NpgsqlDataAdapter(query, _dbConnection);
            if (lineNumber != null && lineNumber > 0)
                adapter.SelectCommand!.Parameters.AddWithValue("lineNumber", lineNumber.Value);
            return adapter;
        }

        public override IEnumerable<DatabaseElement> GetDatabases()
        {
            // This runs no query. The one database reported is the one named in the connection
            // settings.
            var database = new DatabaseElement
            {
                Name = _dbConnectionProvider.Database,
                Technology = "PostgreSQL",
                InternalIdentifiant = $"{_dbConnectionProvider.Server}.{_dbConnectionProvider.Database}({"PostgreSQL"})"
            };
            return database.SingleItemAsList();
        }


        /// <summary>
        /// The name is not checked against the server. It only shapes the element and its
        /// "Server.name(PostgreSQL)" identifier.
        /// </summary>
        public override DatabaseElement GetDatabase(string database)
        {
            var databaseElement = new DatabaseElement
            {
                Name = database,
                Technology = "PostgreSQL",
                InternalIdentifiant = $"{_dbConnectionProvider.Server}.{database}({"PostgreSQL"})"
            };
            return databaseElement;
        }

        public override IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath)
        {
            return null;
        }

        public override IEnumerable<CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints.ConstraintElementBase> GetConstraints(string schema, string table, string parentPath)
        {
            return null;
        }
       
        public override IEnumerable<SchemaElement> GetSchemata(string database, string parentPath)
        {
            if (_dataSet is null || !_dataSet.Tables.Contains("Schemata"))
            {
                throw new InvalidOperationException("Databases data have not been loaded");
            }

            // Every row is used and the database argument is ignored, because ExtractSchemata
            // already limited the rows to the connected database.
            DataRow[] Schemata = _dataSet.Tables["Schemata"].Select();

            foreach (DataRow Schema in Schemata)
            {
                var schemaElement = new SchemaElement
                {
                    Name = Schema["schema_name"].ToString(),
                    InternalIdentifiant = parentPath + "." + Schema["schema_name"].ToString()
                };

                yield return schemaElement;
            }

        }

        /// <summary>
        /// Only the Name is set. The database and parentPath arguments are not used, and no
        /// InternalIdentifiant is assigned.
        /// </summary>
        public override SchemaElement GetSchema(string database, string schema, string parentPath)
        {
            var schemaElement = new SchemaElement
            {
                Name = schema
            };
            return schemaElement;
        }

        public override DBServerElement GetEntryServer()
        {
            // This check is on the configured Database, yet the element is named after Server. A
            // null Server gives an empty identifier.
            if (string.IsNullOrEmpty(_dbConnectionProvider.Database))
            {
                throw new InvalidOperationException("No entry server specified in connection");
            }

            var dbServer = new DBServerElement
            {
                Name = _dbConnectionProvider.Server,
                InternalIdentifiant = _dbConnectionProvider.Server ?? ""
            };

            return dbServer;
        }

        public override DatabaseElement GetEntryDatabase()
        {
            return null;
        }

        public override SchemaElement GetEntryResearchSchema()
        {
            return null;
        }

        public override IEnumerable<DBLinkElement> GetDBLinks(string parentPath)
        {
            return null;
        }

        public override IEnumerable<Models.Cartography.Elements.Databases.StoredProcedureElement> GetStoredProcedures(string schema, string parentPath)
        {
            return null;
        }

        /// <summary>
        /// Failures are reported in ReturnMessages under the key "LoggingConnectivityError" instead
        /// of being thrown. The connection is closed only when it reached the Open state.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            var result = new Models.Connection.ConnectionResult();
            try
            {
                OpenConnection();

                if (_dbConnection.State == System.Data.ConnectionState.Open)
                {
                    result.IsConnectionOk = true;
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                result.ReturnMessages.Add(new GlobalConnectivityMessage
                {
                    ComplementMessage = ex.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });
            }
            return result;
        }
    }
}
