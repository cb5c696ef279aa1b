/*
 * Reads catalog metadata from a SQL Server dedicated pool and turns it into the cartography
 * element objects: databases, schemas, tables, views, columns, synonyms, functions and stored
 * procedures. OpenConnection stores one SqlConnection, and each Extract method runs a
 * system-catalog query over it. Each query result goes into its own named table inside one shared
 * DataSet. The Get methods later read those named tables and build elements from their rows. An
 * Extract method must therefore run, on an open connection, before its matching Get method, which
 * otherwise throws InvalidOperationException. Rows are linked by catalog ids: schema_id for
 * objects in a schema and object_id for columns.
 */
using Microsoft.Data.SqlClient;
using System.Data;
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Exceptions.Technical;
using System.Data.Common;



namespace CalreVik.Connectivity.DedicatedSqlPool
{
    public class DedicatedSqlPoolDiscoveryService : DatabaseDiscoveryServiceBase
    {
        #region Private properties

        private readonly SqlServerConnectionProvider _dbConnectionProvider;
        /// <summary>
        /// Set only by OpenConnection, from the provider's connection cast to SqlConnection. Every
        /// Extract method hands it to a SqlDataAdapter, so it must already be open when they run.
        /// </summary>
        private SqlConnection _dbConnection;

        /// <summary>
        /// Created lazily by whichever Extract method runs first, then shared by all of them. Each
        /// Extract fills a table under a fixed name, and the Get methods look tables up by those
        /// exact strings. Changing a name on one side alone makes the matching Get method throw
        /// InvalidOperationException.
        /// </summary>
        private DataSet _dataSet;

        /// <summary>
        /// The provider goes to the base class and is also kept here with its concrete type.
        /// GetConnection, Schema and Server are read from it later.
        /// </summary>
        public DedicatedSqlPoolDiscoveryService(SqlServerConnectionProvider dbConnectionProvider, NLog.ILogger logger = null)
            : base(logger, dbConnectionProvider)
        {
            _dbConnectionProvider = dbConnectionProvider;
        }

        #endregion Private properties

        #region Private methods

        /// <summary>
        /// Fills FullTypeName and returns the same instance it was given. GetColumns places that
        /// instance straight into the ColumnElement it builds.
        /// </summary>
        private SqlDataType SqlDataTypeRedefinition(SqlDataType datatype)
        {
            datatype.TypeName = datatype.TypeName;
            datatype.FullTypeName = FullTypeNameDefinition(datatype);

            return datatype;
        }

