// Stand-in for the V2 surface of the Microsoft.PowerBI.Api package (not served by the registry
// here): the same calls as Microsoft.PowerBI.Api with the ids as text.
using Microsoft.PowerBI.Api.V2.Models;
using Microsoft.Rest;

namespace Microsoft.PowerBI.Api.V2
{
    public class PowerBIClient : IDisposable
    {
        private readonly Api.PowerBIClient _client;

        public PowerBIClient(Uri baseUri, ServiceClientCredentials credentials)
        {
            _client = new Api.PowerBIClient(baseUri, credentials);
            Reports = new ReportsOperations(_client);
        }

        public ReportsOperations Reports { get; }

        public void Dispose()
        {
            _client.Dispose();
        }
    }

    public class ReportsOperations
    {
        private readonly Api.PowerBIClient _client;

        public ReportsOperations(Api.PowerBIClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Ids go into the path unescaped and unchecked here, so a null groupId gives
        /// groups//reports; the generated V2 client escapes them and throws ValidationException for
        /// a null id.
        /// </summary>
        public Task<ODataResponseListReport> GetReportsAsync(string groupId, CancellationToken cancellationToken = default)
            => _client.SendAsync<ODataResponseListReport>(HttpMethod.Get, $"v1.0/myorg/groups/{groupId}/reports", null, cancellationToken);

        public Task<Report> GetReportInGroupAsync(string groupId, string reportKey, CancellationToken cancellationToken = default)
            => _client.SendAsync<Report>(HttpMethod.Get, $"v1.0/myorg/groups/{groupId}/reports/{reportKey}", null, cancellationToken);

        public Task<EmbedToken> GenerateTokenAsync(string groupId, string reportKey, GenerateTokenRequest requestParameters, CancellationToken cancellationToken = default)
            => _client.SendAsync<EmbedToken>(HttpMethod.Post, $"v1.0/myorg/groups/{groupId}/reports/{reportKey}/GenerateToken", requestParameters, cancellationToken);
    }
}

namespace Microsoft.PowerBI.Api.V2.Models
{
    public class Report
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string WebUrl { get; set; }
        public string EmbedUrl { get; set; }
        public string DatasetId { get; set; }
    }

    public class ODataResponseListReport
    {
        public IList<Report> Value { get; set; } = new List<Report>();
    }

    public class EmbedToken : Api.Models.EmbedToken
    {
    }

    public class GenerateTokenRequest : Api.Models.GenerateTokenRequest
    {
        public GenerateTokenRequest(string accessLevel = null) : base(accessLevel)
        {
        }
    }
}
