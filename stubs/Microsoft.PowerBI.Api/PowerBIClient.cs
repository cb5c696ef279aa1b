// Stand-in for the Microsoft.PowerBI.Api package (not served by the registry here).
// Holds only what the code calls: the reports of a workspace (group), one report and an embed
// token, read from the Power BI REST API ({baseUri}/v1.0/myorg/groups/{groupId}/reports ...).
using System.Net.Http.Headers;
using System.Text;
using Microsoft.PowerBI.Api.Models;
using Microsoft.Rest;
using Newtonsoft.Json;

namespace Microsoft.PowerBI.Api
{
    public class PowerBIClient : IDisposable
    {
        private readonly HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// A null credentials argument is accepted here, and requests then go out with no
        /// authorization header; the generated Power BI client throws ArgumentNullException for it
        /// in its constructor.
        /// </summary>
        public PowerBIClient(Uri baseUri, ServiceClientCredentials credentials)
        {
            BaseUri = baseUri;
            Credentials = credentials;
            Reports = new ReportsOperations(this);
        }

        public Uri BaseUri { get; }

        public ServiceClientCredentials Credentials { get; }

        public ReportsOperations Reports { get; }

        internal async Task<T> SendAsync<T>(HttpMethod method, string path, object body, CancellationToken cancellationToken)
        {
            using var request = new HttpRequestMessage(method, new Uri(BaseUri, path));
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            if (Credentials != null)
            {
                await Credentials.ProcessHttpRequestAsync(request, cancellationToken);
            }
            using var response = await _httpClient.SendAsync(request, cancellationToken);
            var content = await response.Content.ReadAsStringAsync(cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                throw new HttpOperationException($"Operation returned an invalid status code '{response.StatusCode}'")
                {
                    Response = new HttpResponseMessageWrapper(response, content)
                };
            }
            return JsonConvert.DeserializeObject<T>(content);
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }
    }

    public class ReportsOperations
    {
        private readonly PowerBIClient _client;

        public ReportsOperations(PowerBIClient client)
        {
            _client = client;
        }

        public Task<Reports> GetReportsAsync(Guid groupId, CancellationToken cancellationToken = default)
            => _client.SendAsync<Reports>(HttpMethod.Get, $"v1.0/myorg/groups/{groupId}/reports", null, cancellationToken);

        public Task<Report> GetReportInGroupAsync(Guid groupId, Guid reportId, CancellationToken cancellationToken = default)
            => _client.SendAsync<Report>(HttpMethod.Get, $"v1.0/myorg/groups/{groupId}/reports/{reportId}", null, cancellationToken);

        public Task<EmbedToken> GenerateTokenAsync(Guid groupId, Guid reportId, GenerateTokenRequest requestParameters, CancellationToken cancellationToken = default)
            => _client.SendAsync<EmbedToken>(HttpMethod.Post, $"v1.0/myorg/groups/{groupId}/reports/{reportId}/GenerateToken", requestParameters, cancellationToken);
    }
}

namespace Microsoft.PowerBI.Api.Models
{
    public class Report
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string WebUrl { get; set; }
        public string EmbedUrl { get; set; }
        public string DatasetId { get; set; }
    }

    public class Reports
    {
        public IList<Report> Value { get; set; } = new List<Report>();
    }

    public class EmbedToken
    {
        public string Token { get; set; }
        public Guid TokenId { get; set; }
        public DateTime Expiration { get; set; }
    }

    public class GenerateTokenRequest
    {
        public GenerateTokenRequest(string accessLevel = null)
        {
            AccessLevel = accessLevel;
        }

        [JsonProperty("accessLevel")]
        public string AccessLevel { get; set; }
    }
}
