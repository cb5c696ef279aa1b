/*
 * Base for ETL connectors. Traverse builds a new ETL steps history manager for the project and
 * hands it to the discovery service. Only then does it call the subclass's EtlTraverse with the
 * same project id. Subclasses supply discovery, extended discovery and traversal, and extending an
 * earlier traverse result is not supported.
 */
using System;
using System.Threading;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Parameter;
using NLog;

namespace CalreVik.Connectivity.Core.Cartography.Etl
{
    public abstract class EtlConnectivityConnectorBase : IConnectivityConnector
    {
        protected readonly ILogger Logger;
        protected readonly IEtlDiscoveryService DiscoveryService;
        protected readonly ConnectivityParameters Parameters;

        protected EtlConnectivityConnectorBase(IEtlDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger = null)
        {
            Logger = logger;
            DiscoveryService = discoveryService;
            Parameters = parameters;

        }
        
        public ICartographyResult Traverse(string projectId, Guid? stepsHistoryId = default, CancellationToken? cancellationToken = default)
        {
            // This runs on every Traverse, before EtlTraverse. NewStepsHistoryManager returns null
            // when no step history service is registered, and it throws if the token is already
            // cancelled, so nothing is traversed.
            DiscoveryService.SetStepHistoryManager(StepsHistoryManager.NewStepsHistoryManager(
                projectId,
                ConnectivityTypeEnum.Etl,
                stepsHistoryId,
                cancellationToken));

            return EtlTraverse(projectId);
        }

        public ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = default, CancellationToken? cancellationToken = default)
        {
            // Always throws NotSupportedException, whatever the arguments.
            throw new NotSupportedException();
        }

        public abstract ICartographyResult Discover();
        public abstract ICartographyResult ExtendDiscover(string identifiant);
        protected abstract ICartographyResult EtlTraverse(string projectId);
    }
}
