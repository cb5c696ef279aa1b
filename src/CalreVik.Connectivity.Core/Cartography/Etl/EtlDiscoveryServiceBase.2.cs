/*
 * Runs an ETL metadata extraction in a fixed order selected by EtlElementsEnum flags. CollectData
 * opens the connection, runs each chosen Extract step inside a step-history scope, and closes the
 * connection in a finally block. Subclasses implement the connection handling, the Extract steps,
 * Get queries that take earlier results as input, and linking, analysis and context-variable
 * loading. The steps-history manager set through SetStepHistoryManager is shared state that the
 * steps are recorded against.
 */
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;
using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Core.Cartography.Etl
{
    public abstract class EtlDiscoveryServiceBase : IEtlDiscoveryService
    {
        protected readonly ILogger Logger;
        /// <summary>
        /// Null until SetStepHistoryManager runs. Until then each StartStep call is skipped and the
        /// using blocks dispose nothing.
        /// </summary>
        private StepsHistoryManager _stepHistoryManager;


        protected EtlDiscoveryServiceBase(ILogger logger)
        {
            Logger = logger;
        }

        public void SetStepHistoryManager(StepsHistoryManager stepHistoryManager)
        {
            _stepHistoryManager = stepHistoryManager;
        }

        public abstract IEnumerable<ProjectElement> GetProjects();

        public abstract ProjectElement GetProject(string projectId);


        public abstract IEnumerable<TreatmentElement> GetTraitements(ProjectElement project);

        /// <summary>
        /// Takes datasets already read, so callers need datasets from GetDatasets, which itself
        /// needs connections, before asking for transformations.
        /// </summary>
        public abstract IEnumerable<TransformationElement> GetTransformations(ProjectElement project,
            IEnumerable<DatasetElement> datasets);

        public abstract IEnumerable<ConnectionElement> GetConnections(ProjectElement project);

        public abstract IEnumerable<DatasetElement> GetDatasets(ProjectElement project,
            IEnumerable<ConnectionElement> connections);

        public abstract IEnumerable<SchemaElement> GetSchemas(ProjectElement project, 
            IEnumerable<ConnectionElement> connections);

        public abstract IEnumerable<FileElement> GetFiles(ProjectElement project,
            IEnumerable<ConnectionElement> connections);

        /// <summary>
        /// Parameters are resolved against schemata, so GetSchemas has to be called first.
        /// </summary>
        public abstract IEnumerable<ParameterElement> GetParameters(ProjectElement project,
            IEnumerable<SchemaElement> schemata);
        public abstract void LinkBetweenEntity(IEnumerable<ProjectElement> project, IEnumerable<SchemaElement> schema);

        public abstract void AnalyseEntity(IEnumerable<ProjectElement> project);
        /// <summary>
        /// Steps run in the order below whatever the flag order; for example, Dataset | Connection
        /// runs ExtractConnections (step 40) before ExtractDatasets (50). Unlike the database base,
        /// this method writes no trace lines.
        /// </summary>
        public virtual void CollectData(EtlElementsEnum elements)
        {
            try
            {
                // Opened inside the try so that CloseConnection still runs if opening throws, so
                // overrides must cope with closing an unopened connection.
                OpenConnection();
                if (elements.HasFlag(EtlElementsEnum.Project))
                    using (_stepHistoryManager?.StartStep(10))
                        ExtractProjects();
                
                if (elements.HasFlag(EtlElementsEnum.Traitement))
                    using (_stepHistoryManager?.StartStep(20))
                        ExtractTraitements();

                if (elements.HasFlag(EtlElementsEnum.Transformation))
                    using (_stepHistoryManager?.StartStep(30))
                        ExtractTransformations();

                if (elements.HasFlag(EtlElementsEnum.Connection))
                    using (_stepHistoryManager?.StartStep(40))
                        ExtractConnections();

                if (elements.HasFlag(EtlElementsEnum.Dataset))
                    using (_stepHistoryManager?.StartStep(50))
                        ExtractDatasets();

                if (elements.HasFlag(EtlElementsEnum.Database))
                    using (_stepHistoryManager?.StartStep(60))
                        ExtractDatabases();

                if (elements.HasFlag(EtlElementsEnum.File))
                    using (_stepHistoryManager?.StartStep(70))
                        ExtractFiles();

                if (elements.HasFlag(EtlElementsEnum.Parameter))
                    using (_stepHistoryManager?.StartStep(80))
                        ExtractParameters();
                // Linking runs last, after every other selected step.
                if (elements.HasFlag(EtlElementsEnum.Link))
                    using (_stepHistoryManager?.StartStep(90))
                        ExtractLinkBetweenEntity();
            }
            catch (OperationCanceledException e)
            {
                // Cancellation is logged at Debug and other failures at Error; both are rethrown
                // to the caller.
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

        protected abstract void OpenConnection();
        protected abstract void CloseConnection();

        protected abstract void ExtractProjects();
        protected abstract void ExtractTraitements();
        protected abstract void ExtractTransformations();
        protected abstract void ExtractConnections();
        protected abstract void ExtractDatasets();
        protected abstract void ExtractDatabases();
        protected abstract void ExtractFiles();
        protected abstract void ExtractParameters();
        protected abstract void ExtractLinkBetweenEntity();
        /// <summary>
        /// Not called by CollectData, so callers invoke it separately.
        /// </summary>
        public abstract void LoadContextVariable(string propertiesPath);
    }
}