        /// <summary>
        /// Builds the display type name from TypeName plus a precision, scale or size suffix. It
        /// writes the result into datatype.FullTypeName as a side effect and also returns it. The
        /// switch compares strings case-sensitively, so lowercase SQL Server names and the
        /// uppercase labels match different inputs.
        /// </summary>
        private string FullTypeNameDefinition(SqlDataType datatype)
        {
            switch (datatype.TypeName)
            {
                case "NUMBER":
                case "decimal":
                case "numeric":
                    // Example: decimal with precision 18 and scale 2 gives "decimal(18,2)".
                    // GetColumns always assigns both values as ints, never null, so columns built
                    // there always take this branch.
                    if (datatype.NumericPrecision != null
                        && datatype.NumericScale != null)
                    {
                        datatype.FullTypeName = datatype.TypeName
                            + "("
                            + Convert.ToString(datatype.NumericPrecision)
                            + ","
                            + Convert.ToString(datatype.NumericScale)
                            + ")";
                        break;
                    }
                    // Reached only when scale is null. With precision 10 this gives "numeric(10)";
                    // with neither precision nor scale it falls back to Size, then to the bare
                    // name.
                    if (datatype.NumericPrecision != null
                        && datatype.NumericScale == null)
                    {
                        datatype.FullTypeName = datatype.TypeName
                            + "("
                            + Convert.ToString(datatype.NumericPrecision)
                            + ")";
                    }
                    else if (datatype.Size != null)
                    {
                        datatype.FullTypeName = datatype.TypeName
                                        + "("
                                        + Convert.ToString(datatype.Size)
                                        + ")";
                    }
                    else
                    {
                        datatype.FullTypeName = datatype.TypeName;
                    }
                    break;
                // Fixed-size types get no suffix even though the catalog reports a precision or
                // length for them. For example, int arrives with precision 10 and still stays
                // "int".
                case "int":
                case "bigint":
                case "smallint":
                case "tinyint":
                case "bit":
                case "money":
                case "smallmoney":
                case "real":
                case "date":
                case "datetime":
                case "smalldatetime":
                case "uniqueidentifier":
                    datatype.FullTypeName = datatype.TypeName;
                    break;
                // The suffix comes from NumericScale, which the column query fills from
                // sys.columns.scale. Example: a datetime2 column with scale 7 becomes
                // "datetime2(7)".
                case "datetime2":
                case "time":
                case "datetimeoffset":
                    datatype.FullTypeName = datatype.TypeName
                        + "("
                        + Convert.ToString(datatype.NumericScale)
                        + ")";
                    break;
                // These uppercase names keep the bare name unless the instance is a
                // SqlDateTimeDataType. In that case DatetimePrecision is appended, so precision 9
                // gives "TIMESTAMP_NTZ(9)".
                case "TIME":
                case "TIMESTAMP":
                case "TIMESTAMP_NTZ":
                case "TIMESTAMP_LTZ":
                    datatype.FullTypeName = datatype.TypeName;
                    if (datatype is SqlDateTimeDataType sqlDataTime)
                    {
                        sqlDataTime.FullTypeName
                            = sqlDataTime.FullTypeName
                            + "("
                            + Convert.ToString(sqlDataTime.DatetimePrecision)
                            + ")";
                    }
                    break;
                // Covers every other type name, such as varchar, nvarchar, varbinary and float. A
                // positive Size gives, for example, "varchar(50)", while zero or a negative Size
                // becomes "max". Traced from the column query: varchar(max) has max_length -1,
                // which gives "varchar(max)". nvarchar(max) gives -1/2 = 0 in integer division,
                // which also gives "nvarchar(max)". Float reports its precision, 53, so it gives
                // "float(53)".
                default:
                    if (datatype.Size != null)
                    {
                        datatype.FullTypeName = datatype.TypeName
                            + "("
                            + (datatype.Size > 0 ? Convert.ToString(datatype.Size) : "max")
                            + ")";
                        break;
                    }
                    else
                    {
                        datatype.FullTypeName = datatype.TypeName;
                    }
                    break;
            }

            return datatype.FullTypeName;
        }

        #endregion Private methods

        #region Method DatabaseDiscoveryServiceBase

        /// <summary>
        /// Any failure, whether from getting or from opening the connection, is rethrown as a
        /// TechnicalException with DATA_ACCESS_CONNECTION_EXCEPTION. The original exception is kept
        /// as the inner one.
        /// </summary>
        protected override void OpenConnection()
        {
            try
            {
                _dbConnection = (SqlConnection) _dbConnectionProvider.GetConnection();
                _dbConnection.Open();
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DATA_ACCESS_CONNECTION_EXCEPTION, "An error has occured during the Sql Server connection opening", ex);
            }
        }

        protected override void CloseConnection()
        {
            try
            {
                // State 0 is ConnectionState.Closed. A null connection also passes this test, but
                // the null-conditional Close then does nothing.
                if (_dbConnection?.State != 0)
                {
                    _dbConnection?.Close();
                }
            }
            catch (Exception ex)
            {
                // Close failures are only logged as warnings, so this method never throws.
                Logger.Warn(ex, "An error has occured during the Sql Server connection closing");
            }
        }

