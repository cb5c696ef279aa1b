/*
 * Provides the base class for database connectors, tying a database discovery service to the
 * connector interface. Traverse sets up a steps history manager of the Database connectivity type,
 * hands the caller's filters to the discovery service, and then calls DatabaseTraverse, which each
 * derived connector implements. Both settings are stored on the shared discovery service, so they
 * carry over into any later use of it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Connectivity.Core.Service;
using NLog;

namespace CalreVik.Connectivity.Core.Cartography.Database
{
    public abstract class DatabaseConnectivityConnectorBase : IConnectivityConnector
    {
        protected readonly ILogger Logger;

        /// <summary>
        /// One service instance per connector; Traverse reconfigures it on every call.
        /// </summary>
        protected readonly IDatabaseDiscoveryService DiscoveryService;

        protected readonly ConnectivityParameters Parameters;

        public abstract ICartographyResult Discover();

        public abstract ICartographyResult ExtendDiscover(string identifiant);

        protected DatabaseConnectivityConnectorBase(IDatabaseDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger? logger = null)
        {
            Logger = logger;
            DiscoveryService = discoveryService;
            Parameters = parameters;
        }

        /// <summary>
        /// The manager and filters must be set before DatabaseTraverse runs, so the subclass's
        /// discovery calls pick them up; null filters are passed through as they are.
        /// </summary>
        public ICartographyResult Traverse(string databaseName, Guid? stepsHistoryId = null, Dictionary<string, string>? connectivityfilters = null, CancellationToken? cancellationToken = null)
        {
            DiscoveryService.SetStepHistoryManager(StepsHistoryManager.NewStepsHistoryManager(databaseName, ConnectivityTypeEnum.Database, stepsHistoryId, cancellationToken));
            DiscoveryService.SetConnectivityFilters(connectivityfilters);

            return DatabaseTraverse(databaseName);
        }
        /// <summary>
        /// Receives the same databaseName that was used to label the steps history.
        /// </summary>
        protected abstract ICartographyResult DatabaseTraverse(string databaseName);

        public ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null, CancellationToken? cancellationToken = null)
        {
            throw new NotImplementedException();
        }

        public abstract IConnectionResult TestConnection();
    }
}
