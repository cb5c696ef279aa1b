/*
 * Abstract base for reporting discovery services that extends the REST API discovery base and
 * leaves every reporting operation to subclasses. It stores the logger and SQL parser service
 * given at construction for subclasses to use, and holds one step-history manager that a caller
 * can install and read back. No method here calls another, so any order of connection and query
 * calls is left to callers and subclasses.
 */
using System.Collections.Generic;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.Builders;
using CalreVik.Framework.Exceptions.Functions.Traverse;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Common.Const;
using CalreVik.Connectivity.Core.Connection;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Framework.Logger;
using NLog;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Connectivity.Models.Cartography.Result;

namespace CalreVik.Connectivity.Core.Cartography.Reporting
{
    /// <summary>
    /// Base for reporting discovery services; holds the step-history manager set by the connector
    /// for the current traversal.
    /// </summary>
    public abstract class ReportingDiscoveryServiceBase : ApiRestDiscoveryService, IReportingDiscoveryService
    {
        private StepsHistoryManager? _stepHistoryManager;

        /// <summary>
        /// The same logger instance is also passed to the base constructor; it is kept here so
        /// subclasses can reach it.
        /// </summary>
        protected readonly NLog.ILogger Logger;
        /// <summary>
        /// Stored as given and never used inside this class; subclasses use it.
        /// </summary>
        protected readonly ISqlParserService sqlParserService;
        public abstract IConnectionResult TestConnection();

        protected ReportingDiscoveryServiceBase(NLog.ILogger logger, ISqlParserService sqlParserService) : base(logger)
        {
            Logger = logger;
            this.sqlParserService = sqlParserService;
        }

        /// <summary>
        /// Replaces any manager from a previous traversal; the service tracks one traversal at a
        /// time.
        /// </summary>
        public void SetStepHistoryManager(StepsHistoryManager stepHistoryManager)
        {
            _stepHistoryManager = stepHistoryManager;
        }

        /// <summary>
        /// Null until SetStepHistoryManager has been called, so callers must handle the absence of
        /// step tracking.
        /// </summary>
        public StepsHistoryManager? GetStepHistoryManager()
        {
            return _stepHistoryManager;
        }
        /// <summary>
        /// Nothing in this class calls these around the Get methods, so opening and closing the
        /// connection is up to callers or subclasses.
        /// </summary>
        public abstract void OpenConnection();
        public abstract void CloseConnection();

        public abstract SemanticLayerElement GetSemanticLayer(string semanticLayerIdentifiant);

        public abstract IEnumerable<RepositoryElement> GetRepositories();
        public abstract RepositoryElement GetRepository(string repositoryName);

        /// <summary>
        /// Called with no argument, repositoryUid is null, and each subclass decides what a null
        /// means.
        /// </summary>
        public abstract IEnumerable<DocumentElement> GetDocuments(string? repositoryUid = null);

        public abstract DocumentElement GetDocument(string documentName);
        public abstract IEnumerable<WorksheetElement> GetWorksheets(string documentName);
        public abstract WorksheetElement GetWorksheet(string documentName, string worksheetName);


        public abstract IEnumerable<DatasourceElement> GetDatasources();
        public abstract IEnumerable<UserElement> GetUsers();

        public abstract ServerElement GetEntryServer();
        /// <summary>
        /// The entry site is returned as a RepositoryElement, the same type used for repositories.
        /// </summary>
        public abstract RepositoryElement GetEntrySite();
    }
}
