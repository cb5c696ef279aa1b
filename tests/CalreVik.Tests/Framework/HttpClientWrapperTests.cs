/*
 * Drives HttpClientWrapper through a fake message handler that answers every request with a fixed
 * status and body and records the request it got. The tests cover string results from plain text
 * and JSON, the bearer token header, reading back a discovery tree serialized with object
 * references, and turning failed responses into problem details.
 */
using System.Net;
using System.Text;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.Net.GenericHttpClient;
using Newtonsoft.Json;
using Xunit;

namespace CalreVik.Tests.Framework
{
    public class HttpClientWrapperTests
    {
        /// <summary>
        /// Records only the latest request, so each test builds a handler per call it wants to
        /// inspect.
        /// </summary>
        private sealed class FixedResponseHandler : HttpMessageHandler
        {
            private readonly HttpStatusCode _status;
            private readonly string _body;
            public HttpRequestMessage LastRequest { get; private set; }

            public FixedResponseHandler(HttpStatusCode status, string body)
            {
                _status = status;
                _body = body;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                LastRequest = request;
                return Task.FromResult(new HttpResponseMessage(_status) { Content = new StringContent(_body, Encoding.UTF8) });
            }
        }

        /// <summary>
        /// Hands the wrapper one HttpClient built over the given handler, so every call through it
        /// reaches that handler.
        /// </summary>
        private sealed class Provider : IHttpClientProvider
        {
            private readonly HttpClient _client;
            public Provider(HttpMessageHandler handler) => _client = new HttpClient(handler);
            public HttpClient GetHttpClient() => _client;
        }

        [Fact]
        public async Task String_results_accept_plain_text_and_json_and_carry_the_bearer_token()
        {
            var plain = new FixedResponseHandler(HttpStatusCode.OK, "Healthy");
            var health = await new HttpClientWrapper(new Provider(plain)).Get<string>("http://agent/health");
            Assert.True(health.IsSuccess);
            Assert.Equal("Healthy", health.ResponseObject);
            // No token was passed to Get, so no Authorization header is set.
            Assert.Null(plain.LastRequest.Headers.Authorization);

            var json = new FixedResponseHandler(HttpStatusCode.OK, "\"token-value\"");
            var token = await new HttpClientWrapper(new Provider(json)).Post<object, string>("http://agent/api/Authentication/request", new { Username = "u" }, "jwt");
            // The quoted JSON string comes back without its quotes, while the plain "Healthy"
            // above was kept as it was; the token is sent as a Bearer credential.
            Assert.Equal("token-value", token.ResponseObject);
            Assert.Equal("Bearer", json.LastRequest.Headers.Authorization.Scheme);
            Assert.Equal("jwt", json.LastRequest.Headers.Authorization.Parameter);
        }

        [Fact]
        public async Task A_discovery_answer_keeps_the_folders_and_documents_each_folder_holds()
        {
            // The agent's answer as its Startup writes it: no type names, objects met again as references.
            var root = new RepositoryElement { Name = "Public Folders", Uid = "23" };
            // Sales points back to the root through ParentElement, so the settings below need
            // ReferenceLoopHandling.Ignore to serialize. PreserveReferencesHandling.Objects writes
            // $id and $ref markers instead of repeating objects, and the wrapper has to read them
            // back.
            var sales = new RepositoryElement { Name = "Sales", Uid = "100", ParentElement = root };
            sales.AddElement(new DocumentElement { Name = "Orders report", Uid = "501" });
            root.AddElement(sales);
            var answer = new DiscoverElementsResponse { Elements = { root } };
            var json = JsonConvert.SerializeObject(answer, new JsonSerializerSettings
                { NullValueHandling = NullValueHandling.Ignore, PreserveReferencesHandling = PreserveReferencesHandling.Objects, ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

            var result = await new HttpClientWrapper(new Provider(new FixedResponseHandler(HttpStatusCode.OK, json)))
                .Post<DiscoverElementsRequest, DiscoverElementsResponse>("http://agent/api/Connectivity/Discover", new DiscoverElementsRequest(), "jwt");

            // The root comes back as a RepositoryElement with Sales as its one child folder, and
            // Sales still holds its one document, so the tree shape survives the round trip.
            var folder = Assert.IsType<RepositoryElement>(Assert.Single(result.ResponseObject.Elements));
            var child = Assert.Single(folder.Repositories);
            Assert.Equal(("Sales", "100"), (child.Name, child.Uid));
            Assert.Equal("Orders report", Assert.Single(child.Documents).Name);
        }

        [Fact]
        public async Task Failures_come_back_with_the_problem_details_and_their_extensions()
        {
            var handler = new FixedResponseHandler(HttpStatusCode.BadRequest,
                "{\"title\":\"Connection failed\",\"detail\":\"timeout\",\"status\":400,\"ErrorCode\":12}");
            var result = await new HttpClientWrapper(new Provider(handler)).Post<object, Guid?>("http://agent/api/Connectivity/Csv", new { }, "jwt");

            Assert.False(result.IsSuccess);
            Assert.Null(result.ResponseObject);
            Assert.Equal("Connection failed", result.ProblemDetails.Title);
            Assert.Equal("timeout", result.ProblemDetails.Detail);
            // Members outside the standard problem fields, such as ErrorCode, land in Extensions.
            Assert.Equal("12", result.ProblemDetails.Extensions["ErrorCode"].ToString());

            var notJson = new FixedResponseHandler(HttpStatusCode.InternalServerError, "boom");
            var failed = await new HttpClientWrapper(new Provider(notJson)).Get<string>("http://agent/health");
            Assert.False(failed.IsSuccess);
            // A body that is not JSON still yields problem details: the status code becomes Status
            // and the raw body becomes Detail.
            Assert.Equal(500, failed.ProblemDetails.Status);
            Assert.Equal("boom", failed.ProblemDetails.Detail);
        }
    }
}
