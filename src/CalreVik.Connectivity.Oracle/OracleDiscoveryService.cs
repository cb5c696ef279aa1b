/*
 * Reads Oracle data-dictionary metadata into one shared DataSet and turns its rows into
 * cartography elements. The Extract overrides run while the connection from OpenConnection is
 * open. Each fills a named DataTable (Columns, Tables, Views, Synonyms, DBLinks, PrimaryKey,
 * AllDatabases) from dictionary views whose prefix is the provider's TableType, and most of them
 * filter on the provider's Schema. The row-reading Get overrides then work only on those cached
 * tables and throw InvalidOperationException when the table they need was never filled, so
 * extraction has to come before retrieval. PreviewTable and TestConnection open and close the
 * connection themselves, and GetConstraints builds primary keys by calling GetColumns for each key
 * column.
 */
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
using Oracle.ManagedDataAccess.Client;

namespace CalreVik.Connectivity.Oracle
{
    /// <summary>
    /// Discovery service for Oracle databases
    /// </summary>
    public class OracleDiscoveryService : DatabaseDiscoveryServiceBase
    {
        /// <summary>
        /// Supplies the connection and the Schema, User, Instance and TableType values that most
        /// queries and element identifiers are built from.
        /// </summary>
        private readonly OracleConnectionProvider _dbConnectionProvider;
        /// <summary>
        /// Converts the raw Oracle type description assembled in GetColumns into the shared
        /// data-type model.
        /// </summary>
        private readonly OracleTools _OracleTools;
        /// <summary>
        /// Assigned by OpenConnection and used by every query; it stays null until OpenConnection
        /// has run.
        /// </summary>
        private OracleConnection _dbConnection;
        /// <summary>
        /// Cache with one DataTable per extracted object kind. Whichever Extract method runs first
        /// creates it, and it lives as long as the service, so Get calls read it without querying.
        /// </summary>
        private DataSet _dataSet;

        /// <summary>
        /// The same provider goes to the base class and is also kept here for its Oracle-specific
        /// properties; logger may be null and is passed to OracleTools unchanged.
        /// </summary>
        public OracleDiscoveryService(OracleConnectionProvider dbConnectionProvider, NLog.ILogger logger = null)
            : base(logger, dbConnectionProvider)
        {
            _dbConnectionProvider = dbConnectionProvider;
            _OracleTools = new OracleTools(logger);
        }

        protected override void OpenConnection()
        {
            try
            {
                // The provider's connection is cast to OracleConnection, and a connection of any
                // other type makes the cast throw inside this try.
                _dbConnection = (OracleConnection)_dbConnectionProvider.GetConnection();
                _dbConnection.Open();
            }
            catch (Exception ex)
            {
                // Cast and open failures alike surface as a TechnicalException with the original
                // exception as its inner exception.
                throw new TechnicalException(TechnicalExceptionCodesEnum.VariableTypeMisMatch, "An error has occured during the Oracle connection opening", ex);
            }
        }

        protected override void CloseConnection()
        {
            try
            {
                // With a null connection the null-conditional yields null, which differs from
                // Closed, so the Close below is guarded by ?. as well and does nothing in that
                // case.
                if (_dbConnection?.State != ConnectionState.Closed)
                {
                    _dbConnection?.Close();
                }
            }
            catch (Exception ex)
            {
                // Close failures are logged as warnings and not rethrown, so callers such as
                // PreviewTable and TestConnection still get their result back.
                Logger.Warn(ex, "An error has occured during the Oracle connection closing");
            }
        }

        protected override void ExtractColumns()
        {
            try
            {
                // Reuses the shared DataSet so the Columns table sits beside the other extracted
                // tables for the Get readers.
                _dataSet ??= new DataSet();
                // TableType is spliced in as the dictionary view prefix; a TableType of ALL gives
                // ALL_TAB_COLUMNS and ALL_COL_COMMENTS. Because the owner is upper-cased before
                // comparing with :schemaName, the Schema value must be upper-case for rows to
                // match.
                var adapter = new OracleDataAdapter($"" +
                        @"SELECT TC.OWNER, TC.TABLE_NAME, TC.COLUMN_NAME, TC.DATA_TYPE, " +
                        @"TC.DATA_LENGTH, TC.DATA_PRECISION, TC.DATA_SCALE, " +
                        @"TC.COLUMN_ID, TC.NULLABLE, CC.COMMENTS " +
                        $@"FROM {_dbConnectionProvider.TableType}_TAB_COLUMNS TC, " +
                        $@"{_dbConnectionProvider.TableType}_COL_COMMENTS CC " +
                        @"WHERE TC.OWNER = CC.OWNER AND TC.TABLE_NAME = CC.TABLE_NAME " +
                        @"AND TC.COLUMN_NAME = CC.COLUMN_NAME and UPPER(TC.owner) = :schemaName " +
                        @"ORDER BY TC.COLUMN_ID",
                        _dbConnection);
                // A null Schema is bound as DBNull. A comparison with NULL is never true, so the
                // query then returns no rows.
                adapter.SelectCommand.Parameters.Add("schemaName", _dbConnectionProvider.Schema ?? (object)DBNull.Value);
                adapter.Fill(_dataSet, "Columns");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.UpdateFailed, "An error has occured during the columns recuperation", ex);
            }  
        }

