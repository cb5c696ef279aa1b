namespace CalreVik.Framework.Net.GenericHttpClient
{
    /// <summary>
    /// Result of an HTTP call: the deserialized object on success, the problem details otherwise
    /// </summary>
    public class HttpClientDetailedResponse<T>
    {
        public bool IsSuccess { get; set; }
        public T ResponseObject { get; set; }
        public HttpProblemDetails ProblemDetails { get; set; }
    }
}
