/*
 * Relative routes for the connectivity API. Routes containing '{0}' are composite format strings
 * filled by string.Format; for example, Connectivity with 42 gives 'api/Connectivity/42'. IsAlive
 * is the only route without the 'api/' prefix.
 */
namespace CalreVik.Contracts.Constants.Connectivity
{
    public class ConnectivityApiEndpoints
    {
        public const string ConnectivityStatus = "api/Connectivity/Status/{0}";
        public const string ConnectivityStatusList = "api/Connectivity/Status";
        public const string Connectivity = "api/Connectivity/{0}";
        public const string ConnectivityDiscoverElements = "api/Connectivity/Discover/{0}";
        public const string ConnectivityDiscoverExtendedElements = "api/Connectivity/ExtendDiscover/{0}";
        public const string AuthenticationRequest = "api/Authentication/request";
        public const string IsAlive = "health";
        public const string GetTechnicalLogs = "api/Connectivity/TechnicalLog/{0}";
        /// <summary>
        /// This is the same text as GetTechnicalLogs, and CleanConnectivityResult repeats
        /// Connectivity, so only the request sent with the route tells each pair apart.
        /// </summary>
        public const string DeleteTechnicalLogs = "api/Connectivity/TechnicalLog/{0}";
        public const string AbortConnectivityExecution = "api/Connectivity/Abort/{0}";
        public const string CleanConnectivityResult = "api/Connectivity/{0}";
  
    }
}
