/*
 * Provides the base class for reporting connectors, tying a reporting discovery service to the
 * connector interface. Traverse creates a steps history manager of the Reporting connectivity type
 * for the given server name and stores it on the discovery service. It then calls
 * ReportingTraverse, which each derived connector implements. Unlike the database and ETL bases,
 * this class does not keep the parameters its constructor receives, and its Traverse ignores the
 * filters argument.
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

namespace CalreVik.Connectivity.Core.Cartography.Reporting
{
    public abstract class ReportingConnectorBase : IConnectivityConnector
    {
        protected readonly ILogger Logger;

        protected readonly IReportingDiscoveryService DiscoveryService;

        public abstract ICartographyResult Discover();

        public abstract ICartographyResult ExtendDiscover(string identifiant);

        protected ReportingConnectorBase(IReportingDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger? logger = null)
        {
            Logger = logger;
            DiscoveryService = discoveryService;
        }

        /// <summary>
        /// Setting the manager first means any step measurement during ReportingTraverse is
        /// recorded under this server's history.
        /// </summary>
        public ICartographyResult Traverse(string serverName, Guid? stepsHistoryId = null, Dictionary<string, string>? connectivityfilters = null, CancellationToken? cancellationToken = null)
        {
            DiscoveryService.SetStepHistoryManager(StepsHistoryManager.NewStepsHistoryManager(serverName, ConnectivityTypeEnum.Reporting, stepsHistoryId, cancellationToken));
            return ReportingTraverse(serverName);
        }
        /// <summary>
        /// The serverName from Traverse arrives here as uidElement.
        /// </summary>
        protected abstract ICartographyResult ReportingTraverse(string uidElement);

        public ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null, CancellationToken? cancellationToken = null)
        {
            throw new NotImplementedException();
        }

        public abstract IConnectionResult TestConnection();
    }
}
