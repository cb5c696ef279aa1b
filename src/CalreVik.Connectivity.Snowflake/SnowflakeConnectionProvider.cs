/*
 * Builds the Snowflake connection string once from credentials given at construction, caches it,
 * and creates new Snowflake connections that use it. The ConnectionString getter calls
 * CreateConnectionString on first read. That method picks credentials by the exact authentication
 * type text and, for OAuth, fetches a token over HTTP. It logs a copy with secrets masked and
 * returns the real string. OAuthParameter must be set before the first read of ConnectionString or
 * the first GetConnection call; later changes are not seen until ConnectionString is reset to null
 * or empty.
 */
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Core.Connection.OAuthClient;
using NLog;
using Snowflake.Data.Client;
using System;
using System.Text.Json;
using System.Data.Common;
using System.Net.Http;

namespace CalreVik.Connectivity.Snowflake
{
    public class SnowflakeConnectionProvider : IConnectionProvider<DbConnection>
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Set by the constructor and by SetSchema; read back through both Database and
        /// DatabaseName.
        /// </summary>
        private string _database;
        /// <summary>
        /// Cached connection string; a null or empty value makes the getter rebuild it.
        /// </summary>
        private string _connectionString;

        public string Account { get; }
        public string Password { get; }

        /// <summary>
        /// Holds the constructor's privateKey argument and is sent as private_key_pwd only in the
        /// key-pair case.
        /// </summary>
        public string PrivateKeyPassword { get; }

        public string User { get; }

        public string AuthentificationType { get; }

        public string Warehouse { get; }
        public string Role { get; }
        public string ConnectionString {
            get
            {
                // Builds at most once while the cache is non-empty, so the OAuth token and the
                // masked log line are produced on first read only.
                if (string.IsNullOrEmpty(_connectionString))
                {
                    _connectionString = CreateConnectionString();
                }
                return _connectionString;
            }
            set { _connectionString = value; }
        }
        public string Server { get; }
        public string SystemSchema { get; }

        public string ResearchSchema { get; }
        public OAuthParameter OAuthParameter { get; set; }
        public string Database { get { return _database; } private set { _database = value; } }
        public string DatabaseName => Database;

        /// <summary>
        /// Delegates to the full constructor with a null database.
        /// </summary>
        public SnowflakeConnectionProvider(string account, string password, string user, string warehouse, string schema, string role
                                         , string server, string authentificationType, string privateKey, ILogger logger = null)
            : this(account, password, user, warehouse, schema, role, server, authentificationType, privateKey, null, logger) { }

        public SnowflakeConnectionProvider(string account, string password, string user, string warehouse, string schema, string role, string server, string authentificationType, string privateKey, string database, ILogger logger = null)
        {
            Account = account;
            Password = password;
            User = user;
            Warehouse = warehouse;
            _database = database;
            ResearchSchema = schema;
            // Fixed value, not taken from any argument.
            SystemSchema = "INFORMATION_SCHEMA";
            Role = role;
            Server = server;
            PrivateKeyPassword = privateKey;
            // Falls back to the class logger when none is passed.
            _logger = logger ?? LogManager.GetCurrentClassLogger();
            AuthentificationType = authentificationType;
        }

        private string CreateConnectionString()
        {
            // These four keys are added for every authentication type.
            var connectionBuilder = new SnowflakeDbConnectionStringBuilder()
            {
                { "user", User },
                { "account", Account ?? "" },
                { "warehouse", Warehouse },
                { "role", Role }
            };

            if (!string.IsNullOrEmpty(ResearchSchema))
            {
                connectionBuilder.Add("schema", ResearchSchema);
            }

            // Matches the exact, case-sensitive text; any other value, null included, adds no
            // credential keys.
            switch (AuthentificationType)
            {
                case "OAuth":
                    // Checked before GetToken so a missing parameter fails without any HTTP call.
                    if (OAuthParameter == null)
                    {
                        throw new ArgumentNullException(nameof(OAuthParameter), "OAuthParameter must be provided for OAuth authentication.");
                    }
                    
                    connectionBuilder.Add("authenticator", "oauth");
                    connectionBuilder.Add("token", GetToken());
                    break;

                case "Snowflake":
                    // Only this case sets host, using Server.
                    connectionBuilder.Add("host", Server);
                    connectionBuilder.Add("password", Password);
                    break;
                case "Programmatic access tokens":
                    connectionBuilder.Add("authenticator", "programmatic_access_token");
                    // Here Password carries the access token rather than a password.
                    connectionBuilder.Add("token", Password);
                    break;

                // Key Pair Authentication
                case "Snowflake Jwt":
                    connectionBuilder.Add("authenticator", "snowflake_jwt");
                    // Password carries the private key text; literal backslash-r-backslash-n
                    // sequences and real line breaks are stripped, so "ABC\r\nDEF" becomes
                    // "ABCDEF".
                    connectionBuilder.Add("private_key", Password.Replace("\\r\\n", "").Replace("\r\n", "").Replace("\n", "").Replace("\r", ""));
                    if (!string.IsNullOrEmpty(PrivateKeyPassword))
                    {
                        connectionBuilder.Add("private_key_pwd", PrivateKeyPassword);
                    }

                    break;
            }

            // A separate builder parsed from the final string, so masking never alters the string
            // that is returned.
            var maskedBuilder = new SnowflakeDbConnectionStringBuilder { ConnectionString = connectionBuilder.ConnectionString };
            foreach (var secretKey in new[] { "password", "token", "private_key", "private_key_pwd" })
            {
                if (maskedBuilder.ContainsKey(secretKey))
                {
                    // For example, password=secret is logged as password=XXXXXXXX.
                    maskedBuilder[secretKey] = "XXXXXXXX";
                }
            }
            _logger.Info("Snowflake ConnectionString will be " + maskedBuilder.ConnectionString);
            return connectionBuilder.ConnectionString;
        }

        public DbConnection GetConnection()
        {
            _logger.Info("Create connection to Snowflake server");
            var connection = new SnowflakeDbConnection()
            {
                ConnectionString = ConnectionString,
            };

            return connection;
        }

        private string GetToken()
        {
            // Waits synchronously for the token request; an empty response throws below, otherwise
            // the JSON body is read as OAuthTokenResponse and its AccessToken is returned.
            var tokenResponse = new OAuthClient(new HttpClient()).GetTokenAsync(OAuthParameter).Result;
            if (!string.IsNullOrEmpty(tokenResponse))
            {
                var accessToken = JsonSerializer.Deserialize<OAuthTokenResponse>(tokenResponse)!.AccessToken;
                return accessToken;
            }
            throw new Exception("Failed to obtain the access token.");
        }

        /// <summary>
        /// Stores the value as Database; ResearchSchema and the cached connection string are left
        /// unchanged.
        /// </summary>
        public void SetSchema(string schema)
        {
            Database = schema;
        }
    }
}
