/*
 * Contract for database discovery, implemented by DatabaseDiscoveryServiceBase. A caller
 * configures the service with SetStepHistoryManager, SetConnectivityFilters and SetDatabase. It
 * then either runs CollectData for the element kinds selected by flags, or calls the Get methods
 * to read individual elements placed under the given parentPath. In the base implementation the
 * step manager and filters are read while collecting, so they are set before CollectData.
 * PreviewTable returns sample rows of one table.
 */
using CalreVik.Connectivity.Core.Cartography.Tree;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Connection;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Core.Cartography.Database
{
    public interface IDatabaseDiscoveryService
    {
        IConnectionResult TestConnection();
        /// <summary>
        /// Définit le gestionnaire d'historique des étapes
        /// </summary>
        /// <param name="stepHistoryManager">Gestionnaire d'historique des étapes</param>
        void SetStepHistoryManager(StepsHistoryManager stepHistoryManager);
        /// <summary>
        /// Runs one extraction per set flag; the base implementation opens and closes the
        /// connection itself.
        /// </summary>
        void CollectData(DatabaseElementsEnum elements);
        /// <summary>
        /// Permet de recuperer les colonnes d'une table.
        /// </summary>
        IEnumerable<ColumnElement> GetColumns(string schema, string table, string parentPath);
        IEnumerable<ViewElement> GetViews(string schema, string parentPath);
        IEnumerable<FunctionElement> GetFunctions(string schema, string parentPath);
        IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema, string parentPath);
        IEnumerable<ConstraintElementBase> GetConstraints(string schema, string table, string parentPath);
        DBServerElement GetEntryServer();
        DatabaseElement GetEntryDatabase();
        SchemaElement GetEntryResearchSchema();
        IEnumerable<DatabaseElement> GetDatabases();
        DatabaseElement GetDatabase(string database);
        IEnumerable<SchemaElement> GetSchemata(string database, string parentPath);
        SchemaElement GetSchema(string database, string schema, string parentPath);
        IEnumerable<TableElement> GetTables(string schema, string database, string parentPath);
        IEnumerable<SynonymElement> GetSynonyms(string database, string parentPath);
        IEnumerable<DBLinkElement> GetDBLinks(string parentPath);
        IEnumerable<TasksElement> GetTasks(string schema, string database, string parentPath);
        IEnumerable<StreamElement> GetStreams(string schema, string database, string parentPath);
        IEnumerable<DataProductElement> GetDataProducts(string database);
        IEnumerable<SemanticLayerElement> GetSemanticViews(string parentPath, string database, string schema);
        /// <summary>
        /// In the base implementation this forwards to the connection provider's SetSchema.
        /// </summary>
        void SetDatabase(string databaseName);
        /// <summary>
        /// Returns a header row of column names first, then one row of string values per record.
        /// </summary>
        IEnumerable<RowElementValue> PreviewTable(string schema, string table, int? lineNumber = null);
        /// <summary>
        /// In the base class, keys select a filter type by prefix and end in Exclude for
        /// exclusions; values are ';'-separated patterns with * wildcards.
        /// </summary>
        void SetConnectivityFilters(Dictionary<string,string> filters);
    }
}
