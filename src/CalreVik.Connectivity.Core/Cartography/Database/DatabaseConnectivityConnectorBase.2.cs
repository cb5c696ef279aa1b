/*
 * Provides the shared base for database connectors. It keeps the discovery service, the connection
 * parameters and an optional logger that a subclass hands in, and leaves discovery and traversal
 * logic abstract. Traverse is the one concrete path: it gives the discovery service a fresh
 * steps-history manager, then passes the database name to the subclass's DatabaseTraverse.
 */
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Parameter;
using NLog;
using System;
using System.Threading;

namespace CalreVik.Connectivity.Core.Cartography.Database
{
    public abstract class DatabaseConnectivityConnectorBase : IConnectivityConnector
    {
        /// <summary>
        /// Null unless a logger is passed, since the constructor parameter defaults to null, so
        /// subclasses must check it before logging.
        /// </summary>
        protected readonly ILogger Logger;
        
        protected readonly IDatabaseDiscoveryService DiscoveryService;
        protected readonly ConnectivityParameters Parameters;

        protected DatabaseConnectivityConnectorBase(IDatabaseDiscoveryService discoveryService,
            ConnectivityParameters parameters,
            ILogger logger = null
            )
        {
            Logger = logger;
            DiscoveryService = discoveryService;
            Parameters = parameters;
        }

        public abstract ICartographyResult Discover();

        public abstract ICartographyResult ExtendDiscover(string identifiant);

        public ICartographyResult Traverse(
          string databaseName,
          Guid? stepsHistoryId = null,
          CancellationToken? cancellationToken = null
          )
        {
            // Must run before DatabaseTraverse so that any CollectData call made during traversal
            // records its steps under this history. The manager stays set on the discovery service
            // until it is replaced.
            DiscoveryService.SetStepHistoryManager(
                StepsHistoryManager.NewStepsHistoryManager(databaseName, ConnectivityTypeEnum.Undefined,
                stepsHistoryId, cancellationToken)
            );
            return DatabaseTraverse(databaseName);
        }

        /// <summary>
        /// Subclasses do the actual traversal here, using the discovery service already prepared by
        /// Traverse.
        /// </summary>
        protected abstract ICartographyResult DatabaseTraverse(
            string databaseName
            );

        public abstract ICartographyResult ExtendTraverse(
            ICartographyResult traverseResult,
            Guid? stepsHistoryId = null,
            CancellationToken? cancellationToken = null
        );
    }
}
