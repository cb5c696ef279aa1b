namespace CalreVik.Framework.Net.GenericHttpClient
{
    /// <summary>
    /// JSON calls to an API, with an optional bearer token
    /// </summary>
    public interface IHttpClientWrapper
    {
        Task<HttpClientDetailedResponse<TResponse>> Get<TResponse>(string url, string bearerToken = null);
        Task<HttpClientDetailedResponse<TResponse>> Post<TRequest, TResponse>(string url, TRequest body, string bearerToken = null);
        Task<HttpClientDetailedResponse<MemoryStream>> GetAsStream(string url, string bearerToken = null);
        Task DeleteRequest(string url, string bearerToken = null);
    }
}
