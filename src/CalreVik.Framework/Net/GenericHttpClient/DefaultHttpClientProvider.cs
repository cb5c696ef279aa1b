namespace CalreVik.Framework.Net.GenericHttpClient
{
    /// <summary>
    /// One HttpClient shared by the whole process
    /// </summary>
    public class DefaultHttpClientProvider : IHttpClientProvider
    {
        private static readonly HttpClient SharedClient = new HttpClient();

        public HttpClient GetHttpClient() => SharedClient;
    }
}
