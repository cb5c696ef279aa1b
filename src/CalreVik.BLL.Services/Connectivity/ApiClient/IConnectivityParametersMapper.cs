/*
 * Declares builders that turn a schedule id or a ConnectivityParameters list into request objects
 * for execution, discovery, extended discovery and connection tests. It also declares a technology
 * name lookup by schedule id. Only the extended-discovery builder takes an extra repositoryId
 * string.
 */
using CalreVik.Connectivity.Api.Dto;

namespace CalreVik.BLL.Services.Connectivity.ApiClient;

public interface IConnectivityParametersMapper
{
    ExecConnectivityRequest LoadExecConnectivityRequest(long? scheduleId, string scheduleTechnology, long? connectorId);

    string GetTechnologyInternalNameBySchedule(long? scheduleId);

    DiscoverElementsRequest LoadDiscoverElementsRequest(List<ConnectivityParameters> paramValues);

    TestConnectionRequest LoadTestConnectionRequest(List<ConnectivityParameters> paramValues);

    ExtendDiscoverElementsRequest LoadExtendDiscoverElementsRequest(List<ConnectivityParameters> paramValues, string repositoryId);
}