        protected override void ExtractColumns()
        {
            string query = string.Empty;
            try
            {
                if (_dataSet == null)
                {
                    _dataSet = new DataSet();
                }

                // Returns one row per column of every object in the database; GetColumns later
                // narrows them by Parent_ID. nchar and nvarchar store max_length in bytes, so it
                // is halved to get characters: nvarchar(50) has max_length 100 and reports 50.
                // Numeric types report precision instead of length. Each length is cast to
                // VARCHAR(4), which GetColumns parses back to an int. The left join keeps a column
                // even when no sys.types row matches, leaving DATA_TYPE null.
                query =
                    "SELECT " +
                    "sc.column_id AS ID_COL, " +
                    "sc.name AS NAME, " +
                    "sc.precision AS DATA_PRECISION, " +
                    "sc.scale as DATA_SCALE, " +
                    "sc.is_nullable AS[NULLABLE], " +
                    "sc.column_id AS COL_ORDER, " +
                    "sc.object_id AS Parent_ID, " +
                    "st.name AS DATA_TYPE, " +
                    "CASE " +
                    "WHEN st.name IN('nchar', 'nvarchar') THEN CAST(sc.max_length / 2 AS VARCHAR(4)) " +
                    "WHEN st.name IN('int', 'decimal', 'numeric', 'float', 'real') THEN CAST(sc.precision AS varchar(4)) " +
                    "ELSE CAST(sc.max_length AS VARCHAR(4)) " +
                    "END AS DATA_LENGTH " +
                        "from sys.columns sc " +
                        "left join sys.types as st on sc.user_type_id = st.user_type_id";

                SqlDataAdapter dataAdapter = new SqlDataAdapter(query, _dbConnection);
                // Fill adds rows to the "Columns" table, creating it on first use. Running this
                // again adds the same rows once more, because the table has no primary key.
                dataAdapter.Fill(_dataSet, "Columns");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.GENERIC_SQL_ERROR, "An error has occured during the columns recuperation", ex);
            }
        }

        protected override void ExtractTables()
        {
            string query = string.Empty;
            try
            {
                if (_dataSet == null)
                {
                    _dataSet = new DataSet();
                }

                // DISTINCT and GROUP BY over the same columns both reduce the result to one row
                // per table. schema_id is kept so GetTables can filter by schema.
                query =
                    "select distinct  " +
                    "a.name, a.object_id, a.schema_id, a.create_date, a.modify_date " +
                    "from sys.tables a group by a.name, a.object_id, a.schema_id,a.create_date, a.modify_date ";
                SqlDataAdapter dataAdapter = new SqlDataAdapter(query, _dbConnection);
                dataAdapter.Fill(_dataSet, "Tables");
            }

            catch (SqlException SqlEx)
            {
                Logger.Error("An error has occured during the table recuperation : " + query);
                Logger.Error(SqlEx, "An error has occured during the tables recuperation");
            }
            catch (Exception ex)
            {
                Logger.Error("An error has occured during the table recuperation : " + query);
                throw new TechnicalException(TechnicalExceptionCodesEnum.GENERIC_SQL_ERROR, "An error has occured during the tables recuperation", ex);
            }
        }

        protected override void ExtractViews()
        {
            string query = string.Empty;
            try
            {
                if (_dataSet == null)
                {
                    _dataSet = new DataSet();
                }

                // is_ms_shipped = 0 leaves out system views. The inner join to sys.sql_modules
                // keeps only views that have a stored definition, which GetViews exposes as
                // SqlDefinition. NOLOCK reads the modules without taking shared locks.
                query =
                    "select " +
                    "a.name, a.object_id, a.schema_id, a.create_date, a.modify_date, vw_desc.definition " +
                    "from sys.all_views a " +
                    "inner JOIN sys.sql_modules AS vw_desc WITH(NOLOCK) ON vw_desc.OBJECT_ID = a.object_id " +
                    "where is_ms_shipped = 0 " +
                    "group by a.name, a.object_id, a.schema_id, a.create_date, a.modify_date, vw_desc.definition";
                SqlDataAdapter dataAdapter = new SqlDataAdapter(query, _dbConnection);
                dataAdapter.Fill(_dataSet, "Views");
            }
            catch (Exception ex)
            {
                Logger.Error("An error has occured during the views recuperation " + query);
                throw new TechnicalException(TechnicalExceptionCodesEnum.GENERIC_SQL_ERROR, "An error has occured during the views recuperation", ex);
            }
        }

        protected override void ExtractSynonym()
        {
            string query = string.Empty;
            try
            {
                if (_dataSet == null)
                {
                    _dataSet = new DataSet();
                }
                // base_object_name holds the bracketed multi-part target name, which GetSynonyms
                // splits into owner and table. is_ms_shipped = 0 leaves out system synonyms.
                query =
                    "select " +
                    "a.name, a.object_id, a.schema_id, a.create_date, a.modify_date, a.base_object_name " +
                    "from sys.synonyms as a where is_ms_shipped = 0 " +
                    "group by a.name, a.object_id, a.schema_id, a.create_date, a.modify_date, a.base_object_name";
                SqlDataAdapter dataAdapter = new SqlDataAdapter(query, _dbConnection);
                dataAdapter.Fill(_dataSet, "Synonyms");
            }
            catch (Exception ex)
            {
                Logger.Error("An error has occured during the synonyms recuperation " + query);
                throw new TechnicalException(TechnicalExceptionCodesEnum.GENERIC_SQL_ERROR, "An error has occured during the views recuperation", ex);
            }
        }

        protected override void ExtractDBLink()
        {
            // Loads nothing, so no db-link table exists, and GetDBLinks returns null.
            return;
        }

        /// <summary>
        /// Loads nothing, and GetConstraints returns null without reading the DataSet.
        /// </summary>
        protected override void ExtractConstraints()
        {
        }

        protected override void ExtractDatabases()
        {
            string query = string.Empty;
            try
            {
                if (_dataSet == null)
                {
                    _dataSet = new DataSet();
                }

                string schema = _dbConnection.Database;

                // The provider's Schema selects the query. Without a Schema, only databases whose
                // service objective edition is DataWarehouse are listed, with edition, objective
                // and elastic pool columns added. With a Schema, every row of sys.databases is
                // listed. Both results go into "AllDatabases", and GetDatabases and GetDatabase
                // read only name and database_id from it.
                if (string.IsNullOrEmpty(_dbConnectionProvider.Schema))
                {
                    query +=
                    "SELECT " +
                        "db.name,  " +
                        "db.database_id,  " +
                        "db.create_date " +
                        ", ds.edition AS [Edition] " +
                        ", ds.service_objective AS [Service Objective] " +
                        ", ds.elastic_pool_name AS [elastic pool name] " +
                    "FROM " +
                        "sys.database_service_objectives ds " +
                            "JOIN sys.databases db ON ds.database_id = db.database_id " +
                    "Where  ds.edition='DataWarehouse'" ;
                }
                else
                {
                    // query starts empty, so += simply sets it here.
                    query += "SELECT name, database_id, create_date FROM sys.databases";
                }
                SqlDataAdapter dataAdapter = new SqlDataAdapter(query, _dbConnection);
                dataAdapter.Fill(_dataSet, "AllDatabases");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.GENERIC_SQL_ERROR, "An error has occured during the databases recuperation", ex);
            }
        }

        protected override void ExtractSchemata()
        {
            string query = string.Empty;
            
            try
            {
                if (_dataSet == null)
                {
                    _dataSet = new DataSet();
                }

                // A provider Schema is required. This exception is caught by the catch below and
                // wrapped again, so callers see the outer schemata message, with "The Schema is
                // empty" as the inner exception.
                if (string.IsNullOrEmpty(_dbConnectionProvider.Schema))
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.GENERIC_SQL_ERROR, "The Schema is empty");
                }
                // Leaves out the sys, INFORMATION_SCHEMA and sysdiag schemas. schema_id is what
                // GetTables, GetViews, GetFunctions and GetStoredProcedures later receive as their
                // schema argument.
                query = "select name, schema_id from sys.schemas where name not in ('sys','INFORMATION_SCHEMA','sysdiag')";

                SqlDataAdapter dataAdapter = new SqlDataAdapter(query, _dbConnection);
                dataAdapter.Fill(_dataSet, "Schemata");
            }
            catch (Exception ex)
            {
                Logger.Error("An error has occured during the schemata recuperation " + query);
                throw new TechnicalException(TechnicalExceptionCodesEnum.GENERIC_SQL_ERROR, "An error has occured during the schemata recuperation", ex);
            }
        }

        protected override void ExtractFunctions()
        {
            string query = string.Empty;
            try
            {
                if (_dataSet == null)
                {
                    _dataSet = new DataSet();
                }

                // Reads scalar ('FN') and inline table-valued ('IF') functions from the sysobjects
                // compatibility view. so.uid is aliased to schema_id so GetFunctions can filter
                // the same way as the other tables. The join to sys.schemas drops objects without
                // a schema row, and category 0 keeps only user objects. The definition comes from
                // sys.sql_modules.
                query =
                    "SELECT " +
                        "so.uid as schema_id, " +

                        "so.name as name, " +
                        "so.id as id, " +
                        "so.type as type, " +
                        "sm.definition " +
                    "FROM " +
                        "sysobjects as so " +
                        "inner join sys.sql_modules as sm on so.id = sm.object_id " +

                        "inner join sys.schemas as s on s.schema_id = SO.uid " +
                    "WHERE " +
                        "so.Type in ('FN', 'IF') " +
                        "AND so.category = '0' " +
                    "ORDER BY so.uid,SO.type, " +
                        "so.name";

                SqlDataAdapter dataAdapter = new SqlDataAdapter(query, _dbConnection);
                dataAdapter.Fill(_dataSet, "Functions");            }
            catch (Exception ex)
            {
                Logger.Error("An error has occured during the functions recuperation " + query);
                throw new TechnicalException(TechnicalExceptionCodesEnum.GENERIC_SQL_ERROR, "An error has occured during the functions recuperation", ex);
            }
        }

        protected override void ExtractStoredProcedures()
        {
            string query = string.Empty;
            try
            {
                if (_dataSet == null)
                {
                    _dataSet = new DataSet();
                }

                // Same shape as the function query, restricted to type 'P'. The target table name
                // "StoredProdecures" is spelled exactly as GetStoredProcedures looks it up.
                query =
                    "SELECT " +
                        "so.uid as schema_id, " +
                        "so.name as name, " +
                        "so.id as id, " +
                        "sm.definition " +
                    "FROM " +
                        "sysobjects as so " +
                        "inner join sys.sql_modules as sm on so.id = sm.object_id " +
                        "inner join sys.schemas as s on s.schema_id = SO.uid " +
                    "WHERE " +
                        "so.Type = 'P' " +
                        "AND so.category = '0' " +
                    "ORDER BY so.uid,SO.type, " +
                        "so.name";

                SqlDataAdapter dataAdapter = new SqlDataAdapter(query, _dbConnection);
                dataAdapter.Fill(_dataSet, "StoredProdecures");            }
            catch (Exception ex)
            {
                Logger.Error("An error has occured during the stored prodecure recuperation " + query);
                throw new TechnicalException(TechnicalExceptionCodesEnum.GENERIC_SQL_ERROR, "An error has occured during the stored prodecure recuperation", ex);
            }
        }

        /// <summary>
        /// Always throws; this service provides no command adapter for reading table rows.
        /// </summary>
        public override DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The method is an iterator, so the guard and the filtering run only when enumeration
        /// starts, not when the method is called. table must be the numeric object_id, such as a
        /// TableElement Uid, because it is compared with Parent_ID in a DataTable filter
        /// expression. schema is used only in the warning.
        /// </summary>
        public override IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath)
        {
            Logger.Trace("Start creating coluns");
            if (_dataSet == null || !_dataSet.Tables.Contains("Columns"))
            {
                throw new InvalidOperationException("Columns data have not been loaded");
            }

            //Select columns for the table given in parameters
            DataRow[] tableRows = _dataSet.Tables["Columns"].Select("Parent_ID = " + table);
            if (tableRows.Length == 0)
            {
                Logger.Warn("No columns find with this parameters : \"schema name : {0}, table name = {1}\"", schema, table);
            }

            foreach (DataRow column in tableRows)
            {
                SqlDataType sqlDataType = new SqlDataType();
                // The TryParse results are ignored. A DBNull value turns into an empty string, and
                // any unparsable text gives 0, so precision, scale, order and size are 0 rather
                // than missing. For example, a varchar(50) row ends with precision 0, scale 0 and
                // size 50.
                _ = int.TryParse(column["DATA_PRECISION"].ToString(), out int dataPrecision);

                _ = int.TryParse(column["DATA_SCALE"].ToString(), out int dataScale);
                _ = int.TryParse(column["COL_ORDER"].ToString(), out int positionNumber);

                string dataType = column["DATA_TYPE"].ToString();
                _ = int.TryParse(column["DATA_LENGTH"].ToString(), out int dataSize);

                // is_nullable is a bit column loaded as Boolean, so ToString gives "True" or
                // "False". A DBNull gives an empty string, which counts as not nullable.
                var nullable = column["NULLABLE"].ToString().Equals("True");
                // Precision and scale are always non-null ints here, which decides the decimal and
                // numeric branch of FullTypeNameDefinition. Size is the parsed DATA_LENGTH, which
                // that method prints or turns into "max".
                sqlDataType = new SqlDataType
                {
                    AllowsNull = nullable,
                    TypeName = dataType,
                    Size = dataSize,
                    NumericPrecision = dataPrecision,
                    NumericScale = dataScale
                };

                var colDefinition = new ColumnElement
                {
                    Name = column["NAME"].ToString(),
                    DataType = SqlDataTypeRedefinition(sqlDataType),
                    PositionNumber = positionNumber,
                    InternalIdentifiant = parentPath + "." + column["NAME"]
                };

                yield return colDefinition;
            }
            Logger.Trace("End creating coluns");
        }

        /// <summary>
        /// An iterator like GetColumns, so the guard throws only on first enumeration. schema must
        /// be the numeric schema_id from GetSchemata, not the schema name.
        /// </summary>
        public override IEnumerable<ViewElement> GetViews(string schema, string parentPath)
        {
            Logger.Trace("Start creating views");
            if (_dataSet == null || !_dataSet.Tables.Contains("Views"))
            {
                throw new InvalidOperationException("Views data have not been loaded");
            }

            DataRow[] tableRows = _dataSet.Tables["Views"].Select("schema_id = " + schema);

            foreach (DataRow table in tableRows)
            {
                _ = int.TryParse(table["object_id"].ToString(), out int id);
                var tableDefinition = new ViewElement
                {
                    Name = table["NAME"].ToString(),
                    ElementType = TableElementTypeEnum.View,
                    SqlDefinition = table["definition"].ToString(),
                    Uid = table["object_id"].ToString(),

                    InternalIdentifiant = parentPath + "." + table["NAME"]
                };

                yield return tableDefinition;
            }

            Logger.Trace("End creating views");
        }

        /// <summary>
        /// Filters "Tables" rows by the numeric schema_id passed as schema. database is not used.
        /// Uid carries object_id, which GetColumns expects as its table argument.
        /// </summary>
        public override IEnumerable<TableElement> GetTables(string schema, string database, string parentPath)
        {
            Logger.Trace("Start creating tables");
            if (_dataSet == null || !_dataSet.Tables.Contains("Tables"))
            {
                throw new InvalidOperationException("Tables data have not been loaded");
            }

            DataRow[] tableRows = _dataSet.Tables["Tables"].Select("schema_id = " + schema);

            foreach (DataRow table in tableRows)
            {
                _ = int.TryParse(table["object_id"].ToString(), out int id);

                var tableDefinition = new TableElement
                {
                    Name = table["name"].ToString(),
                    ElementType = TableElementTypeEnum.Table,
                    Uid = table["object_id"].ToString(),

                    InternalIdentifiant = parentPath + "." + table["name"]
                };

                yield return tableDefinition;
            }

            Logger.Trace("End creating tables");
        }

        /// <summary>
        /// The database parameter is compared with schema_id, so callers must pass a schema id
        /// through it. The guard runs on first enumeration.
        /// </summary>
        public override IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath)
        {
            Logger.Trace("Start creating synonyms");
            if (_dataSet == null || !_dataSet.Tables.Contains("Synonyms"))
            {
                throw new InvalidOperationException("Synonyms data have not been loaded");
            }

            DataRow[] tableRows = _dataSet.Tables["Synonyms"].Select("schema_id = " + database);

            foreach (DataRow synonym in tableRows)
            {
                _ = int.TryParse(synonym["object_id"].ToString(), out int id);
                // Splitting on '.' takes the last part as the table and the part before it as the
                // owner, with square brackets trimmed. "[dbo].[Orders]" gives owner dbo and table
                // Orders. "[srv].[db].[dbo].[Orders]" gives the same two values.
                var baseObjectName = synonym["base_object_name"].ToString().Split('.');

                var synonymDefinition = new SynonymElement
                {
                    Name = synonym["name"].ToString(),
                    ElementType = TableElementTypeEnum.Synonym,
                    Uid = synonym["object_id"].ToString(),
                    InternalIdentifiant = parentPath + "." + synonym["name"]
                };

                if (baseObjectName.Length >= 1)
                {
                    synonymDefinition.TableName = baseObjectName[baseObjectName.Length - 1].TrimStart('[').TrimEnd(']');
                    if (baseObjectName.Length >= 2)
                    {
                        synonymDefinition.TableOwner = baseObjectName[baseObjectName.Length - 2].TrimStart('[').TrimEnd(']');
                    }
                }

                yield return synonymDefinition;
            }

            Logger.Trace("End creating synonyms");
        }

        /// <summary>
        /// Lists every row of "AllDatabases", in the shape ExtractDatabases chose. The identifier
        /// is the name followed by "(Dedicated Sql Pool)", so database dw1 gives "dw1(Dedicated Sql
        /// Pool)".
        /// </summary>
        public override IEnumerable<DatabaseElement> GetDatabases()
        {
            Logger.Trace("Start creating databases");
            if (_dataSet == null || !_dataSet.Tables.Contains("Databases") && !_dataSet.Tables.Contains("AllDatabases"))
            {
                throw new InvalidOperationException("Databases data have not been loaded");
            }

            DataRow[] tableRows = _dataSet.Tables["AllDatabases"].Select();

            foreach (DataRow currentDb in tableRows)
            {
                var databaseDefinition = new DatabaseElement
                {
                    Name = currentDb["name"].ToString(),
                    Uid = currentDb["database_id"].ToString(),
                    Technology = "Dedicated Sql Pool",

                    InternalIdentifiant = currentDb["name"].ToString() + "(Dedicated Sql Pool)"
                };

                yield return databaseDefinition;
            }

            Logger.Trace("End creating databases");
        }

        /// <summary>
        /// This method is not an iterator, so the guard throws as soon as it is called. The name is
        /// matched through a DataTable expression in which single quotes are doubled, so O'Brien
        /// becomes 'O''Brien'. The first match is used, and null is returned when nothing matches.
        /// The identifier starts with the provider's server, so server srv and database dw1 give
        /// "srv.dw1(Dedicated Sql Pool)".
        /// </summary>
        public override DatabaseElement GetDatabase(string database)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("AllDatabases"))
            {
                throw new InvalidOperationException("Databases data have not been loaded");
            }

            var currentDb = _dataSet.Tables["AllDatabases"].Select("name = '" + database?.Replace("'", "''") + "'").FirstOrDefault();

            if (currentDb != null)
            {
                var databaseDefinition = new DatabaseElement
                {
                    Name = currentDb["name"].ToString(),
                    Technology = "Sql Server",
                    Uid = currentDb["database_id"].ToString(),
                    InternalIdentifiant = $"{_dbConnectionProvider.Server}.{currentDb["name"]}({"Dedicated Sql Pool"})"
                };

                return databaseDefinition;
            }
            return null;
        }

        /// <summary>
        /// Filters "Functions" by the numeric schema_id passed as schema. The guard runs on first
        /// enumeration.
        /// </summary>
        public override IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath)
        {
            Logger.Trace("Start creating functions");
            if (_dataSet == null || !_dataSet.Tables.Contains("Functions"))
            {
                throw new InvalidOperationException("Databases data have not been loaded");
            }

            DataRow[] tableRows = _dataSet.Tables["Functions"].Select("schema_id = " + schema);

            foreach (DataRow function in tableRows)
            {
                string typeDefinition = function["type"].ToString();
                TableElementTypeEnum tableElementType;
                // 'IF' (inline table-valued) maps to TableFunction. Every other type, which from
                // the shown query means 'FN', maps to ScalarFunction.
                if (typeDefinition == "IF")
                {
                    tableElementType = TableElementTypeEnum.TableFunction;
                }
                else
                {
                    tableElementType = TableElementTypeEnum.ScalarFunction;
                }
                var functionDefinition = new FunctionElement
                {
                    Name = function["name"].ToString(),
                    Uid = function["id"].ToString(),
                    FunctionDefinition = function["definition"].ToString(),

                    ElementType = tableElementType,
                    InternalIdentifiant = parentPath + "." + function["name"]
                };

                yield return functionDefinition;
            }

            Logger.Trace("End creating functions");
        }

        /// <summary>
        /// Reads the table under its exact name "StoredProdecures" and filters by the numeric
        /// schema_id passed as schema. The guard runs on first enumeration.
        /// </summary>
        public override IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath)
        {
            Logger.Trace("Start creating stored procedure");
            if (_dataSet == null || !_dataSet.Tables.Contains("StoredProdecures"))
            {
                throw new InvalidOperationException("StoredProdecures data have not been loaded");
            }

            DataRow[] tableRows = _dataSet.Tables["StoredProdecures"].Select("schema_id = " + schema);

            foreach (DataRow storedProcedure in tableRows)
            {
                var rootStoryProcedure = new StoredProcedureElement
                {
                    Name = storedProcedure["name"].ToString(),
                    Uid = storedProcedure["id"].ToString(),
                    SQLDefinition = storedProcedure["definition"].ToString(),

                    InternalIdentifiant = parentPath + "." + storedProcedure["name"],
                };

                yield return rootStoryProcedure;
            }

            Logger.Trace("End creating stored procedure");
        }

        public override IEnumerable<ConstraintElementBase> GetConstraints(string schema, string table, string parentPath)
        {
            // Returns null rather than an empty sequence, so callers must check for null before
            // enumerating.
            return null;
        }

        /// <summary>
        /// Returns every loaded schema; the database argument is not used for filtering. Each Uid
        /// is the schema_id that the other Get methods take as their schema argument.
        /// </summary>
        public override IEnumerable<SchemaElement> GetSchemata(string database, string parentPath)
        {
            Logger.Trace("Start creating schema");
            if (_dataSet == null || !_dataSet.Tables.Contains("Schemata"))
            {
                throw new InvalidOperationException("Schemata data have not been loaded");
            }

            DataRow[] tableRows = _dataSet.Tables["Schemata"].Select();

            foreach (DataRow row in tableRows)
            {
                var schemaDefinition = new SchemaElement
                {
                    Name = row["name"].ToString(),
                    Uid = row["schema_id"].ToString(),

                    InternalIdentifiant = parentPath + "." + row["name"]
                };

                yield return schemaDefinition;
            }

            Logger.Trace("End creating schema");
        }

        public override SchemaElement GetSchema(string database, string schema, string parentPath)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Schemata"))
            {
                throw new InvalidOperationException("Schemata data have not been loaded");
            }

            // Matches by schema name, not id, with single quotes doubled for the filter
            // expression. The first match wins, and null means the schema was not loaded or was
            // excluded by ExtractSchemata.
            var row = _dataSet.Tables["Schemata"].Select("name = '" + schema?.Replace("'", "''") + "'").FirstOrDefault();
            if (row == null)
            {
                return null;
            }
            var schemaDefinition = new SchemaElement
            {
                Name = row["name"].ToString(),
                Uid = row["schema_id"].ToString(),

                InternalIdentifiant = parentPath + "." + row["name"]
            };

            return schemaDefinition;
        }

        /// <summary>
        /// Needs no loaded data, only the provider's Server, which serves as both the name and the
        /// identifier. An empty or null Server throws immediately.
        /// </summary>
        public override DBServerElement GetEntryServer()
        {
            if (string.IsNullOrEmpty(_dbConnectionProvider.Server))
            {
                throw new InvalidOperationException("No entry server specified in connection");
            }

            var entryServer = new DBServerElement
            {
                Name = _dbConnectionProvider.Server,
                InternalIdentifiant = _dbConnectionProvider.Server

            };

            return entryServer;
        }

        /// <summary>
        /// Returns null; no entry database is resolved from the connection.
        /// </summary>
        public override DatabaseElement GetEntryDatabase()
        {
            return null;
        }

        /// <summary>
        /// Returns null; no entry research schema is resolved from the connection.
        /// </summary>
        public override SchemaElement GetEntryResearchSchema()
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty sequence, in line with ExtractDBLink loading nothing.
        /// </summary>
        public override IEnumerable<DBLinkElement> GetDBLinks(string parentPath)
        {
            return null;
        }

        public override IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Goes through OpenConnection, so any failure arrives as a TechnicalException whose
        /// Message is reported. IsConnectionOk becomes true only when the state is Open, and only
        /// then is the connection closed. An exception leaves IsConnectionOk at its default and
        /// adds one message with the key "LoggingConnectivityError".
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            var connectionResult = new ConnectionResult();

            try
            {
                OpenConnection();
                if (_dbConnection.State == ConnectionState.Open)
                {
                    connectionResult.IsConnectionOk = true;
                    CloseConnection();
                }
            }
            catch (Exception exception)
            {
                connectionResult.ReturnMessages.Add(new Models.Cartography.Elements.GlobalConnectivityMessage()
                {
                    ComplementMessage = exception.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });
            }

            return connectionResult;
        }

        #endregion Method DatabaseDiscoveryServiceBase
    }
}
