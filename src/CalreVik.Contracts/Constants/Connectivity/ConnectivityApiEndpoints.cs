/*
 * Relative URL templates for the connectivity API. Entries containing {0} need string.Format with
 * one argument; for example, Connectivity with 5 gives "api/Connectivity/5". Some templates have
 * identical text, so the path alone cannot tell GetTechnicalLogs from DeleteTechnicalLogs, or
 * Connectivity from CleanConnectivityResult.
 */
namespace CalreVik.Contracts.Constants.Connectivity
{

    public class ConnectivityApiEndpoints
    {
        public const string ConnectivityStatus = "api/Connectivity/Status/{0}";
        public const string ConnectivityStatusList = "api/Connectivity/Status";
        public const string Connectivity = "api/Connectivity/{0}";
        public const string ConnectivityTestConnectionElements = "api/Connectivity/TestConnection/{0}";
        public const string ConnectivityDiscoverElements = "api/Connectivity/Discover/{0}";
        public const string ConnectivityDiscoverExtendedElements = "api/Connectivity/ExtendDiscover/{0}";
        public const string AuthenticationRequest = "api/Authentication/request";
        public const string IsAlive = "health";
        public const string GetTechnicalLogs = "api/Connectivity/TechnicalLog/{0}";
        public const string DeleteTechnicalLogs = "api/Connectivity/TechnicalLog/{0}";
        public const string AbortConnectivityExecution = "api/Connectivity/Abort/{0}";
        public const string CleanConnectivityResult = "api/Connectivity/{0}";
    }
}
