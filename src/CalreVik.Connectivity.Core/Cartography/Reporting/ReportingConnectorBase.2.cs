/*
 * Base for reporting connectors. Traverse creates a reporting steps history manager named after
 * the server and stores it in the discovery service. It then calls the subclass's
 * ReportingTraverse with that same server name. Subclasses supply discovery, extended discovery
 * and traversal.
 */
using System;
using System.Threading;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Parameter;
using NLog;

namespace CalreVik.Connectivity.Core.Cartography.Reporting
{
    public abstract class ReportingConnectorBase : IConnectivityConnector
    {
        protected readonly ILogger Logger;
        protected readonly IReportingDiscoveryService DiscoveryService;

        protected ReportingConnectorBase(IReportingDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger = null)
        {
            Logger = logger;
            DiscoveryService = discoveryService;
        }

        public ICartographyResult Traverse(string serverName, Guid? stepsHistoryId = default, CancellationToken? cancellationToken = default)
        {
            // For services built on ReportingDiscoveryServiceBase, this replaces the manager left
            // by an earlier run. The manager is null when no step history service is registered,
            // and an already cancelled token throws here before any traversal starts.
            DiscoveryService.SetStepHistoryManager(StepsHistoryManager.NewStepsHistoryManager(
                serverName,
                ConnectivityTypeEnum.Reporting, 
                stepsHistoryId, 
                cancellationToken));
            
            return ReportingTraverse(serverName);
        }

        public ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = default, CancellationToken? cancellationToken = default)
        {
            // Always throws NotSupportedException, whatever the arguments.
            throw new NotSupportedException();
        }

        public abstract ICartographyResult Discover();
        public abstract ICartographyResult ExtendDiscover(string identifiant);
        protected abstract ICartographyResult ReportingTraverse(string uidElement);
    }
}
