/*
 * Provides the base class for ETL connectors, tying an ETL discovery service to the connector
 * interface. Traverse creates a steps history manager of the ETL connectivity type for the given
 * project, using the optional history id and cancellation token. It stores that manager on the
 * discovery service and then delegates to EtlTraverse, which each derived connector implements.
 * The filters argument of Traverse is not passed on to the discovery service.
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

namespace CalreVik.Connectivity.Core.Cartography.Etl
{
    public abstract class EtlConnectivityConnectorBase : IConnectivityConnector
    {
        protected readonly ILogger Logger;

        protected readonly IEtlDiscoveryService DiscoveryService;

        protected readonly ConnectivityParameters Parameters;

        public abstract ICartographyResult Discover();

        public abstract ICartographyResult ExtendDiscover(string identifiant);

        protected EtlConnectivityConnectorBase(IEtlDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger? logger = null)
        {
            Logger = logger;
            DiscoveryService = discoveryService;
            Parameters = parameters;
        }

        /// <summary>
        /// Setting the manager first means the step measurements that CollectData takes during
        /// EtlTraverse are recorded under this project's history.
        /// </summary>
        public ICartographyResult Traverse(string projectId, Guid? stepsHistoryId = null, Dictionary<string, string>? connectivityfilters = null, CancellationToken? cancellationToken = null)
        {
            DiscoveryService.SetStepHistoryManager(StepsHistoryManager.NewStepsHistoryManager(projectId, ConnectivityTypeEnum.ETL, stepsHistoryId, cancellationToken));
            return EtlTraverse(projectId);
        }
        /// <summary>
        /// Receives the same projectId that was used to label the steps history.
        /// </summary>
        protected abstract ICartographyResult EtlTraverse(string projectId);

        public ICartographyResult ExtendTraverse(ICartographyResult traverseResult, Guid? stepsHistoryId = null, CancellationToken? cancellationToken = null)
        {
            throw new NotImplementedException();
        }

        public abstract IConnectionResult TestConnection();
    }
}
