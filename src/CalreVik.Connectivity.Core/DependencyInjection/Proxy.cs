/*
 * Proxy settings that ConfigurationParameter.GetConnectivityProxy binds from the ConnectivityProxy
 * section. The Newtonsoft attributes matter only for JSON serialization, and AlwaysUseProxy stays
 * false unless configured.
 */
using Newtonsoft.Json;

namespace CalreVik.Connectivity.Core.DependencyInjection
{
    [JsonObject("ConnectivityProxy")]
    public class Proxy
    {
        [JsonProperty("Url")]
        public string Url { get; set; }

        [JsonProperty("Host")]
        public string Host { get; set; }

        [JsonProperty("Port")]
        public int Port { get; set; }

        [JsonProperty("UseHttps")]
        public bool UseHttps { get; set; }

        [JsonProperty("User")]
        public string User { get; set; }

        [JsonProperty("Password")]
        public string Password { get; set; }

        [JsonProperty("AlwaysUseProxy")]
        public bool AlwaysUseProxy { get; set; } = false;
    }
}
