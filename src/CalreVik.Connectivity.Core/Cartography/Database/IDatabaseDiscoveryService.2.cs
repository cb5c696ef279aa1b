/*
 * Defines how database connectors reach metadata. A caller sets a steps-history manager and runs
 * CollectData for the selected element kinds. It then reads the results through Get queries for
 * the entry server, database and schema, and for databases, schemata, tables, columns, views,
 * functions, procedures, constraints, synonyms, links, tasks and streams.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Core.Cartography.Database
{
    public interface IDatabaseDiscoveryService
    {
        void SetStepHistoryManager(StepsHistoryManager stepHistoryManager);
        void CollectData(DatabaseElementsEnum elements);

        IEnumerable<ColumnElement> GetColumns(string schema, string table);

        IEnumerable<ViewElement> GetViews(string schema);

        IEnumerable<FunctionElement> GetFunctions(string schema);

        IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema);

        IEnumerable<Models.Cartography.Elements.Databases.Constraints.ConstraintElementBase> GetConstraints(string schema, string table);

        DBServerElement GetEntryServer();
        
        DatabaseElement GetEntryDatabase();

        SchemaElement GetEntryResearchSchema();

        IEnumerable<DatabaseElement> GetDatabases();

        DatabaseElement GetDatabase(string database);

        IEnumerable<SchemaElement> GetSchemata(string database);

        SchemaElement GetSchema(string database, string schema);

        /// <summary>
        /// Argument order differs from GetSchema: schema comes first here, then database, as it
        /// does for GetTasks and GetStreams.
        /// </summary>
        IEnumerable<TableElement> GetTables(string schema, string database);

       IEnumerable<SynonymElement> GetSynonyms(string database);

        IEnumerable<DBLinkElement> GetDBLinks();
         IEnumerable<TasksElement> GetTasks(string schema, string database);
        IEnumerable<StreamElement> GetStreams(string schema, string database);
    }
}