        protected override void ExtractTables()
        {
            try
            {
                _dataSet ??= new DataSet();
                // Counts the tables named ALL_XML_TABLES that are visible in ALL_TABLES, which
                // decides whether the exclusion subquery is appended to the main query.
                var adapterC = new OracleDataAdapter("SELECT count(table_name) AS CT FROM ALL_TABLES WHERE upper(table_name) ='ALL_XML_TABLES'", _dbConnection);
                var dsC = new DataSet();
                adapterC.Fill(dsC, "countTable");
                // COUNT comes back as an Oracle NUMBER, read as decimal and then cast to int. An
                // aggregate without GROUP BY yields exactly one row, so FirstOrDefault finds it.
                var ifC = (int)(decimal)dsC.Tables["countTable"].Select().FirstOrDefault()["CT"] ;
                string noXML = string.Empty;
                // When the count is zero, noXML stays empty and the main query runs without the
                // ALL_XML_TABLES subquery.
                if(ifC != 0)
                {
                    noXML = @" AND TABLE_NAME NOT IN (SELECT TABLE_NAME FROM ALL_XML_TABLES) ";
                }
                // Keeps only rows of type TABLE and drops names starting with BIN$; when noXML is
                // set it also drops tables listed in ALL_XML_TABLES. OWNER is upper-cased into
                // TABLE_OWNER, which is the column GetTables filters on.
                var adapter = new OracleDataAdapter($"" +
                        @"SELECT TABLE_NAME, COMMENTS , upper(OWNER) AS TABLE_OWNER, TABLE_TYPE " +
                        $@"FROM {_dbConnectionProvider.TableType}_TAB_COMMENTS " +
                        @"WHERE TABLE_TYPE = 'TABLE' AND TABLE_NAME NOT LIKE 'BIN$%' and UPPER(owner) = :schemaName " + noXML, _dbConnection);
                adapter.SelectCommand.Parameters.Add("schemaName", _dbConnectionProvider.Schema ?? (object)DBNull.Value);
                adapter.Fill(_dataSet, "Tables");
            }
            catch (OracleException ex)
            {
                // An OracleException is only logged here, so discovery goes on without a Tables
                // table and a later GetTables throws InvalidOperationException; any other
                // exception is wrapped and rethrown.
                Logger.Error(ex, "An error has occured during the tables recuperation");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.UpdateFailed, "An error has occured during the tables recuperation", ex);
            }
        }

        protected override void ExtractViews()
        {
            // Declared outside the try so the catch can log the command text that was being run.
            string cmdText = string.Empty;
            try
            {
                _dataSet ??= new DataSet();
                // Same ALL_XML_TABLES presence check as in ExtractTables, deciding whether noXML
                // is appended to the views branch.
                var adapterC = new OracleDataAdapter("SELECT count(table_name) AS CT FROM ALL_TABLES WHERE upper(table_name) ='ALL_XML_TABLES'", _dbConnection);
                var dsC = new DataSet();
                adapterC.Fill(dsC, "countTable");
                var ifC = (int)(decimal)dsC.Tables["countTable"].Select().FirstOrDefault()["CT"];
                string noXML = string.Empty;
                if (ifC != 0)
                {
                    noXML = @" AND TABLE_NAME NOT IN (SELECT TABLE_NAME FROM ALL_XML_TABLES) ";
                }
                // The first branch joins comments to plain views and takes the view text as
                // SQLVALUE. The UNION ALL branch adds materialized views with their query and
                // their comments from ALL_MVIEW_COMMENTS. Both kinds land in one Views table, told
                // apart by the TYPE column.
                cmdText = "" +
                    @"SELECT T.TABLE_NAME AS NAME, 'VIEW' AS TYPE, T.COMMENTS ,UPPER(T.OWNER) TABLE_OWNER, TEXT AS SQLVALUE " +
                    $@"FROM {_dbConnectionProvider.TableType}_TAB_COMMENTS T INNER JOIN {_dbConnectionProvider.TableType}_VIEWS " +
                    $@"ON {_dbConnectionProvider.TableType}_VIEWS.VIEW_NAME = TABLE_NAME AND {_dbConnectionProvider.TableType}_VIEWS.OWNER = T.OWNER " +
                    @"WHERE TABLE_TYPE = 'VIEW' AND TABLE_NAME NOT LIKE 'BIN$%' and UPPER(T.owner) = :schemaName " + noXML +
                    @"UNION ALL SELECT MV.MVIEW_NAME AS NAME, 'MATERIALIZED VIEW' AS TYPE, T.COMMENTS, UPPER(MV.OWNER) TABLE_OWNER, MV.QUERY AS SQLVALUE " +
                    $@"FROM {_dbConnectionProvider.TableType}_MVIEWS MV, ALL_MVIEW_COMMENTS T WHERE MV.MVIEW_NAME(+) = T.MVIEW_NAME and UPPER(MV.owner) = :schemaName";
                var adapter = new OracleDataAdapter(cmdText, _dbConnection);
                // :schemaName occurs twice in the text but is added only once, and binding by name
                // lets that single parameter fill both occurrences.
                adapter.SelectCommand.BindByName = true;
                adapter.SelectCommand.Parameters.Add("schemaName", _dbConnectionProvider.Schema ?? (object)DBNull.Value);
                adapter.Fill(_dataSet, "Views");
            }
            catch (Exception ex)
            {
                // The assembled command text is logged before the exception is wrapped and
                // rethrown.
                Logger.Error("An error has occured during the views recuperation" + cmdText);
                throw new TechnicalException(TechnicalExceptionCodesEnum.UpdateFailed, "An error has occured during the views recuperation", ex);
            }
        }

        protected override void ExtractSynonym()
        {
            try
            {
                _dataSet ??= new DataSet();
                // Lists private synonyms owned by the schema. The outer joins to objects and table
                // comments keep a synonym even when its target has no comment row, in which case
                // COMMENTS is empty.
                var cmdText = "SELECT S.SYNONYM_NAME, 'SYNONYM' AS SYN_TYPE, S.OWNER, T.COMMENTS, S.TABLE_OWNER, S.TABLE_NAME " +
                   $"from {_dbConnectionProvider.TableType}_SYNONYMS S  " +
                   $"left outer join {_dbConnectionProvider.TableType}_OBJECTS ob on ob.object_type IN('TABLE', 'SYNONYM', 'VIEW', 'MATERIALIZED VIEW') " +
                   "AND ob.owner = s.table_owner AND ob.object_name = s.TABLE_NAME  left outer join " +
                   $"{_dbConnectionProvider.TableType}_TAB_COMMENTS T on T.OWNER =S.TABLE_OWNER AND T.TABLE_NAME =S.TABLE_NAME where upper(s.OWNER) = :schemaName";
                // Public synonyms are added only when the schema being discovered equals the
                // connected user; the string comparison is ordinal and case-sensitive.
                if (_dbConnectionProvider.Schema == _dbConnectionProvider.User)
                {
                    // This branch labels PUBLIC synonyms as PUBLIC SYNONYM, skips targets whose
                    // owner is in the fixed name list, and keeps only targets found as a table,
                    // synonym, view or materialized view. OWNER comes from the outer-joined
                    // comment row, so GetSynonyms returns these rows under the target's comment
                    // owner, and a row without a comment has a null owner that matches no filter.
                    cmdText = cmdText + 
                        @" Union All select SYN.SYNONYM_NAME, 'PUBLIC SYNONYM'  AS SYN_TYPE, t.owner, T.COMMENTS, SYN.TABLE_OWNER, SYN.TABLE_NAME from (  " +
                        $@"select distinct S.SYNONYM_NAME, S.TABLE_OWNER, S.TABLE_NAME from {_dbConnectionProvider.TableType}_SYNONYMS S, sys.{_dbConnectionProvider.TableType}_OBJECTS ob where s.OWNER='PUBLIC' AND " +
                        @" (ob.owner = s.table_owner) AND ob.object_name = s.TABLE_NAME AND ob.object_type IN('TABLE', 'SYNONYM', 'VIEW', 'MATERIALIZED VIEW') " +
                        @" AND S.TABLE_OWNER NOT IN ('ANONYMOUS', 'APEX_030200', 'APEX_PUBLIC_USER', 'APPQOSSYS', 'CTXSYS', 'DBSNMP', 'DIP'," +
                        @"'EXFSYS', 'FLOWS_FILES', 'MDDATA', 'MDSYS', 'MGMT_VIEW', 'ORACLE_OCM', 'ORDDATA', 'ORDPLUGINS', 'ORDSYS', 'OUTLN', 'OWBSYS', 'OWBSYS_AUDIT', 'SI_INFORMTN_SCHEMA', 'SPATIAL_CSW_ADMIN_USR', 'SPATIAL_WFS_ADMIN_USR', 'SYS', 'SYSMAN', 'SYSTEM', 'WMSYS', 'XDB', 'OLAPSYS'," +
                        @"'DMSYS', 'QUEST', 'PERFSTAT', 'CSMIG', " + " 'TOAD') " +
                        $@" AND ((s.db_link IS NOT NULL) OR((s.db_link IS NULL) AND EXISTS (SELECT 'x' FROM sys.{_dbConnectionProvider.TableType}_OBJECTS o WHERE(o.owner = s.table_owner) AND o.object_name = s.TABLE_NAME AND o.object_type IN('TABLE', 'SYNONYM', 'VIEW', 'MATERIALIZED VIEW'))))) SYN, " +
                        $@"{_dbConnectionProvider.TableType}_TAB_COMMENTS T where T.OWNER(+)=SYN.TABLE_OWNER AND T.TABLE_NAME(+)=SYN.TABLE_NAME  ORDER BY 1";
                }
                var adapter = new OracleDataAdapter(cmdText, _dbConnection);
                // Both forms of the query contain a single :schemaName, so the default positional
                // binding is sufficient.
                adapter.SelectCommand.Parameters.Add("schemaName", _dbConnectionProvider.Schema ?? (object)DBNull.Value);
                adapter.Fill(_dataSet, "Synonyms");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.UpdateFailed, "An error has occured during the views recuperation", ex);
            }
        }

        protected override void ExtractDBLink()
        {
            try
            {
                _dataSet ??= new DataSet();
                // The connection's InstanceName is embedded as a literal column, so each link row
                // records the instance it was read from. No owner filter is applied, so every link
                // visible through the view is loaded.
                var adapter = new OracleDataAdapter($"SELECT OWNER, DB_LINK as NAME, USERNAME, HOST, CREATED, '{_dbConnection.InstanceName}' as INSTANCE " +
                    $"FROM sys.{_dbConnectionProvider.TableType}_DB_LINKS", _dbConnection);
                adapter.Fill(_dataSet, "DBLinks");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.UpdateFailed, "An error has occured during the views recuperation", ex);
            }
        }


        protected override void ExtractConstraints()
        {
            try
            {
                _dataSet ??= new DataSet();
                // Selects primary-key constraints (type P) with their columns, joined on
                // constraint name and owner, and skips tables whose names start with BIN$.
                var adapter = new OracleDataAdapter("SELECT cons.constraint_name, cols.table_name TABLE_NAME, cols.column_name, cols.position POS, cols.owner Owner " +
                    $"FROM {_dbConnectionProvider.TableType}_constraints cons, {_dbConnectionProvider.TableType}_cons_columns cols " +
                    "WHERE UPPER(cols.owner) = :schemaName AND cons.constraint_type = 'P' " +
                    "AND cons.constraint_name = cols.constraint_name AND  cons.owner = cols.owner AND cols.table_name not like 'BIN$%' " +
                    "ORDER BY cols.table_name, cols.position", _dbConnection);
                adapter.SelectCommand.Parameters.Add("schemaName", _dbConnectionProvider.Schema ?? (object)DBNull.Value);
                adapter.Fill(_dataSet, "PrimaryKey");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.UpdateFailed, "An error has occured during the primary key recuperation", ex);
            }
        }

        protected override void ExtractDatabases()
        {
            try
            {
                _dataSet ??= new DataSet();
                // Each distinct owner of a commented table or view, of a synonym or of a
                // materialized view becomes one AllDatabases row; UNION removes duplicates across
                // the three sources, and no schema filter applies.
                var adapter = new OracleDataAdapter($"SELECT  DISTINCT OWNER  FROM SYS.{_dbConnectionProvider.TableType}_TAB_COMMENTS " +
                    $"UNION SELECT DISTINCT OWNER FROM SYS.{_dbConnectionProvider.TableType}_SYNONYMS " +
                    $"UNION SELECT DISTINCT OWNER FROM SYS.{_dbConnectionProvider.TableType}_MVIEWS GROUP BY OWNER", _dbConnection);
                adapter.Fill(_dataSet, "AllDatabases");
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.UpdateFailed, "An error has occured during the databases recuperation", ex);
            }
        }

        /// <summary>
        /// Nothing is extracted; GetSchemata and GetSchema build the schema from the database name
        /// instead.
        /// </summary>
        protected override void ExtractSchemata()
        {
            // nop
        }

        protected override void ExtractFunctions()
        {
            // nop
        }

        /// <summary>
        /// Functions and stored procedures are not extracted, and GetFunctions and
        /// GetStoredProcedures return null to match.
        /// </summary>
        protected override void ExtractStoredProcedures()
        {
            // nop
        }
        
        /// <summary>
        /// Opens its own connection and reads up to lineNumber rows of the given table. It returns
        /// a header row of column names followed by one row of string values per record; any
        /// failure is logged, and whatever was gathered before it is returned.
        /// </summary>
        public override IEnumerable<RowElementValue> PreviewTable(String schema, string table, int? lineNumber=null)
        {
            OpenConnection();
            List<RowElementValue> result = new List<RowElementValue>();
            string cmdText = string.Empty;
            try
            {
                _dataSet ??= new DataSet();
                // The previous preview's table is dropped, so Fill builds a fresh table whose
                // columns are those of this table instead of merging into the old ones.
                if (_dataSet.Tables.Contains("PreviewValue"))
                {
                    _dataSet.Tables.Remove("PreviewValue");
                }
                string tableName;
                // DBMS_ASSERT.QUALIFIED_SQL_NAME returns the input when it is a valid qualified
                // SQL name and raises an error otherwise, so only an accepted name reaches the
                // concatenated SELECT.
                using (var nameCommand = new OracleCommand("SELECT DBMS_ASSERT.QUALIFIED_SQL_NAME(:tableName) FROM DUAL", _dbConnection))
                {
                    // Schema HR and table EMP are bound as HR.EMP; with an empty schema only the
                    // table is bound, and a null table is bound as DBNull.
                    nameCommand.Parameters.Add("tableName", string.IsNullOrEmpty(schema) ? table ?? (object)DBNull.Value : (object)(schema + "." + table));
                    tableName = (string)nameCommand.ExecuteScalar();
                }
                cmdText = $"SELECT * FROM {tableName}";
                if (lineNumber != null)
                {
                    // For lineNumber 10 and the name HR.EMP the text becomes SELECT * FROM HR.EMP
                    // FETCH FIRST 10 ROWS ONLY; a null lineNumber leaves the row count unlimited.
                    cmdText += $" FETCH FIRST {lineNumber} ROWS ONLY";
                }
                var adapter = new OracleDataAdapter(cmdText, _dbConnection);
                adapter.Fill(_dataSet, "PreviewValue");
                DataTable dtable = _dataSet.Tables["PreviewValue"];
                DataRow[] rowArray = dtable.Select();
                // The first element, marked IsHeader, holds the column names in result order.
                result.Add(new RowElementValue
                {
                    Value = dtable.Columns.Cast<DataColumn>().Select(col=> col.ColumnName).ToArray(),
                    IsHeader = true
                    
                });
                foreach (DataRow dr in rowArray)
                {
                    // DataRow items hold DBNull rather than null, and DBNull's ToString is the
                    // empty string, so SQL NULLs appear as empty strings.
                    result.Add(new RowElementValue
                    { 
                       Value = dr.ItemArray.Select(x => x?.ToString()).ToArray()
                    });
                }
            }
            catch (Exception)
            {
                // The exception is swallowed after logging, so callers receive a partial or empty
                // list instead of an error.
                Logger.Error("An error has occured during the stored prodecure recuperation " + cmdText);
            }
            // Placed after the try/catch, so the connection is closed both on success and after a
            // handled failure.
            CloseConnection();
            return result;
        }

        /// <summary>
        /// Lazy iterator over the cached Columns rows for one owner and table. Because it is an
        /// iterator, the loaded check runs only when enumeration starts, not at the call.
        /// </summary>
        public override IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Columns"))
            {
                throw new InvalidOperationException("Columns data have not been loaded");
            }

            // Owner and table are compared for equality against the stored dictionary values, so
            // they must match those values exactly.
            var rows = _dataSet.Tables["Columns"].Select("OWNER = '" + schema + @"' AND TABLE_NAME = '" + table + "'");

            // An empty match is only logged, and the sequence then yields nothing.
            if (!rows.Any())
            {
                Logger.Warn("No columns find with this parameters : \"schema name : {0}, table name = {1}\"", schema, table);
            }

            foreach (var row in rows)
            {
                SqlDataType sqlDataType;
                // TryParse leaves 0 when the dictionary value is NULL, since DBNull converts to an
                // empty string; a VARCHAR2 column with no DATA_PRECISION therefore gets
                // NumericPrecision 0.
                int.TryParse(row["DATA_PRECISION"].ToString(),out int dataPrecision);
                int.TryParse(row["DATA_SCALE"].ToString(), out int dataScale);
                int.TryParse(row["COLUMN_ID"].ToString(), out int columnId);
                string dataType = row["DATA_TYPE"].ToString();
                int.TryParse(row["DATA_LENGTH"].ToString(), out int dataLength);
                // NULLABLE holds Y or N, and any value other than exactly Y counts as not
                // nullable.
                bool nullable = row["NULLABLE"].ToString().Equals("Y");
                sqlDataType = new SqlDataType()
                {
                    AllowsNull = nullable,
                    TypeName = dataType,
                    Size = dataLength,
                    NumericPrecision = dataPrecision,
                    NumericScale = dataScale
                };
                
                // InternalIdentifiant appends the column name to parentPath, so parentPath P and
                // column ID give P.ID.
                var col = new ColumnElement()
                {
                    Name = row["COLUMN_NAME"].ToString(),
                    TableName = row["TABLE_NAME"].ToString(),
                    ProviderComment = row["COMMENTS"].ToString(),
                    DataType = _OracleTools.SqlDataTypeRedefinition(sqlDataType),
                    PositionNumber = columnId,
                    InternalIdentifiant = parentPath + "." + row["COLUMN_NAME"],
                };

                yield return col;
            }
        }

        public override IEnumerable<ViewElement> GetViews(string schema, string parentPath)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Views"))
            {
                throw new InvalidOperationException("Views data have not been loaded");
            }

            // Filters on TABLE_OWNER, which ExtractViews upper-cased, so schema must be passed in
            // upper case.
            var rows = _dataSet.Tables["Views"].Select("TABLE_OWNER = '" + schema + "'");

            foreach (var row in rows)
            {
                // TYPE is VIEW or MATERIALIZED VIEW, depending on which query branch produced the
                // row, and StringToTableElementType maps it to the element type.
                var view = new ViewElement
                {
                    Name = row["NAME"].ToString(),
                    ProviderComment = row["COMMENTS"].ToString(),
                    ElementType = TableElementTypeEnumExtensions.StringToTableElementType(row["TYPE"].ToString()),
                    SqlDefinition = row["SQLVALUE"].ToString(),
                    InternalIdentifiant = parentPath + "." + row["NAME"].ToString(),
                };

                yield return view;
            }
        }

        public override IEnumerable<TableElement> GetTables(string schema, string database, string parentPath)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Tables"))
            {
                throw new InvalidOperationException("Tables data have not been loaded");
            }

            // Filters with the database argument, not schema, against the upper-cased TABLE_OWNER,
            // because owners are what GetDatabases reports as databases.
            var rows = _dataSet.Tables["Tables"].Select("TABLE_OWNER = '" + database + "'");

            foreach (var row in rows)
            {
                // Uid and Name both take the bare table name, so tables of different owners can
                // share a Uid.
                var table = new TableElement
                {
                    Name = row["TABLE_NAME"].ToString(),
                    Uid = row["TABLE_NAME"].ToString(),
                    ProviderComment = row["COMMENTS"].ToString(),
                    ElementType = TableElementTypeEnumExtensions.StringToTableElementType(row["TABLE_TYPE"].ToString()),
                    InternalIdentifiant = parentPath + "." + row["TABLE_NAME"].ToString(),
                    
                };

                yield return table;
            }
        }

        public override IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("Synonyms"))
            {
                throw new InvalidOperationException("Synonyms data have not been loaded");
            }

            // OWNER is the synonym owner for private rows and the comment owner for public rows,
            // as selected in ExtractSynonym.
            var rows = _dataSet.Tables["Synonyms"].Select("OWNER = '" + database + "'");

            foreach (var row in rows)
            {
                // Every row gets the Synonym type, PUBLIC SYNONYM rows included; the SYN_TYPE
                // column is not read.
                var synonym = new SynonymElement()
                {
                    Name = row["SYNONYM_NAME"].ToString(),
                    Owner = row["OWNER"].ToString(),
                    ProviderComment = row["COMMENTS"].ToString(),
                    ElementType = TableElementTypeEnum.Synonym,
                    TableName = row["TABLE_NAME"].ToString(),
                    TableOwner = row["TABLE_OWNER"].ToString(),
                    InternalIdentifiant = parentPath + "." + row["SYNONYM_NAME"].ToString(),
                };

                yield return synonym;
            }
        }

         public override IEnumerable<DatabaseElement> GetDatabases()
        {
            if (_dataSet == null || (!_dataSet.Tables.Contains("Databases") && !_dataSet.Tables.Contains("AllDatabases")))
            {
                throw new InvalidOperationException("Databases data have not been loaded");
            }

            var rows = _dataSet.Tables["AllDatabases"].Select();

            foreach (var row in rows)
            {
                // InternalIdentifiant is instance, owner and technology combined; instance ORCL
                // and owner HR give ORCL.HR(Oracle).
                var database = new DatabaseElement()
                {
                    Name = row["OWNER"].ToString(),
                    Uid  = row["OWNER"].ToString(),
                    Technology = "Oracle",
                    User = _dbConnectionProvider.User,
                    InternalIdentifiant = $@"{_dbConnectionProvider.Instance}.{row["OWNER"].ToString()}({"Oracle"})",
                };

                yield return database;
            }
        }

        /// <summary>
        /// Looks up one owner in AllDatabases and returns null when it is absent; unlike
        /// GetDatabases, this leaves Uid unset.
        /// </summary>
        public override DatabaseElement GetDatabase(string database)
        {
            if (_dataSet == null || !_dataSet.Tables.Contains("AllDatabases"))
            {
                throw new InvalidOperationException("Databases data have not been loaded");
            }

            var row = _dataSet.Tables["AllDatabases"].Select("OWNER = '" + database + "'").FirstOrDefault();

            if (row != null)
            {
                return new DatabaseElement()
                {
                    Name = row["OWNER"].ToString(),
                    Technology = "Oracle",
                    User = _dbConnectionProvider.User,
                    InternalIdentifiant = $@"{_dbConnectionProvider.Instance}.{row["OWNER"].ToString()}({"Oracle"})",
                };
            }

            return null;
        }

        /// <summary>
        /// Returns null rather than an empty sequence, so callers must check the result before
        /// enumerating it.
        /// </summary>
        public override IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath)
        {
            return null;
        }

        public override IEnumerable<ConstraintElementBase> GetConstraints(string schema, string table, string parentPath)
        {
            // Unlike the iterator Get methods, this builds a list eagerly, so the loaded check
            // below runs at call time.
            var result = new List<ConstraintElementBase>();
            if (_dataSet == null || !_dataSet.Tables.Contains("PrimaryKey"))
            {
                throw new InvalidOperationException("Primary key data have not been loaded");
            }

            // This walks the primary-key rows loaded for the schema that belong to the table
            // argument. Rows are ordered by table and then by position, so columns are added
            // to each key in key order.
            var Prows = _dataSet.Tables["PrimaryKey"].Select("TABLE_NAME = '" + table + "'");

            foreach (var pRow in Prows)
            {
                // constraint exists already in the collection ?
                var newPKElement = result.Find(c => c.Name == pRow["constraint_name"].ToString());

                // Each key row runs GetColumns again for its owner and table, which rescans the
                // Columns table and needs it to have been extracted, then picks the column whose
                // name matches exactly.
                var column = GetColumns(pRow["OWNER"].ToString(), pRow["TABLE_NAME"].ToString(), parentPath)
                    .FirstOrDefault(c => c.Name == pRow["COLUMN_NAME"].ToString());

                // A key column that is missing from Columns is skipped; when none of a
                // constraint's columns is found, the constraint is not returned at all.
                if (column != null)
                {
                    // The first column found creates the PrimaryKeyElement and later ones are
                    // appended to it, so PK_EMP on (ID, DEPT) yields one element holding ID then
                    // DEPT.
                    if (newPKElement == null)
                    {
                        var newconstraint = new PrimaryKeyElement()
                        {
                            Name = pRow["constraint_name"].ToString(),
                            InternalIdentifiant = parentPath + "." + pRow["constraint_name"].ToString()
                        };
                        newconstraint.AddElement(column);
                        result.Add(newconstraint);
                    }
                    else
                    {
                        newPKElement.AddElement(column);
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Yields one schema named after the database, since owners stand for both here. Being an
        /// iterator, it throws for a missing Instance only when enumeration starts.
        /// </summary>
        public override IEnumerable<SchemaElement> GetSchemata(string database, string parentPath)
        {
            if (string.IsNullOrEmpty(_dbConnectionProvider.Instance))
            {
                throw new InvalidOperationException("No entry server specified in connection");
            }

            var schema = new SchemaElement
            {
                Name = database,
                InternalIdentifiant = parentPath + "." + database,
            };

            yield return schema;
        }

        public override SchemaElement GetSchema(string database, string schema, string parentPath)
        {
            if (string.IsNullOrEmpty(_dbConnectionProvider.Instance))
            {
                throw new InvalidOperationException("No entry server specified in connection");
            }

            // The schema argument is not used; the result is named after database, as in
            // GetSchemata.
            return new SchemaElement
            {
                Name = database,
                InternalIdentifiant = parentPath + "." + database,
            };
        }

        /// <summary>
        /// The instance name serves as both name and identifier, and it is the same value
        /// GetDatabases puts at the start of its identifiers.
        /// </summary>
        public override DBServerElement GetEntryServer()
        {
            if (string.IsNullOrEmpty(_dbConnectionProvider.Instance))
            {
                throw new InvalidOperationException("No entry server specified in connection");
            }

            return new DBServerElement
            {
                Name = _dbConnectionProvider.Instance,
                InternalIdentifiant = _dbConnectionProvider.Instance,
            };
        }

        /// <summary>
        /// No entry database or research schema is determined for this connection type; both
        /// methods return null.
        /// </summary>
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
            if (_dataSet == null || !_dataSet.Tables.Contains("DBLinks"))
            {
                throw new InvalidOperationException("Synonyms data have not been loaded");
            }

            var rows = _dataSet.Tables["DBLinks"].Select();

            foreach (var row in rows)
            {
                // CREATED is cast straight to DateTime. InternalIdentifiant is parentPath plus the
                // link owner, not the link name.
                var database = new DBLinkElement()
                {
                    Owner = row["OWNER"].ToString(),
                    Name = row["NAME"].ToString(),
                    UserName = row["USERNAME"].ToString(),
                    Host = row["HOST"].ToString(),
                    CreationDate = (DateTime)row["CREATED"],
                    Instance = row["INSTANCE"].ToString(),
                    InternalIdentifiant = parentPath + "." + row["OWNER"].ToString(),
                };

                yield return database;
            }
        }

        public override IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath)
        {
            return null;
        }

        /// <summary>
        /// Builds, without running it, a SELECT over the double-quoted schema and table, with
        /// embedded quotes doubled; schema HR and table EMP give SELECT * FROM "HR"."EMP", and
        /// quoting makes the names case-sensitive.
        /// </summary>
        public override System.Data.Common.DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null)
        {
            var adapter = new OracleDataAdapter($"SELECT * FROM \"{schema?.Replace("\"", "\"\"")}\".\"{table?.Replace("\"", "\"\"")}\"" + (lineNumber > 0 ? " WHERE ROWNUM <= :lineNumber" : ""), _dbConnection);
            // A null or non-positive lineNumber makes the comparison false, so no row limit is
            // added; otherwise ROWNUM <= :lineNumber caps the result, and 5 gives at most five
            // rows.
            if (lineNumber > 0)
                adapter.SelectCommand.Parameters.Add(new OracleParameter("lineNumber", lineNumber.Value));
            return adapter;
        }

        /// <summary>
        /// Tasks and streams are not discovered for this connection type, and both methods throw
        /// NotSupportedException.
        /// </summary>
        public override IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath)
        {
            throw new NotSupportedException();
        }

         /// <summary>
         /// Reports success only when OpenConnection leaves the connection Open, and returns
         /// failures as a message in the result instead of throwing them.
         /// </summary>
         public override IConnectionResult TestConnection()
        {
            var result = new ConnectionResult();
            try
            {
                OpenConnection();

                // When the state is anything other than Open, the result is returned with
                // IsConnectionOk still false.
                if (_dbConnection.State != ConnectionState.Open) return result;
                result.IsConnectionOk = true;
                CloseConnection();
            }
            catch (Exception exc)
            {
                // OpenConnection wraps its errors in a TechnicalException, so ComplementMessage
                // carries that wrapper's message rather than the inner cause.
                result.ReturnMessages.Add(new GlobalConnectivityMessage
                {
                    ComplementMessage  = exc.Message,
                    ScheduleMessageKey = "LoggingConnectivityError"
                });
            }

            return result;
        }

        public override void SetDatabase(string databaseName)
        {
            // Changes the provider's Schema, which the schema-filtered Extract queries bind to
            // :schemaName and ExtractSynonym compares with User, so this must be called before
            // extraction to take effect.
            _dbConnectionProvider.SetSchema(databaseName);
        }
    }
}
