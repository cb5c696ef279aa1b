/*
 * Defines the extraction pipeline shared by ETL discovery services. CollectData opens a
 * connection, then runs one extraction step for each flag set in the request, always in the same
 * fixed order. Each step is timed by the steps history manager when one has been set. The
 * connection is closed whether or not the steps succeed. Derived services supply the connection
 * handling, the Extract steps that CollectData drives, and the Get, link, analysis and test
 * methods that callers use directly. The only state held here is the optional steps history
 * manager, which the connector sets before collection starts.
 */
using System.Collections.Generic;
using CalreVik.Framework.Logger;
using CalreVik.Connectivity.Core.Connection;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using NLog;
using CalreVik.Framework.DependencyInjection;
using Microsoft.Extensions.Configuration;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Common.Const;
using CalreVik.Framework.Helpers;

namespace CalreVik.Connectivity.Core.Cartography.Etl
{
    public abstract class EtlDiscoveryServiceBase : ApiRestDiscoveryService, IEtlDiscoveryService
    {
        protected readonly NLog.ILogger Logger;
        /// <summary>
        /// Stays null until SetStepHistoryManager is called; in that case the null-conditional
        /// StartStep calls give null, and a using on null does nothing, so the steps run without
        /// being measured.
        /// </summary>
        private StepsHistoryManager? _stepHistoryManager;

        protected EtlDiscoveryServiceBase(NLog.ILogger logger) : base(logger)
        {
            Logger = logger;
        }

        public void SetStepHistoryManager(StepsHistoryManager stepHistoryManager)
        {
            _stepHistoryManager = stepHistoryManager;
        }

        /// <summary>
        /// The order of the steps is set by the code, not by the flags: Project | Link runs
        /// ExtractProjects, then ExtractLinkBetweenEntity, and skips everything in between, so
        /// later steps can depend on what earlier ones extracted.
        /// </summary>
        public virtual void CollectData(EtlElementsEnum elements)
        {
            try
            {
                // OpenConnection sits inside the try, so CloseConnection also runs if opening
                // fails; implementations must cope with closing a connection that never opened.
                OpenConnection();

                if (elements.HasFlag(EtlElementsEnum.Project))
                {
                    using StepMeasurer? measurerProject = _stepHistoryManager?.StartStep(10);
                    ExtractProjects();
                }

                if (elements.HasFlag(EtlElementsEnum.Traitement))
                {
                    using StepMeasurer? measurerTraitement = _stepHistoryManager?.StartStep(20);
                    ExtractTraitements();
                }

                if (elements.HasFlag(EtlElementsEnum.Transformation))
                {
                    using StepMeasurer? measurerTransformation = _stepHistoryManager?.StartStep(30);
                    ExtractTransformations();
                }

                if (elements.HasFlag(EtlElementsEnum.Connection))
                {
                    using StepMeasurer? measurerConnection = _stepHistoryManager?.StartStep(40);
                    ExtractConnections();
                }

                if (elements.HasFlag(EtlElementsEnum.Dataset))
                {
                    using StepMeasurer? measurerDataset = _stepHistoryManager?.StartStep(50);
                    ExtractDatasets();
                }

                if (elements.HasFlag(EtlElementsEnum.Database))
                {
                    using StepMeasurer? measurerDatabase = _stepHistoryManager?.StartStep(60);
                    ExtractDatabases();
                }

                if (elements.HasFlag(EtlElementsEnum.File))
                {
                    using StepMeasurer? measurerFile = _stepHistoryManager?.StartStep(70);
                    ExtractFiles();
                }

                if (elements.HasFlag(EtlElementsEnum.Parameter))
                {
                    using StepMeasurer? measurerParameter = _stepHistoryManager?.StartStep(80);
                    ExtractParameters();
                }

                if (elements.HasFlag(EtlElementsEnum.Link))
                {
                    using StepMeasurer? measurerLink = _stepHistoryManager?.StartStep(90);
                    ExtractLinkBetweenEntity();
                }
            }
            catch (System.OperationCanceledException ex)
            {
                Logger.Debug(ex, "Operation canceled");
                throw;
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
                // A bare throw rethrows the exception with its original stack trace after it has
                // been logged.
                throw;
            }
            finally
            {
                CloseConnection();
            }
        }
        /// <summary>
        /// These abstract methods return elements to callers directly and are not used by
        /// CollectData.
        /// </summary>
        public abstract IEnumerable<ProjectElement> GetProjects();
        public abstract ProjectElement GetProject(string projectId);
        public abstract IEnumerable<TreatmentElement> GetTraitements(ProjectElement project);
        public abstract IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets);
        public abstract IEnumerable<ConnectionElement> GetConnections(ProjectElement project);
        public abstract IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections);
        public abstract IEnumerable<SchemaElement> GetSchemas(ProjectElement project, IEnumerable<ConnectionElement> connections);
        public abstract IEnumerable<FileElement> GetFiles(ProjectElement project, IEnumerable<ConnectionElement> connections);
        public abstract IEnumerable<ParameterElement> GetParameters(ProjectElement project, IEnumerable<SchemaElement> schemata);

        public abstract void LinkBetweenEntity(IEnumerable<ProjectElement> project, IEnumerable<SchemaElement> schema);
        public abstract void AnalyseEntity(IEnumerable<ProjectElement> project);
        public abstract IConnectionResult TestConnection();

        /// <summary>
        /// OpenConnection and CloseConnection are called once each per CollectData run, around
        /// every Extract step.
        /// </summary>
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

        public abstract void LoadContextVariable(string propertiesPath);

        /// <summary>
        /// Returns whatever manager was set last, or null if none has been set.
        /// </summary>
        public StepsHistoryManager? GetStepHistoryManager()
        {
            return _stepHistoryManager;
        }
    }
}
