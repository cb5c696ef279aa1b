/*
 * Abstract base for database discovery services. CollectData opens a connection and runs the
 * subclass Extract methods chosen by the DatabaseElementsEnum flags in a fixed order. Each runs
 * inside an optional step-history step numbered 10 to 110, and the connection is closed in a
 * finally block. PreviewTable fills a DataSet through the subclass's command adapter and returns a
 * header row followed by string rows. Filters stored by SetConnectivityFilters become SQL LIKE
 * fragments, built by GetSqlFilter and GetLikePart, which subclasses can place in their queries.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models;
using CalreVik.Connectivity.Models.Cartography;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Connection;
using System.Data;
using System.Data.Common;

namespace CalreVik.Connectivity.Core.Cartography.Database
{
    public abstract class DatabaseDiscoveryServiceBase : IDatabaseDiscoveryService
    {
        /// <summary>
        /// Stays null until SetStepHistoryManager is called. Until then the null-conditional
        /// StartStep calls yield null and the using blocks skip disposal, so extraction runs
        /// without recording steps.
        /// </summary>
        private StepsHistoryManager _stepHistoryManager;
        /// <summary>
        /// Optional; only SetDatabase reads it, and with null that call does nothing.
        /// </summary>
        private IConnectionProvider<DbConnection> _dbConnectionProvider;

        protected readonly NLog.ILogger Logger;

        protected DatabaseDiscoveryServiceBase(NLog.ILogger logger, IConnectionProvider<DbConnection> dbConnectionProvider = null)
        {
            Logger = logger;
            _dbConnectionProvider = dbConnectionProvider;
            // Starts empty rather than null, so GetSqlFilter returns an empty string until filters
            // are supplied.
            ConnectivityFilters = [];
        }

        /// <summary>
        /// Définit le gestionnaire d'historique des étapes
        /// </summary>
        /// <param name="stepHistoryManager">Gestionnaire d'historique des étapes</param>
        public void SetStepHistoryManager(StepsHistoryManager stepHistoryManager)
        {
            _stepHistoryManager = stepHistoryManager;
        }

        /// <summary>
        /// Flags are tested one by one, so any combination runs in this order. The Table flag
        /// drives both tables (step 30) and constraints (step 40). The Function flag drives
        /// functions and stored procedures under the single step 60.
        /// </summary>
        public virtual void CollectData(DatabaseElementsEnum elements)
        {
            try
            {
                Logger.Trace("Start to collect data from database");

                // Opened inside the try so the finally block closes the connection even if opening
                // or any extraction fails.
                OpenConnection();

                // Each using scope covers only its own extraction, so the step result is disposed
                // when that extraction returns or throws.
                if (elements.HasFlag(DatabaseElementsEnum.Database))
                    using (_stepHistoryManager?.StartStep(10))
                        ExtractDatabases();

                if (elements.HasFlag(DatabaseElementsEnum.Schema))
                    using (_stepHistoryManager?.StartStep(20))
                        ExtractSchemata();

                if (elements.HasFlag(DatabaseElementsEnum.Table))
                    using (_stepHistoryManager?.StartStep(30))
                        ExtractTables();

                if (elements.HasFlag(DatabaseElementsEnum.Table))
                    using (_stepHistoryManager?.StartStep(40))
                        ExtractConstraints();

                if (elements.HasFlag(DatabaseElementsEnum.View))
                    using (_stepHistoryManager?.StartStep(50))
                        ExtractViews();

                if (elements.HasFlag(DatabaseElementsEnum.Function))
                    using (_stepHistoryManager?.StartStep(60))
                    {
                        ExtractFunctions();
                        ExtractStoredProcedures();
                    }

                if (elements.HasFlag(DatabaseElementsEnum.Column))
                    using (_stepHistoryManager?.StartStep(70))
                        ExtractColumns();

                if (elements.HasFlag(DatabaseElementsEnum.Synonym))
                    using (_stepHistoryManager?.StartStep(80))
                        ExtractSynonym();

                if (elements.HasFlag(DatabaseElementsEnum.DBLink))
                    using (_stepHistoryManager?.StartStep(90))
                        ExtractDBLink();

                if (elements.HasFlag(DatabaseElementsEnum.DataProduct))
                    using (_stepHistoryManager?.StartStep(100))
                        ExtractDataProducts();

                if (elements.HasFlag(DatabaseElementsEnum.SemanticView))
                    using (_stepHistoryManager?.StartStep(110))
                        ExtractSemanticViews();

                Logger.Trace("End to collect data from database");
            }
            catch (OperationCanceledException oce)
            {
                Logger.Debug(oce, "Operation canceled");
                throw;
            }
            catch (Exception exception)
            {
                // Any other failure is logged and rethrown with its original stack; the finally
                // block still closes the connection.
                Logger.Error(exception);
                throw;
            }
            finally
            {
                CloseConnection();
            }
        }

        public abstract IConnectionResult TestConnection();

        #region recuperation des elements de la base de donnees
        public abstract IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath);
        public abstract IEnumerable<ViewElement> GetViews(string schema, string parentPath);
        public abstract IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath);
        public abstract IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath);
        public abstract IEnumerable<ConstraintElementBase> GetConstraints(string schema, string table, string parentPath);
        public abstract DBServerElement GetEntryServer();
        public abstract DatabaseElement GetEntryDatabase();
        public abstract SchemaElement GetEntryResearchSchema();
        public abstract IEnumerable<DatabaseElement> GetDatabases();
        public abstract DatabaseElement GetDatabase(string database);
        public abstract IEnumerable<SchemaElement> GetSchemata(string database, string parentPath);
        public abstract SchemaElement GetSchema(string database, string schema, string parentPath);
        public abstract IEnumerable<TableElement> GetTables(string schema, string database, string parentPath);
        public abstract IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath);
        public abstract IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath);
        public abstract IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath);
        public abstract IEnumerable<DBLinkElement> GetDBLinks(string parentPath);
        public abstract DbDataAdapter GetCommandAdapter(string schema, string table, int? lineNumber = null);
        /// <summary>
        /// These default to no elements, so engines without data products or semantic views need
        /// not override them.
        /// </summary>
        public virtual IEnumerable<DataProductElement> GetDataProducts(string parentPath) => [];
        public virtual IEnumerable<SemanticLayerElement> GetSemanticViews(string parentPath, string database, string schema) => [];

        /// <summary>
        /// Forwards the name to the connection provider's SetSchema; without a provider it is a
        /// no-op.
        /// </summary>
        public virtual void SetDatabase(string databaseName)
        {
            _dbConnectionProvider?.SetSchema(databaseName);
        }

        protected abstract void OpenConnection();
        protected abstract void CloseConnection();
        protected abstract void ExtractColumns();
        protected abstract void ExtractViews();
        protected abstract void ExtractFunctions();
        protected abstract void ExtractStoredProcedures();
        protected abstract void ExtractDatabases();
        protected abstract void ExtractSchemata();
        protected abstract void ExtractTables();
        protected abstract void ExtractConstraints();
        protected abstract void ExtractSynonym();
        protected abstract void ExtractDBLink();
        /// <summary>
        /// Default no-ops, so the DataProduct and SemanticView flags in CollectData do nothing
        /// unless a subclass overrides these.
        /// </summary>
        protected virtual void ExtractDataProducts() { }
        protected virtual void ExtractSemanticViews() { }

        /// <summary>
        /// The first returned element is a header holding column names. Each later element holds
        /// one row's values converted with ToString, which turns DBNull into an empty string. Any
        /// exception is logged and swallowed and the rows gathered so far are returned, so a failed
        /// fill gives an empty list.
        /// </summary>
        public virtual IEnumerable<RowElementValue> PreviewTable(string schema, string table, int? lineNumber = null)
        {
            // Opened before the try, so the CloseConnection in finally is reached only once the
            // open has succeeded.
            OpenConnection();

            var listeRowElementValue = new List<RowElementValue>();

            DbDataAdapter command = null;
            try
            {
                DataSet ds = new DataSet();

                command = GetCommandAdapter(schema, table, lineNumber);

                // The table name given to Fill is the key read back on the next line.
                command.Fill(ds, "PreviewValue");

                DataTable dt = ds.Tables["PreviewValue"];
                DataRow[] rows = dt.Select();

                listeRowElementValue.Add(new RowElementValue
                {
                    Value = [.. dt.Columns.Cast<DataColumn>().Select(col => col.ColumnName)],
                    IsHeader = true
                });

                foreach (var row in rows)
                {
                    listeRowElementValue.Add(new RowElementValue { Value = [.. row.ItemArray.Select(x => x?.ToString())] });
                }

            }
            catch (Exception)
            {
                // The adapter is still null here when GetCommandAdapter itself threw, hence the
                // null-conditional access.
                Logger.Error("An error has occured during the stored prodecure recuperation " + command?.SelectCommand);
            }
            finally
            {
                CloseConnection();
            }

            return listeRowElementValue;
        }

        /// <summary>
        /// Replaces the whole dictionary; passing null makes GetSqlFilter return an empty string.
        /// </summary>
        public void SetConnectivityFilters(Dictionary<string,string> connectivityFilters)
        {
            ConnectivityFilters = connectivityFilters;
        }

        /// <summary>
        /// Keys name a filter type by prefix and mark exclusions with the suffix Exclude; values
        /// are semicolon-separated patterns with * as wildcard.
        /// </summary>
        protected Dictionary<string, string> ConnectivityFilters { get; set; }

        /// <summary>
        /// Retourne une partie du Where sql avec les filtres donnés par l'utilisateur
        /// </summary>
        /// <param name="isSqlFormat">permet de savoir si on retourne du sql natif ou du sql compatible avec delivery-service</param>
        /// <returns>la partie where du sql</returns>
        protected string GetSqlFilter(string FilterType, string elementName, bool isSqlFormat = true)
        {
            // Example with FilterType Table, elementName t.name, TableInclude = CUST*;ORD_X and
            // TableExclude = TMP*. The include key gives (t.name like 'CUST%' ESCAPE '\' OR t.name
            // like 'ORD\_X' ESCAPE '\'), the exclude key gives (t.name not like 'TMP%' ESCAPE
            // '\'), and the groups are joined by AND. No WHERE or leading AND is added, so the
            // caller supplies it.
            if (ConnectivityFilters == null)
                return string.Empty;

            // StartsWith compares prefixes, so every key beginning with FilterType contributes,
            // whatever follows it.
            var filters = ConnectivityFilters.Where(f => f.Key.StartsWith(FilterType));

            var sqlFilters = new List<string>();

            foreach (var filter in filters)
            {
                // Blank values are skipped, so a filter set holding only blanks yields an empty
                // string.
                if (!string.IsNullOrWhiteSpace(filter.Value))
                {
                    // In SQL format * becomes the % wildcard before the split on ';'. Empty
                    // entries are dropped and each piece is trimmed below.
                    var valuesSplits = (isSqlFormat ? filter.Value.Replace('*', '%') : filter.Value).Split(';', StringSplitOptions.RemoveEmptyEntries);

                    var likes = new List<string>();
                    foreach (var value in valuesSplits)
                    {
                        var like = GetLikePart(value.Trim(), elementName, filter.Key.EndsWith("Exclude"), isSqlFormat);

                        likes.Add(like);
                    }

                    if (likes.Count > 0)
                    {
                        // Exclusions are ANDed, so a name must match none of them; inclusions are
                        // ORed, so matching any one suffices.
                        var partSql = filter.Key.EndsWith("Exclude") ? "AND" : "OR";

                        sqlFilters.Add($"({string.Join(" " + partSql + " ", likes)})");
                    }
                }
            }

            // Every non-empty group must hold; with no groups the result is an empty string.
            return string.Join(" AND ", sqlFilters);
        }

        /// <summary>
        /// Recuperer la parti du like d'une partie where.
        /// </summary>
        /// <param name="value">la valeur a comparer</param>
        /// <param name="isExclude">si il faut un not ou non</param>
        /// <param name="isSqlFormat">permet de savoir si on retourne du sql natif ou du sql compatible avec delivery-service</param>
        /// <returns>la partie like et sa valeur</returns>
        protected virtual string GetLikePart(string value, string elementName, bool isExclude, bool isSqlFormat)
        {
            // Doubling quotes keeps the value inside the SQL string literal, and escaping
            // underscores makes them match literally instead of any single character. A % produced
            // from * stays a wildcard. Example: O'BR_% becomes O''BR\_%.
            var escapedValue = value.Replace("'", "''").Replace("_", "\\_");

            // ESCAPE declares the backslash added above as the escape character. The non-SQL
            // format omits the clause although underscores are still backslash-escaped.
            var like = isSqlFormat ? "like '" + escapedValue + "' ESCAPE '\\'" : "like '" + escapedValue + "'";

            var not = string.Empty;
            if (isExclude)
                not = "not";

            // When isExclude is false, not is empty, which leaves two spaces between the name and
            // like; SQL ignores the extra space.
            return $"{elementName} {not} {like}";
        }
        #endregion
    }
}
