/*
 * Holds the storage account name, the service principal credentials and the timestamp-format
 * settings for a Data Lake Gen2 connection, and builds the DataLakeServiceClient on demand.
 * Connection must run before DataLakeServiceClient is read, because the property stays null until
 * then. IsConnected reports only whether that has happened. The client authenticates with a
 * client-secret credential and, when the connectivity configuration defines a proxy, sends its
 * traffic through that proxy.
 */
using Azure.Core;
using Azure.Identity;
using Azure.Storage.Files.DataLake;
using CalreVik.Connectivity.Core.DependencyInjection;
using System.Net;
using System.Net.Http;

namespace CalreVik.Connectivity.DataLakeGen2
{
    public class DataLakeGen2ConnectionProvider
    {

        public DataLakeGen2ConnectionProvider(string account, string tenantId, string clientId, string clientPassword, bool useTimestamp = false, string timestampFormatFile = null, string timestampFormatFolder = null)
        {
            Account = account;
            TenantId = tenantId;
            ClientId = clientId;
            ClientPassword = clientPassword;
            UseTimestamp = useTimestamp;
            TimestampFormatFile = timestampFormatFile;
            TimestampFormatFolder = timestampFormatFolder;
        }

        public string Account { get; }
        public string TenantId { get; }
        public string ClientId { get; }
        public string ClientPassword { get; }
        /// <summary>
        /// Alias for ClientId, so both names return the same service principal identifier.
        /// </summary>
        public string ApplicationId => ClientId;
        public bool UseTimestamp { get; }
        public string TimestampFormatFile { get; }
        public string TimestampFormatFolder { get; }

        /// <summary>
        /// Null until Connection runs; each later Connection call replaces it with a newly built
        /// client.
        /// </summary>
        public DataLakeServiceClient DataLakeServiceClient { get; private set; }

        public void Connection()
        {
            DataLakeServiceClient = GetDataLakeServiceClient();
        }

        /// <summary>
        /// Checks only that a client has been built. Building the credential and the client does
        /// not contact the service, so wrong credentials show up on the first real request.
        /// </summary>
        public bool IsConnected()
        {
            return DataLakeServiceClient != null;
        }

        private DataLakeServiceClient GetDataLakeServiceClient()
        {
            // The account name becomes the leftmost host label of the DFS endpoint; a name with
            // characters not allowed in a host makes new Uri throw when the client is built.
            string accountUri = "https://" + Account + ".dfs.core.windows.net";
            ClientSecretCredential clientSecretCredential = new ClientSecretCredential(TenantId, ClientId, ClientPassword);

            Proxy proxy = ConfigurationParameter.GetConnectivityProxy();
            // Pins the REST API version, so requests don't follow the SDK's default version.
            DataLakeClientOptions options = new DataLakeClientOptions(DataLakeClientOptions.ServiceVersion.V2024_05_04);
            if (proxy != null)
            {
                WebProxy webProxy = new WebProxy(proxy.Url);
                // Proxy credentials are attached only when a user name is set; otherwise the proxy
                // is used without authentication.
                if(!string.IsNullOrEmpty(proxy.User))
                {
                    webProxy.Credentials = new NetworkCredential(proxy.User, proxy.Password);
                }

                // Replacing the transport is what routes the client through the proxy; without a
                // configured proxy the SDK's default transport is kept.
                options.Transport = new Azure.Core.Pipeline.HttpClientTransport(new HttpClientHandler
                {
                    Proxy = webProxy,
                    UseProxy = true
                });
            }
           
            return new DataLakeServiceClient(new Uri(accountUri), clientSecretCredential, options);
        }
    }
}
