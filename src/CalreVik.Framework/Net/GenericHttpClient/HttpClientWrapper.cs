/*
 * Sends HTTP requests through the client given by IHttpClientProvider and returns the outcome as
 * HttpClientDetailedResponse. Get and Post build a request with an optional bearer token and pass
 * it to SendAsync. SendAsync turns a failed status into problem details read by ReadProblemDetails
 * and otherwise deserializes the body through Deserialize. GetAsStream buffers the body instead,
 * and DeleteRequest only logs failures. Deserialize installs TypeNameConverter, which picks a
 * concrete class for every interface or abstract member met in the JSON.
 */
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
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
            // The body is serialized with default settings, without the converter used on
            // responses; a null body is sent as the JSON text null.
            request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            return await SendAsync<TResponse>(request);
        }

        public async Task<HttpClientDetailedResponse<MemoryStream>> GetAsStream(string url, string bearerToken = null)
        {
            using var request = CreateRequest(HttpMethod.Get, url, bearerToken);
            // Unlike SendAsync, a failed status here is not logged, but the problem details still
            // reach the caller.
            using var response = await _httpClientProvider.GetHttpClient().SendAsync(request);
            if (!response.IsSuccessStatusCode)
            {
                return new HttpClientDetailedResponse<MemoryStream>
                {
                    IsSuccess = false,
                    ProblemDetails = await ReadProblemDetails(response)
                };
            }

            // The body is copied into memory because the response is disposed when the method
            // returns; the caller owns the returned stream, rewound to its first byte.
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
                // A failed DELETE is only logged as a warning; no exception or result reaches the
                // caller.
                Logger.Warn($"DELETE {url} returned {(int)response.StatusCode} {response.ReasonPhrase}");
            }
        }

        private static HttpRequestMessage CreateRequest(HttpMethod method, string url, string bearerToken)
        {
            var request = new HttpRequestMessage(method, url);
            // A null or empty token sends the request without an Authorization header.
            if (!string.IsNullOrEmpty(bearerToken))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", bearerToken);
            return request;
        }

        private async Task<HttpClientDetailedResponse<TResponse>> SendAsync<TResponse>(HttpRequestMessage request)
        {
            using var response = await _httpClientProvider.GetHttpClient().SendAsync(request);
            // Any status outside 200-299 counts as a failure, e.g. a 404 logs a warning and
            // returns IsSuccess false with problem details.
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
        /// A string result may come as plain text (health check) or as a JSON string. Lists are read into new lists
        /// handed to their setters: a cartography element's child lists are computed getters whose setters add the children.
        /// </summary>
        private static T Deserialize<T>(string content)
        {
            // An empty body gives default(T): null for classes, 0 for int.
            if (string.IsNullOrEmpty(content)) return default;
            // E.g. a body OK comes back as the string OK, while "OK" with quotes goes through the
            // JSON reader and also gives OK; leading whitespace is ignored in this test.
            if (typeof(T) == typeof(string) && !content.TrimStart().StartsWith("\""))
                return (T)(object)content;
            return JsonConvert.DeserializeObject<T>(content, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace, Converters = { new TypeNameConverter() } });
        }

        /// <summary>
        /// A member declared as an interface or an abstract class (the cartography elements of a discovery) is read
        /// as the class its members fit: the connectivity API writes no type names, so the class is the one with the
        /// fewest members among those holding every member the object has.
        /// </summary>
        private sealed class TypeNameConverter : JsonConverter
        {
            public override bool CanWrite => false;

            /// <summary>
            /// Enumerable types are left to the normal list handling; their elements, when declared
            /// as an interface, still come back here one at a time.
            /// </summary>
            public override bool CanConvert(Type objectType) =>
                (objectType.IsInterface || objectType.IsAbstract) && !typeof(System.Collections.IEnumerable).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                    return null;
                // Loads the whole object so its property names can be inspected before a type is
                // chosen; a token that isn't an object makes Load throw.
                var json = JObject.Load(reader);
                // The API writes an object met again as a reference to its first writing ($ref, $id).
                if (json["$ref"] != null)
                    return serializer.ReferenceResolver.ResolveReference(serializer, (string)json["$ref"]);
                // Metadata properties such as $id are left out of the match.
                var names = json.Properties().Select(p => p.Name).Where(n => !n.StartsWith("$")).ToList();
                // E.g. for an object with name and ports, a candidate holding only name is
                // dropped. Between one holding name, ports and vlan and one holding name and
                // ports, the latter wins with two members. Names match ignoring case, an empty
                // object fits every candidate, and equal counts keep the first type found in
                // assembly order.
                var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(ExportedTypes)
                    .Where(t => !t.IsAbstract && objectType.IsAssignableFrom(t))
                    .Select(t => (Type: t, Members: serializer.ContractResolver.ResolveContract(t) is JsonObjectContract contract
                        ? contract.Properties.Where(p => !p.Ignored).Select(p => p.PropertyName).ToList() : new List<string>()))
                    .Where(c => names.All(n => c.Members.Contains(n, StringComparer.OrdinalIgnoreCase)))
                    .OrderBy(c => c.Members.Count).Select(c => c.Type).FirstOrDefault();
                // With no matching class, the member gets null. The chosen class is concrete, so
                // ToObject doesn't call this converter again for it, but its own interface members
                // still come through here.
                return type == null ? null : json.ToObject(type, serializer);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();

            private static IEnumerable<Type> ExportedTypes(System.Reflection.Assembly assembly)
            {
                try
                {
                    return assembly.GetExportedTypes();
                }
                catch (Exception)
                {
                    // An assembly whose dependencies are not here holds none of the response's types.
                    return Type.EmptyTypes;
                }
            }
        }

        private static async Task<HttpProblemDetails> ReadProblemDetails(HttpResponseMessage response)
        {
            var content = response.Content == null ? null : await response.Content.ReadAsStringAsync();
            HttpProblemDetails problemDetails = null;
            try
            {
                // Only a body starting with { is tried as problem details, e.g. an HTML error page
                // goes straight to the fallback below.
                if (!string.IsNullOrWhiteSpace(content) && content.TrimStart().StartsWith("{"))
                    problemDetails = JsonConvert.DeserializeObject<HttpProblemDetails>(content);
            }
            catch (JsonException e)
            {
                Logger.Debug(e, "Response body is not a problem details document");
            }

            // Fallback for a body that isn't JSON or can't be parsed: the reason phrase becomes
            // Title and the raw body becomes Detail.
            problemDetails ??= new HttpProblemDetails { Title = response.ReasonPhrase, Detail = content };
            // A problem document without a status gets the response's numeric code, so Status is
            // always set on return.
            problemDetails.Status ??= (int)response.StatusCode;
            return problemDetails;
        }
    }
}
