using Newtonsoft.Json;

namespace CalreVik.Framework.Net.GenericHttpClient
{
    /// <summary>
    /// Problem details (RFC 7807) returned by an API on failure; other members land in Extensions
    /// </summary>
    public class HttpProblemDetails
    {
        public string Title { get; set; }
        public int? Status { get; set; }
        public string Detail { get; set; }

        [JsonExtensionData]
        public IDictionary<string, object> Extensions { get; set; } = new Dictionary<string, object>(StringComparer.Ordinal);
    }
}
