/*
 * Sends HTTP requests to remote connectivity agents, each addressed through the URL and port
 * stored for a schedule agent id. Most calls fetch a bearer token for that agent first; the health
 * check is sent without one. ExecuteConnectivity starts a run for a schedule and returns the GUID
 * the agent assigns to it. The status, download, technical-log, clean and abort calls then use
 * that GUID against the same agent. JWTs are cached per agent id in a static dictionary and
 * refreshed through RequestAuthenticationToken when they are missing or about to expire. A static
 * stopwatch is started by ExecuteConnectivity and stopped by GetConnectivityStatus to log how long
 * a run took.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Net.GenericHttpClient;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using CalreVik.Framework.FileSystem.FileArchive;

namespace CalreVik.BLL.Services.Connectivity.ApiClient
{
    /// <summary>
    /// All instances share the token cache and the timer through static fields, so that state
    /// outlives any single instance resolved from the container.
    /// </summary>
    public class ConnectivityApiClient : IConnectivityApiClient
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IConnectivityParametersMapper _connectivityParametersMapper;
        private readonly IScheduleService _scheduleService;
        private readonly IScheduleConnectorService _scheduleConnectorService;
        private readonly IScheduleAgentService _scheduleAgentService;
        private readonly IArchiveManager _archiveManager;
        private readonly IHttpClientWrapper _httpClientWrapper;

        private readonly IDataTypeProtectedStringManager _protectedStringManager;
        /// <summary>
        /// Keyed by schedule agent id. It keeps the parsed token so that RawData can be sent as the
        /// bearer value and ValidTo can be checked before each call.
        /// </summary>
        private static readonly ConcurrentDictionary<long, JwtSecurityToken> JwtTokensByAgentId = new ConcurrentDictionary<long, JwtSecurityToken>();

        private static readonly System.Diagnostics.Stopwatch ConnectivityTimer = new System.Diagnostics.Stopwatch();


        public ConnectivityApiClient(
            IConnectivityParametersMapper connectivityParametersMapper,
            IScheduleService scheduleService,
            IScheduleAgentService scheduleAgentService,
            IArchiveManager archiveManager,
            IHttpClientWrapper httpClientWrapper,
            IScheduleConnectorService scheduleConnectorService)
        {
            _connectivityParametersMapper = connectivityParametersMapper ?? throw new ArgumentNullException(nameof(connectivityParametersMapper));
            _scheduleService = scheduleService ?? throw new ArgumentNullException(nameof(scheduleService));
            _scheduleAgentService = scheduleAgentService ?? throw new ArgumentNullException(nameof(scheduleAgentService));
            _archiveManager = archiveManager ?? throw new ArgumentNullException(nameof(archiveManager));
            _httpClientWrapper = httpClientWrapper ?? throw new ArgumentNullException(nameof(httpClientWrapper));
            // Built here rather than injected; it is used only to decrypt the stored agent
            // password in RequestAuthenticationToken.
            _protectedStringManager = new DataTypeProtectedStringManager();
            _scheduleConnectorService = scheduleConnectorService;
        }


        /// <summary>
        /// Loads the schedule, resolves which agent runs it, and asks the mapper for the technology
        /// name and request body. It adjusts the target for some technologies, then posts the
        /// request to that agent's connectivity endpoint for the technology.
        /// </summary>
        public async Task<HttpClientDetailedResponse<Guid?>> ExecuteConnectivity(long? scheduleId)
        {
            if (scheduleId == null)
                throw new ArgumentNullException(nameof(scheduleId));
            
            var schedule = _scheduleService.GetById(scheduleId.Value);

            var scheduleConnectionId = schedule.ScheduleConnectorId;

            
            // A connector's agent takes precedence over the schedule's own agent. Whichever source
            // is used must carry an id, or GetValueOrThrow raises with the given message.
            long agentResourceId = scheduleConnectionId != null
                ? _scheduleConnectorService.GetById(scheduleConnectionId.Value).AgentId.GetValueOrThrow("schedule agent id was null")
                : schedule.ScheduleAgentId.GetValueOrThrow("schedule agent id was null");

            string? technologyInternalName = _connectivityParametersMapper.GetTechnologyInternalNameBySchedule(scheduleId);
            var connectivityRequest = _connectivityParametersMapper.LoadExecConnectivityRequest(scheduleId, technologyInternalName, scheduleConnectionId);


            // The four automatic CSV variants all run through the plain Csv endpoint, so both the
            // URL segment and TargetName are rewritten to Csv.
            if (technologyInternalName == ConnectorTypeEnum.Csv_DataQuality_Automatic.ToString() || technologyInternalName == ConnectorTypeEnum.Csv_Metadata_Automatic.ToString() || technologyInternalName == ConnectorTypeEnum.Csv_Association_Automatic.ToString() || technologyInternalName == ConnectorTypeEnum.Csv_MetadataTranslations_Automatic.ToString())
            {
                technologyInternalName = ConnectorTypeEnum.Csv.ToString();
                connectivityRequest.TargetName = technologyInternalName;
            }
            else if (technologyInternalName == ConnectorTypeEnum.Snowflake.ToString())
            {
                // For Snowflake the target name is the DatabaseName connection parameter rather
                // than the technology name.
                connectivityRequest.TargetName = connectivityRequest.ConnectivityParameters.FirstOrDefault(c => c.Key == "DatabaseName").Value;
            }

            // Resolves the agent again with the same precedence as above, so the URL and the token
            // both point at the same agent.
            string? url = BuildApiUrlUsingSchedule(scheduleId.Value, scheduleConnectionId, $"api/Connectivity/{technologyInternalName}");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(agentResourceId);

            Logger.Info($"The timer of the schedule having the id {scheduleId} is about to start.");
            // Shared static timer; GetConnectivityStatus stops it and logs the elapsed time.
            ConnectivityTimer.Start();

            // The returned GUID is the follow-up id that the status, download, log, clean and
            // abort calls take.
            return await _httpClientWrapper.Post<ExecConnectivityRequest, Guid?>(url, connectivityRequest, jwtToken);
        }


        /// <summary>
        /// Polls one run's status on the given agent and returns only the deserialized body. The
        /// shared timer is stopped on every call, whatever the status is.
        /// </summary>
        public async Task<ConnectivityStatusResponse> GetConnectivityStatus(long? scheduleAgentId, Guid connectivityFollowUpGuid)
        {
            if (scheduleAgentId == null)
                throw new ArgumentNullException(nameof(scheduleAgentId));
            
            var url = BuildApiUrlUsingScheduleAgent(scheduleAgentId.Value, $"api/Connectivity/Status/{connectivityFollowUpGuid}");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(scheduleAgentId.Value);

            //Execute request
            var result = await _httpClientWrapper.Get<ConnectivityStatusResponse>(url, jwtToken);
            
            ConnectivityTimer.Stop();
            Logger.Trace("The time elapsed during the execution of the connectivity : {0:hh\\:mm\\:ss}", ConnectivityTimer.Elapsed);
            return result.ResponseObject;
        }

        public async Task<IEnumerable<ConnectivityStatusResponse>> GetConnectivityStatusList(long? scheduleAgentId, IList<Guid> connectivityFollowUpGuidList)
        {
            if (scheduleAgentId == null)
                throw new ArgumentNullException(nameof(scheduleAgentId));

            // An empty list is rejected with ArgumentNullException before any agent lookup or
            // network call.
            if (!connectivityFollowUpGuidList.Any())
                throw new ArgumentNullException(nameof(connectivityFollowUpGuidList), "The list was empty");

            var url = BuildApiUrlUsingScheduleAgent(scheduleAgentId.Value, $"api/Connectivity/Status");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(scheduleAgentId.Value);

            //Execute request
            var result = await _httpClientWrapper.Post<IEnumerable<Guid>, IEnumerable<ConnectivityStatusResponse>>(url, connectivityFollowUpGuidList, jwtToken);

            // Only the body is returned; the success flag and problem details of the wrapper
            // response are not passed on.
            return result.ResponseObject;
        }

        /// <summary>
        /// Checks the given connection settings on the agent without creating a run, returning the
        /// full wrapper response so that callers can read the problem details.
        /// </summary>
        public async Task<HttpClientDetailedResponse<TestConnectionResponse>> TestConnection(long scheduleAgentId, List<ConnectivityParameters> settingValues, string technologyInternalName)
        {
            string url = BuildApiUrlUsingScheduleAgent(scheduleAgentId, $"api/Connectivity/TestConnection/{technologyInternalName}");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(scheduleAgentId);

            // An empty token means no token could be obtained or parsed. The method then returns a
            // localized communication error instead of contacting the agent.
            if (string.IsNullOrEmpty(jwtToken))
            {
                // The translator is resolved from the global container only on this failure path.
                var translator = CalreVik.Framework.DependencyInjection.DependencyLocator.Container.Resolve<IUITranslationProvider>();

                Logger.Error("Invalid authentication token");

                return new HttpClientDetailedResponse<TestConnectionResponse>
                {
                    ProblemDetails = new HttpProblemDetails
                    {
                        Detail = translator.GetLabel("ConnectivityApi.Errors", "communicationErrorDescription"),
                        Title = translator.GetLabel("ConnectivityApi.Errors", "communicationErrorTitle")
                    },
                    IsSuccess = false
                };
            }

            var connectivityParameters = _connectivityParametersMapper.LoadTestConnectionRequest(settingValues);

            var result = await _httpClientWrapper.Post<TestConnectionRequest, TestConnectionResponse>(url, connectivityParameters, jwtToken);

            return result;
        }

        /// <summary>
        /// Same token guard and error shape as TestConnection, but it posts to the Discover
        /// endpoint with a discovery request built from the settings.
        /// </summary>
        public async Task<HttpClientDetailedResponse<DiscoverElementsResponse>> DiscoverElements(long scheduleAgentId, List<ConnectivityParameters> settingValues, string technologyInternalName)
        {
            string url = BuildApiUrlUsingScheduleAgent(scheduleAgentId, $"api/Connectivity/Discover/{technologyInternalName}");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(scheduleAgentId);

            if (string.IsNullOrEmpty(jwtToken))
            {
                var translator = CalreVik.Framework.DependencyInjection.DependencyLocator.Container.Resolve<IUITranslationProvider>();

                Logger.Error("Invalid authentication token");

                return new HttpClientDetailedResponse<DiscoverElementsResponse>
                {
                    ProblemDetails = new HttpProblemDetails
                    {
                        Detail = translator.GetLabel("ConnectivityApi.Errors", "communicationErrorDescription"),
                        Title = translator.GetLabel("ConnectivityApi.Errors", "communicationErrorTitle")
                    },
                    IsSuccess = false
                };
            }

            var connectivityParameters = _connectivityParametersMapper.LoadDiscoverElementsRequest(settingValues);

            var result = await _httpClientWrapper.Post<DiscoverElementsRequest, DiscoverElementsResponse>(url, connectivityParameters, jwtToken);

            return result;
        }

        /// <summary>
        /// Variant of DiscoverElements that sends the repositoryId through the mapper and posts to
        /// the ExtendDiscover endpoint.
        /// </summary>
        public async Task<HttpClientDetailedResponse<DiscoverElementsResponse>>DiscoverExtendElements(long scheduleAgentId, List<ConnectivityParameters> settingValues, string technologyInternalName, string repositoryId)
        {
            string url = BuildApiUrlUsingScheduleAgent(scheduleAgentId, $"api/Connectivity/ExtendDiscover/{technologyInternalName}");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(scheduleAgentId);

            if (string.IsNullOrEmpty(jwtToken))
            {
                var translator = CalreVik.Framework.DependencyInjection.DependencyLocator.Container.Resolve<IUITranslationProvider>();

                Logger.Error("Invalid authentication token");

                return new HttpClientDetailedResponse<DiscoverElementsResponse>
                {
                    ProblemDetails = new HttpProblemDetails
                    {
                        Detail = translator.GetLabel("ConnectivityApi.Errors", "communicationErrorDescription"),
                        Title = translator.GetLabel("ConnectivityApi.Errors", "communicationErrorTitle")
                    },
                    IsSuccess = false
                };
            }

            var connectivityParameters = _connectivityParametersMapper.LoadExtendDiscoverElementsRequest(settingValues, repositoryId);

            var result = await _httpClientWrapper.Post<DiscoverElementsRequest, DiscoverElementsResponse>(url, connectivityParameters, jwtToken);

            return result;
        }

        /// <summary>
        /// Calls the agent's health endpoint without a token and maps the outcome to a reason
        /// phrase. Success gives "OK" and a failed response gives "Internal Server Error". Any
        /// exception, including one from the agent lookup or URL building inside the try, gives
        /// "Not Found".
        /// </summary>
        public virtual async Task<string> CheckAgentStatus(long? scheduleAgentId)
        {
            if (scheduleAgentId == null)
                throw new ArgumentNullException(nameof(scheduleAgentId));
            try
            {
                var url = BuildApiUrlUsingScheduleAgent(scheduleAgentId.Value, "health");
                var result = await _httpClientWrapper.Get<string>(url);

                if(result.IsSuccess)
                    return new HttpResponseMessage(HttpStatusCode.OK).ReasonPhrase;
                else 
                   return new HttpResponseMessage(HttpStatusCode.InternalServerError).ReasonPhrase;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Something went wrong with the Call to the web api to retreive the schedule agent status");
                return new HttpResponseMessage(HttpStatusCode.NotFound).ReasonPhrase;
            }
        }

        /// <summary>
        /// Prefers the schedule's own ScheduleAgentId over the connector's agent, the reverse of
        /// the order in ExecuteConnectivity. It then blocks on the async health check.
        /// </summary>
        public bool CheckAgentStatus(Schedule schedule)
        {
            long? agentId = null;
            if (schedule.ScheduleAgentId.HasValue)
                agentId = schedule.ScheduleAgentId;
            else if (schedule.ScheduleConnectorId.HasValue)
            {
                var connector = _scheduleConnectorService.GetById(schedule.ScheduleConnectorId.Value);
                agentId = connector.AgentId.GetValueOrThrow("connection agent id was null");
            }
            // A schedule with neither an agent nor a connector is allowed to run.
            if (agentId != null)
            {
                // HttpStatusCode.OK.ToString() is "OK", which matches the phrase returned for a
                // healthy agent; the other two phrases fail this test.
                if (CheckAgentStatus(agentId).Result != HttpStatusCode.OK.ToString())
                {
                    Logger.Debug($"Cannot force schedule {schedule.Id} to run because the connectivity agent is unavailable");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fetches a run's result as a stream and unpacks it in memory, returning the first file's
        /// content with the HTTP success flag.
        /// </summary>
        public async Task<HttpClientDetailedResponse<Stream?>> DownloadResult(long? scheduleAgentId, Guid connectivityFollowUpGuid)
        {
            if (scheduleAgentId == null)
                throw new ArgumentNullException(nameof(scheduleAgentId));
            
            var url = BuildApiUrlUsingScheduleAgent(scheduleAgentId.Value, $"api/Connectivity/{connectivityFollowUpGuid}");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(scheduleAgentId.Value);

            //Execute request
            var memoryFileHttpResponse = await _httpClientWrapper.GetAsStream(url, jwtToken);
            
            // The body is treated as an archive and only its first entry is kept; an archive with
            // no entries gives a null ResponseObject.
            var memoryFile = _archiveManager.ExtractInMemory(memoryFileHttpResponse.ResponseObject).FirstOrDefault();
            var response = new HttpClientDetailedResponse<Stream?>()
            {
                IsSuccess = memoryFileHttpResponse.IsSuccess,
                ResponseObject = memoryFile?.FileContent
            };
            // Problem details are copied only on failure.
            if (!memoryFileHttpResponse.IsSuccess)
            {
                response.ProblemDetails = memoryFileHttpResponse.ProblemDetails;
            }
            return response;
        }

        public ICartographyResult DeserializedResult(Stream stream)
        {
            try
            {
                return JsonTools.DeserializeStream<CartographyResult>(stream);
            }
            catch (Exception e)
            {
                Logger.Warn(e, "Error during deserialized connectivity result.");
                // A bare throw keeps the original stack trace after the warning is logged.
                throw;
            }
        }

        /// <summary>
        /// Exchanges the agent's stored login and decrypted password for a raw JWT string. The
        /// token cache calls this whenever it needs a fresh token.
        /// </summary>
        public async Task<string> RequestAuthenticationToken(long? scheduleAgentId)
        {
            if (scheduleAgentId == null)
                throw new ArgumentNullException(nameof(scheduleAgentId));

            var scheduleAgent = _scheduleAgentService.GetById(scheduleAgentId.Value);
            
            string? url = BuildApiUrlUsingScheduleAgent(scheduleAgentId.Value, "api/Authentication/request");

            var tokenRequest = new TokenRequest
            {
                Username = scheduleAgent.Login,
                Password = _protectedStringManager.DecryptValue(scheduleAgent.Password),
            };
            // Sent without a bearer token, since this call is what obtains one; the string is
            // returned unparsed.
            var result = await _httpClientWrapper.Post<TokenRequest, string>(url, tokenRequest);
            return result.ResponseObject;
        }

        /// <summary>
        /// Returns the technical log stream for a run as the wrapper gives it, with no archive
        /// extraction.
        /// </summary>
        public async Task<HttpClientDetailedResponse<MemoryStream>> GetTechnicalLogs(long? scheduleAgentId, Guid connectivityFollowUpGuid)
        {
            if (scheduleAgentId == null)
                throw new ArgumentNullException(nameof(scheduleAgentId));

            var url = BuildApiUrlUsingScheduleAgent(scheduleAgentId.Value, $"api/Connectivity/TechnicalLog/{connectivityFollowUpGuid}");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(scheduleAgentId.Value);

            //Execute request
            return await _httpClientWrapper.GetAsStream(url, jwtToken);
        }

        /// <summary>
        /// Sends DELETE to the same technical-log URL that GetTechnicalLogs reads.
        /// </summary>
        public async Task DeleteTechnicalLogs(long? scheduleAgentId, Guid connectivityFollowUpGuid)
        {
            if (scheduleAgentId == null)
                throw new ArgumentNullException(nameof(scheduleAgentId));

            var url = BuildApiUrlUsingScheduleAgent(scheduleAgentId.Value, $"api/Connectivity/TechnicalLog/{connectivityFollowUpGuid}");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(scheduleAgentId.Value);

            //Execute request
            await _httpClientWrapper.DeleteRequest(url, jwtToken).ConfigureAwait(false);
        }

        public async Task CleanConnectivityResult(long? scheduleAgentId, Guid connectivityFollowUpGuid)
        {
            if (scheduleAgentId == null)
                throw new ArgumentNullException(nameof(scheduleAgentId));

            // Same URL as DownloadResult, sent as DELETE.
            var url = BuildApiUrlUsingScheduleAgent(scheduleAgentId.Value, $"api/Connectivity/{connectivityFollowUpGuid}");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(scheduleAgentId.Value);

            //Execute request
            await _httpClientWrapper.DeleteRequest(url, jwtToken).ConfigureAwait(false);
        }

        public async Task AbortConnectivityExecution(long? scheduleAgentId, Guid connectivityFollowUpGuid)
        {
            if (scheduleAgentId == null)
                throw new ArgumentNullException(nameof(scheduleAgentId));

            // Abort uses its own path segment but the same DELETE verb as the cleanup calls.
            var url = BuildApiUrlUsingScheduleAgent(scheduleAgentId.Value, $"api/Connectivity/Abort/{connectivityFollowUpGuid}");

            //Get auth token
            var jwtToken = await GetJwtAuthenticationToken(scheduleAgentId.Value);

            //Execute request
            await _httpClientWrapper.DeleteRequest(url, jwtToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Repeats ExecuteConnectivity's agent resolution: the connector's agent when a connector
        /// id is given, otherwise the schedule's own agent.
        /// </summary>
        private string BuildApiUrlUsingSchedule(long scheduleId, long? scheduleConnection, string apiEndpoint)
        {
            long agentResourceId = scheduleConnection == null
                ? _scheduleService.GetById(scheduleId).ScheduleAgentId.GetValueOrThrow("schedule agent id was null")
                : _scheduleConnectorService.GetById(scheduleConnection.Value).AgentId.GetValueOrThrow("connection agent id was null");
            return BuildApiUrlUsingScheduleAgent(agentResourceId, apiEndpoint);
        }

        /// <summary>
        /// Builds an absolute endpoint URL from the agent's stored base URL and port, loading the
        /// agent on each call.
        /// </summary>
        private string BuildApiUrlUsingScheduleAgent(long scheduleAgentId, string apiEndpoint)
        {
            var scheduleAgent = _scheduleAgentService.GetById(scheduleAgentId);

            var baseUrl = scheduleAgent.Url;
            var port = scheduleAgent.Port;

            // The endpoint is resolved relative to the base URL. If the base path lacks a trailing
            // slash, its last segment is replaced rather than extended.
            var uriBuilder = new UriBuilder(new Uri(new Uri(baseUrl), apiEndpoint))
            {
                // Overrides any port written in the stored base URL.
                Port = port
            };

            return uriBuilder.Uri.ToString();
        }

        #region api auth

        /// <summary>
        /// Makes sure the cache holds a token for this agent that stays valid for at least one more
        /// minute.
        /// </summary>
        private async Task SetAuthenticationTokenIfNullOrExpired(long scheduleAgentId)
        {
            var token = JwtTokensByAgentId
                .FirstOrDefault(j => j.Key == scheduleAgentId)
                .Value;

            // A token expiring 30 seconds from now has a ValidTo earlier than now plus one minute,
            // so it is replaced; one expiring in five minutes is reused.
            if (token == null || token.ValidTo < DateTime.UtcNow.AddMinutes(1))
            {
                var jwtAuthenticationToken = await RequestAuthenticationToken(scheduleAgentId);
                //Parse token
                JwtSecurityTokenHandler jwtSecurityTokenHandler = new JwtSecurityTokenHandler();
                JwtSecurityToken? newToken = null;

                try
                {
                    newToken = jwtSecurityTokenHandler.ReadJwtToken(jwtAuthenticationToken);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Error while reading Jwt token.");
                    // When the token can't be parsed the cache is left as it was, so the caller
                    // gets the previous token if there is one, otherwise an empty string.
                    return;
                }
                // Inserts the token for a new agent or overwrites the stale one.
                JwtTokensByAgentId.AddOrUpdate(scheduleAgentId, newToken, (key, oldValue) => newToken);

            }

            return;
        }

        /// <summary>
        /// Refreshes the cache when needed, then returns the cached token's raw text. The result is
        /// an empty string when no token is cached, which the TestConnection and discovery methods
        /// treat as an authentication failure.
        /// </summary>
        private async Task<string> GetJwtAuthenticationToken(long scheduleAgentId)
        {
            await SetAuthenticationTokenIfNullOrExpired(scheduleAgentId);
            var jwtToken = JwtTokensByAgentId
                .FirstOrDefault(j => j.Key == scheduleAgentId)
                .Value;
            return jwtToken?.RawData ?? string.Empty;
        }

        #endregion

        private static ConcurrentDictionary<long, DateTimeOffset> starts = new ConcurrentDictionary<long, DateTimeOffset>();
    }
}
