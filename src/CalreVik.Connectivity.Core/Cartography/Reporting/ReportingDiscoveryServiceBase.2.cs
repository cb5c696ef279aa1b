/*
 * Base for reporting discovery services. It holds the logger, the SQL parser service and the
 * application configuration for subclasses, plus the steps history manager a connector sets before
 * each traversal. Subclasses implement connection opening and closing and the lookups of semantic
 * layers, repositories, documents, worksheets, data sources, users and entry points. The manager
 * is a single mutable field, so a later SetStepHistoryManager call replaces it for every user of
 * the same instance.
 */
using System.Collections.Generic;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.SqlParser;
using Autofac;
using Microsoft.Extensions.Configuration;
using NLog;

namespace CalreVik.Connectivity.Core.Cartography.Reporting
{
    public abstract class ReportingDiscoveryServiceBase : IReportingDiscoveryService
    {
        /// <summary>
        /// This is null until SetStepHistoryManager is called. It may also be set to null when no
        /// step history service is registered.
        /// </summary>
        private StepsHistoryManager _stepHistoryManager;
        protected readonly ILogger Logger;
        protected readonly ISqlParserService sqlParserService;
        protected readonly IConfiguration Configuration;
        protected ReportingDiscoveryServiceBase(ILogger logger, ISqlParserService sqlParserService)
        {
            Logger = logger;
            this.sqlParserService = sqlParserService;
            // Resolved from the global container at construction, so the container must already be
            // built and hold an IConfiguration, or resolution throws.
            Configuration = DependencyLocator.Container.Resolve<IConfiguration>();
        }

        public void SetStepHistoryManager(StepsHistoryManager stepHistoryManager)
        {
            _stepHistoryManager = stepHistoryManager;
        }

        public StepsHistoryManager GetStepHistoryManager()
        {
            // Can return null, either before any Traverse or when no step history service is
            // registered, so subclasses must test it before starting steps.
            return _stepHistoryManager;
        }

        public abstract void OpenConnection();
        public abstract void CloseConnection();
        public abstract SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant);
        public abstract IEnumerable<RepositoryElement> GetRepositories();
        public abstract RepositoryElement GetRepository(string repositoryName);
        public abstract IEnumerable<DocumentElement> GetDocuments(string repositoryUid = null);
        public abstract DocumentElement GetDocument(string documentName);
        public abstract IEnumerable<WorksheetElement> GetWorksheets(string documentName);
        public abstract WorksheetElement GetWorksheet(string documentName, string worksheetName);
        public abstract IEnumerable<DatasourceElement> GetDatasources();
        public abstract IEnumerable<UserElement> GetUsers();
        public abstract ServerElement GetEntryServer();
        public abstract RepositoryElement GetEntrySite();
    }
}
