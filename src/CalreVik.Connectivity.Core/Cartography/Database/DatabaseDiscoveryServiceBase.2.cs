/*
 * Runs a database metadata extraction in a fixed order, driven by flags. CollectData opens the
 * connection, calls each selected Extract step inside a step-history scope, and closes the
 * connection in a finally block. Subclasses supply the connection handling, the Extract steps that
 * gather data, and the Get queries that read it back. The steps-history manager is shared state,
 * set through SetStepHistoryManager before CollectData runs.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases.Constraints;
using NLog;
using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Core.Cartography.Database
{
    public abstract class DatabaseDiscoveryServiceBase : IDatabaseDiscoveryService
    {
        /// <summary>
        /// Stays null until SetStepHistoryManager is called. The null-conditional StartStep calls
        /// then yield null, and a using on null disposes nothing, so extraction runs unrecorded.
        /// </summary>
        private StepsHistoryManager _stepHistoryManager;
        protected readonly ILogger Logger;
        protected DatabaseDiscoveryServiceBase(ILogger logger)
        {
            Logger = logger;
        }

        public void SetStepHistoryManager(StepsHistoryManager stepHistoryManager)
        {
            _stepHistoryManager = stepHistoryManager;
        }
        /// <summary>
        /// Requires a non-null Logger, since Trace is called unconditionally. Steps run in the
        /// order below whatever the flag order; for example, Tables | Columns runs ExtractTables
        /// (step 30), then ExtractConstraints (40), then ExtractColumns (70).
        /// </summary>
        public virtual void CollectData(DatabaseElementsEnum elements)
        {
            try
            {
                Logger.Trace("Start to collect data from database");
                // Opening inside the try means CloseConnection in the finally block also runs when
                // OpenConnection itself throws, so overrides must tolerate closing a connection
                // that never opened.
                OpenConnection();
                if (elements.HasFlag(DatabaseElementsEnum.Databases))
                    using (_stepHistoryManager?.StartStep(10))
                        ExtractDatabases();
                if (elements.HasFlag(DatabaseElementsEnum.Schemata))
                    using (_stepHistoryManager?.StartStep(20))
                        ExtractSchemata();
                if (elements.HasFlag(DatabaseElementsEnum.Tables))
                    using (_stepHistoryManager?.StartStep(30))
                        ExtractTables();
                // Constraints have no flag of their own: they are extracted as step 40, after
                // tables, whenever Tables is requested.
                if (elements.HasFlag(DatabaseElementsEnum.Tables))
                    using (_stepHistoryManager?.StartStep(40))
                        ExtractConstraints();
                if (elements.HasFlag(DatabaseElementsEnum.Views))
                    using (_stepHistoryManager?.StartStep(50))
                        ExtractViews();
                // One flag and one step cover both functions and stored procedures, which run in
                // that order.
                if (elements.HasFlag(DatabaseElementsEnum.Procedures))
                    using (_stepHistoryManager?.StartStep(60))
                    {
                        ExtractFunctions();
                        ExtractStoredProcedures();
                    }
                if (elements.HasFlag(DatabaseElementsEnum.Columns))
                    using (_stepHistoryManager?.StartStep(70))
                        ExtractColumns();
                if (elements.HasFlag(DatabaseElementsEnum.Synonyms))
                    using (_stepHistoryManager?.StartStep(80))
                        ExtractSynonym();
                if (elements.HasFlag(DatabaseElementsEnum.DBLink))
                    using (_stepHistoryManager?.StartStep(90))
                        ExtractDBLink();
                Logger.Trace("End to collect data from database");
            }
            catch (OperationCanceledException e)
            {
                // Cancellation is logged at Debug rather than Error, then rethrown unchanged, like
                // any other failure.
                Logger.Debug(e, "Operation canceled");
                throw;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
            finally
            {
                CloseConnection();
            }
        }

        public abstract IEnumerable<ColumnElement> GetColumns(string schema, string table);

        public abstract IEnumerable<ViewElement> GetViews(string schema);
        public abstract IEnumerable<FunctionElement> GetFunctions(string schema);
        public abstract IEnumerable<StoredProcedureElement> GetStoredProcedures(string schema);


        public abstract IEnumerable<ConstraintElementBase> GetConstraints(string schema, string table);

        public abstract DBServerElement GetEntryServer();
        public abstract DatabaseElement GetEntryDatabase();
        public abstract SchemaElement GetEntryResearchSchema();
        public abstract IEnumerable<DatabaseElement> GetDatabases();
        public abstract DatabaseElement GetDatabase(string database);

        public abstract IEnumerable<SchemaElement> GetSchemata(string database);
        public abstract SchemaElement GetSchema(string database, string schema);

        public abstract IEnumerable<TableElement> GetTables(string schema, string database);

        public abstract IEnumerable<SynonymElement> GetSynonyms(string database);

        public abstract IEnumerable<TasksElement> GetTasks(string schema, string database);
        public abstract IEnumerable<StreamElement> GetStreams(string schema, string database);
        public abstract IEnumerable<DBLinkElement> GetDBLinks();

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
    }
}
