/*
 * Contract behind both controllers for connector work: testing a connection, discovering elements,
 * launching an execution that returns a Guid, then reading its status, result and technical log,
 * and cleaning or aborting it.
 */
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Framework.FileSystem.Types;
using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.Api.Services
{
    public interface IConnectivityService
    {
        ConnectivityStatusResponse GetStatus(Guid id);

        /// <summary>
        /// asyncExec defaults to true; ConnectivityController.Exec passes no value, so executions
        /// started over HTTP use the default.
        /// </summary>
        Guid ExecuteConnectivity(ConnectorTypeEnum connectorType, string targetName,
            Dictionary<string, string> connectivityParameters,
            Dictionary<string, string> connectivityfilters, bool asyncExec = true);

        IMemoryFile GetConnectivityResult(Guid id);

        TestConnectionResponse TestConnection(ConnectorTypeEnum connectorType, TestConnectionRequest connectivityParameters);

        DiscoverElementsResponse DiscoverElements(ConnectorTypeEnum connectorType, DiscoverElementsRequest connectivityParameters);
        ExtendDiscoverElementsResponse ExtendDiscoverElements(ConnectorTypeEnum connectorType, ExtendDiscoverElementsRequest connectivityParameters);
        IEnumerable<ConnectivityStatusResponse> GetStatuses(ProcessingStatus? processingStatus);
        /// <summary>
        /// CleanLogFile and CleanResult return a bool that ConnectivityController ignores,
        /// answering 204 either way.
        /// </summary>
        bool CleanLogFile(Guid id);
        IMemoryFile GetConnectivityLogFile(Guid id);
        void AbortConnectivity(Guid id);

        public void SetConnectivitiesStayedOnGoingToError();
        void AbortAllConnectivities();
        bool CleanResult(Guid id);
    }

}
