namespace CalreVik.Framework.Net.GenericHttpClient
{
    /// <summary>
    /// Supplies the HttpClient used for outgoing calls
    /// </summary>
    public interface IHttpClientProvider
    {
        HttpClient GetHttpClient();
    }
}
