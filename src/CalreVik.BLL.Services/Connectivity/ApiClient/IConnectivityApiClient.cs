/*
 * Declares calls for running connectivity work on schedule agents and reading back its status,
 * result stream, technical logs and discovered elements. All are asynchronous except one
 * deserializer and one status overload. Most calls identify a run by a nullable agent id plus a
 * follow-up Guid. ExecuteConnectivity instead takes a schedule id and returns
 * HttpClientDetailedResponse<Guid?>, whose Guid type matches the one the follow-up calls take.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Framework.Net.GenericHttpClient;

namespace CalreVik.BLL.Services.Connectivity.ApiClient;

public interface IConnectivityApiClient
{
    Task<HttpClientDetailedResponse<Guid?>> ExecuteConnectivity(long? scheduleId);

    Task<ConnectivityStatusResponse> GetConnectivityStatus(long? scheduleAgentId, Guid connectivityFollowUpGuid);

    Task<HttpClientDetailedResponse<Stream>> DownloadResult(long? scheduleAgentId, Guid connectivityFollowUpGuid);

    /// <summary>
    /// Synchronous and takes no agent id: it turns a Stream, such as the one DownloadResult
    /// returns, into an ICartographyResult.
    /// </summary>
    ICartographyResult DeserializedResult(Stream stream);

    Task<IEnumerable<ConnectivityStatusResponse>> GetConnectivityStatusList(long? scheduleAgentId, IList<Guid> connectivityFollowUpGuidList);

    Task<HttpClientDetailedResponse<DiscoverElementsResponse>> DiscoverElements(long scheduleAgentId, List<ConnectivityParameters> settingValues, string technologyInternalName);

    Task<HttpClientDetailedResponse<DiscoverElementsResponse>> DiscoverExtendElements(long scheduleAgentId, List<ConnectivityParameters> settingValues, string technologyInternalName, string repositoryId);

    Task<HttpClientDetailedResponse<TestConnectionResponse>> TestConnection(long scheduleAgentId, List<ConnectivityParameters> settingValues, string technologyInternalName);

    /// <summary>
    /// Overloaded: the async form takes a nullable agent id and yields a string, while the sync
    /// form takes a Schedule and yields a bool.
    /// </summary>
    Task<string> CheckAgentStatus(long? scheduleAgentId);

    bool CheckAgentStatus(Schedule schedule);

    Task<string> RequestAuthenticationToken(long? scheduleAgentId);

    /// <summary>
    /// Logs come back as a MemoryStream, unlike DownloadResult's plain Stream. DeleteTechnicalLogs
    /// takes the same agent id and Guid pair.
    /// </summary>
    Task<HttpClientDetailedResponse<MemoryStream>> GetTechnicalLogs(long? scheduleAgentId, Guid connectivityFollowUpGuid);
    Task DeleteTechnicalLogs(long? scheduleAgentId, Guid connectivityFollowUpGuid);

    Task CleanConnectivityResult(long? scheduleAgentId, Guid connectivityFollowUpGuid);

    Task AbortConnectivityExecution(long? scheduleAgentId, Guid connectivityFollowUpGuid);
}
