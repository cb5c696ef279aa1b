using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using NLog;

namespace CalreVik.Framework.Net.GenericHttpClient
{
    public class HttpClientWrapper : IHttpClientWrapper
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IHttpClientProvider _httpClientProvider;

        public HttpClientWrapper(IHttpClientProvider httpClientProvider)
        {
            _httpClientProvider = httpClientProvider ?? throw new ArgumentNullException(nameof(httpClientProvider));
        }

        public async Task<HttpClientDetailedResponse<TResponse>> Get<TResponse>(string url, string bearerToken = null)
        {
            using var request = CreateRequest(HttpMethod.Get, url, bearerToken);
            return await SendAsync<TResponse>(request);
        }

        public async Task<HttpClientDetailedResponse<TResponse>> Post<TRequest, TResponse>(string url, TRequest body, string bearerToken = null)
        {
            using var request = CreateRequest(HttpMethod.Post, url, bearerToken);
            request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            return await SendAsync<TResponse>(request);
        }

        public async Task<HttpClientDetailedResponse<MemoryStream>> GetAsStream(string url, string bearerToken = null)
        {
            using var request = CreateRequest(HttpMethod.Get, url, bearerToken);
            using var response = await _httpClientProvider.GetHttpClient().SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                return new HttpClientDetailedResponse<MemoryStream>
                {
                    IsSuccess = false,
                    ProblemDetails = await ReadProblemDetails(response)
                };
            }

            var memoryStream = new MemoryStream();
            await response.Content.CopyToAsync(memoryStream);
            memoryStream.Position = 0;
            return new HttpClientDetailedResponse<MemoryStream> { IsSuccess = true, ResponseObject = memoryStream };
        }

        public async Task DeleteRequest(string url, string bearerToken = null)
        {
            using var request = CreateRequest(HttpMethod.Delete, url, bearerToken);
            using var response = await _httpClientProvider.GetHttpClient().SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                Logger.Warn($"DELETE {url} returned {(int)response.StatusCode} {response.ReasonPhrase}");
            }
        }

        private static HttpRequestMessage CreateRequest(HttpMethod method, string url, string bearerToken)
        {
            var request = new HttpRequestMessage(method, url);
            if (!string.IsNullOrEmpty(bearerToken))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", bearerToken);
            return request;
        }

        private async Task<HttpClientDetailedResponse<TResponse>> SendAsync<TResponse>(HttpRequestMessage request)
        {
            using var response = await _httpClientProvider.GetHttpClient().SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                Logger.Warn($"{request.Method} {request.RequestUri} returned {(int)response.StatusCode} {response.ReasonPhrase}");
                return new HttpClientDetailedResponse<TResponse>
                {
                    IsSuccess = false,
                    ProblemDetails = await ReadProblemDetails(response)
                };
            }

            var content = await response.Content.ReadAsStringAsync();
            return new HttpClientDetailedResponse<TResponse> { IsSuccess = true, ResponseObject = Deserialize<TResponse>(content) };
        }

        /// <summary>
        /// A string result may come as plain text (health check) or as a JSON string
        /// </summary>
        private static T Deserialize<T>(string content)
        {
            if (string.IsNullOrEmpty(content)) return default;
            if (typeof(T) == typeof(string) && !content.TrimStart().StartsWith("\""))
                return (T)(object)content;
            return JsonConvert.DeserializeObject<T>(content);
        }

        private static async Task<HttpProblemDetails> ReadProblemDetails(HttpResponseMessage response)
        {
            var content = response.Content == null ? null : await response.Content.ReadAsStringAsync();
            HttpProblemDetails problemDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(content) && content.TrimStart().StartsWith("{"))
                    problemDetails = JsonConvert.DeserializeObject<HttpProblemDetails>(content);
            }
            catch (JsonException e)
            {
                Logger.Debug(e, "Response body is not a problem details document");
            }

            problemDetails ??= new HttpProblemDetails { Title = response.ReasonPhrase, Detail = content };
            problemDetails.Status ??= (int)response.StatusCode;
            return problemDetails;
        }
    }
}
