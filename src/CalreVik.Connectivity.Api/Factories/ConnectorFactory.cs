/*
 * Builds a connectivity connector for a requested connector type from a flat dictionary of string
 * parameters. GetConnector copies the caller's dictionary and passes the copy to one private
 * builder for the requested type. Each builder reads the keys it needs with GetValueAndDelete and
 * decrypts any secret through DecryptPassword. It then assembles a connection provider and a
 * discovery service, and wraps them in a connector together with the keys still left, which
 * BuildConnectivityParameter turns into ConnectivityParameters. The SQL Server, Snowflake and
 * Oracle discovery helpers also serve the flow table path, and ConverterAuthentication decides
 * which credentials the SQL Server style builders read. The logger, which SetContext can replace,
 * is handed to most of what gets built, and one SAP BI Document discovery service is cached in a
 * static field across instances.
 */
using Autofac;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Api.Settings;
using CalreVik.Connectivity.BigQuery;
using CalreVik.Connectivity.Common;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Core.Cartography.Csv;
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Core.Connection.OAuthClient;
using CalreVik.Connectivity.Csv;
using CalreVik.Connectivity.DataLakeGen2;
using CalreVik.Connectivity.DataBricks;
using CalreVik.Connectivity.Cognos;
using CalreVik.Connecticity.FlowTable;
using CalreVik.Connectivity.Dbt;
using CalreVik.Connectivity.Genio;
using CalreVik.Connectivity.JavaProxy;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Connectivity.MongoDb;
using CalreVik.Connectivity.MySQL;
using CalreVik.Connectivity.MySQLCompatibility;
using CalreVik.Connectivity.Odi;
using CalreVik.Connectivity.Oracle;
using CalreVik.Connectivity.PostgreSQL;
using CalreVik.Connectivity.PowerBI;
using CalreVik.Connectivity.SAPBI;
using CalreVik.Connectivity.SAPBIDocument;
using CalreVik.connectivity.SAPBODS;
using CalreVik.Connectivity.SAPBIIdt;
using CalreVik.Connectivity.SAPBIUniversCSharp;
using CalreVik.Connectivity.Snowflake;
using CalreVik.Connectivity.SqlServer;
using CalreVik.Connectivity.SSIS;
using CalreVik.Connectivity.SSRS;
using CalreVik.Connectivity.Stambia;
using CalreVik.Connectivity.Strategy;
using CalreVik.Connectivity.QlikSense;
using CalreVik.Connectivity.Tableau;
using CalreVik.Connectivity.Talend;
using CalreVik.Framework.Cryptography.Abstractions;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using NLog;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.SqlClient;
using CalreVik.Connectivity.Startburst;
using CalreVik.Connectivity.SAPHana;

namespace CalreVik.Connectivity.Api.Factories
{
    /// <summary>
    /// Apart from the logger and the static SAP BI Document cache, the factory keeps no per-call
    /// state. Every GetConnector call creates fresh providers and discovery services, except when
    /// that one cached service is reused.
    /// </summary>
    public class ConnectorFactory : IConnectorFactory
    {
        /// <summary>
        /// Only DecryptPassword reads this field. If it is null, the null dereference inside
        /// DecryptPassword is caught there and turned into its generic exception, so every builder
        /// that decrypts a secret ends in that exception.
        /// </summary>
        private readonly IRijndaelCryptographyService _rijndaelCryptographyService;
        /// <summary>
        /// This service is handed to the Cognos, SAP BI IDT and Qlik Sense discovery services; the
        /// other builders do not use it.
        /// </summary>
        private ISqlParserService _sqlParserService;
        /// <summary>
        /// Starts as the class logger. Connection providers, discovery services and connectors
        /// receive the reference that is current when they are built, so replacing it later through
        /// SetContext does not change connectors already handed out.
        /// </summary>
        private NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Only GetSAPBiDocumentConnectivityConnector reads or assigns this field. It stays null
        /// until the first SAP BI Document connector is requested.
        /// </summary>
        private static SAPBIDocumentDiscoveryService _sapBIDocumentDiscoveryService;

        /// <summary>
        /// Leaves both service fields null. Builders that decrypt a secret then fail inside
        /// DecryptPassword, and builders that need the parser hand a null parser to their discovery
        /// service.
        /// </summary>
        public ConnectorFactory()
        {
        }

        /// <summary>
        /// Stores the two services that DecryptPassword and the parser-using builders rely on
        /// later; neither one is checked for null here.
        /// </summary>
        public ConnectorFactory(
            IRijndaelCryptographyService rijndaelCryptographyService,
            ISqlParserService sqlParserService)
        {
            _rijndaelCryptographyService = rijndaelCryptographyService;
            _sqlParserService = sqlParserService;
        }

        /// <summary>
        /// Replaces the logger used for every later call on this instance, including the one handed
        /// to newly built connectors.
        /// </summary>
        public void SetContext(NLog.ILogger logger)
        {
            // This is a plain assignment. The cached SAP BI Document service picks up the new
            // logger the next time it is reused, through UpdateLogger.
            _logger = logger;
        }

        /// <summary>
        /// Get the connector by type
        /// </summary>
        /// <param name="connectorType">The type of connector to ge. See <see cref="ConnectorTypeEnum"/></param>
        /// <param name="connectivityParameters">The connectivity parameters used by the connector</param>
        /// <returns>an instance of the connector</returns>
        public IConnectivityConnector GetConnector(ConnectorTypeEnum connectorType, Dictionary<string, string> connectivityParameters)
        {
            // A null dictionary is rejected before the copy below, which would otherwise throw.
            if (connectivityParameters == null)
            {
                throw new ArgumentNullException(nameof(connectivityParameters));
            }
            // Only the key names are logged, never the values, so encrypted secrets stay out of
            // the log.
            _logger.Debug($"Get connector of {connectorType} {string.Join(", ", connectivityParameters.Keys)}");
            // Work on a copy because every builder removes the keys it consumes with
            // GetValueAndDelete; the caller's dictionary stays untouched and only the keys left
            // over are passed on through BuildConnectivityParameter.
            Dictionary<string, string> parameters = new Dictionary<string, string>(connectivityParameters);
            // The connectorType decides which builder runs, and so which keys must be present in
            // the dictionary; each builder fixes its own key set through the names it reads.
            switch (connectorType)
            {
                case ConnectorTypeEnum.Snowflake:
                    return GetSnowflakeConnectivityConnector(parameters);
                case ConnectorTypeEnum.Genio:
                    return GetGenioConnectivityConnector(parameters);
                case ConnectorTypeEnum.SqlServer:
                    return GetSqlServerConnectivityConnector(parameters);
                // DedicatedSqlPool reads the same keys as SqlServer and returns the same connector
                // class; only the discovery service inside it differs.
                case ConnectorTypeEnum.DedicatedSqlPool:
                    return GetDedicatedSqlPoolConnectivityConnector(parameters);
                case ConnectorTypeEnum.Oracle:
                    return GetOracleConnectivityConnector(parameters);
                case ConnectorTypeEnum.MySQL:
                    return GetMySqlConnectivityConnector(parameters);
                // The CSV builder reads no keys, so its connector receives every parameter the
                // caller supplied.
                case ConnectorTypeEnum.CSV:
                    return GetCsvAutomaticConnectivityConnector(parameters);
                case ConnectorTypeEnum.SapBiUnivers:
                    return GetSAPBiUniversConnectivityConnector(parameters);
                case ConnectorTypeEnum.SapBiIdt:
                    return GetSAPBiIdtConnectivityConnector(parameters);
                case ConnectorTypeEnum.SapBiDocument:
                    return GetSAPBiDocumentConnectivityConnector(parameters);
                case ConnectorTypeEnum.Talend:
                    return GetTalendConnectivityConnector(parameters);
                case ConnectorTypeEnum.Stambia:
                    return GetStambiaConnectivityConnector(parameters);
                case ConnectorTypeEnum.Odi:
                    return GetOdiConnnectivityConnector(parameters);
                case ConnectorTypeEnum.SSIS:
                    return GetSSISConnectivityConnector(parameters);
                case ConnectorTypeEnum.Tableau:
                    return GetTableauConnectivityConnector(parameters);
                case ConnectorTypeEnum.PowerBI:
                    return GetPowerBiConnectivityConnector(parameters);
                case ConnectorTypeEnum.QlikSense:
                    return GetQlikSenseConnectivityConnector(parameters);
                case ConnectorTypeEnum.PostgreSQL:
                    return GetPostgreSQLConnectivityConnector(parameters);
                case ConnectorTypeEnum.SSRS:
                    return GetSSRSConnectivityConnector(parameters);
                case ConnectorTypeEnum.DataLake:
                    return GetDataLakeGen2ConnectivityConnector(parameters);
                case ConnectorTypeEnum.SapBods:
                    return GetSapBodsConnnectivityConnector(parameters);
                case ConnectorTypeEnum.BigQuery:
                    return GetBigQueryConnectivityConnector(parameters);
                case ConnectorTypeEnum.Strategy:
                    return GetStrategyConnectivityConnector(parameters);
                case ConnectorTypeEnum.Dbt:
                    return GetDbtConnectivityConnector(parameters);
                case ConnectorTypeEnum.DataBricks:
                    return GetDatabricksConnectivityConnector(parameters);
                case ConnectorTypeEnum.FlowTable:
                    return GetFlowTableConnectivityConnector(parameters);
                case ConnectorTypeEnum.SapHana:
                    return GetSapHanaConnectivityConnector(parameters);
                case ConnectorTypeEnum.Startburst:
                    return GetStarburstConnectivityConnector(parameters);
                // MariaDB reads the same keys as MySQL and builds the same MySQL compatibility
                // provider; only the discovery service and connector classes differ.
                case ConnectorTypeEnum.MariaDB:
                    return GetMariaDBConnectivityConnector(parameters);
                case ConnectorTypeEnum.MongoDB:
                    return GetMongoDBConnectivityConnector(parameters);
                case ConnectorTypeEnum.Cognos:
                    return GetCognosConnectivityConnector(parameters);

                // Enum values without a case here, including ones that could go through the Java
                // proxy, throw NotSupportedException.
                default:
                    throw new NotSupportedException($"{connectorType} not supported");
            }
        }

        #region SqlServer

        /// <summary>
        /// Get the Cognos Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetCognosConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            // Reads SQL Server style keys the way GetSqlDiscoveryService does, plus IsEncrypt and
            // Url. It is the only SQL Server provider built in this factory that receives the
            // encryption flag.
            _logger.Debug("Get Cognos connectivity connector");

            string instance = connectivityParameters.GetValueAndDelete("Instance");
            // For example, "Integrated" yields NotSpecified and the credentials are skipped.
            // "Windows" yields ActiveDirectoryPassword, so Login and Password are read and a
            // non-empty password is decrypted.
            SqlAuthenticationMethod authentication = ConverterAuthentication(connectivityParameters.GetValueAndDelete("Authentication"));
            // Convert.ToBoolean returns false for a null value, so a missing IsEncrypt key means
            // no encryption; any other text than "true" or "false" throws.
            bool isEncrypt = Convert.ToBoolean(connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.IsEncrypt)));

            string user = string.Empty;
            string password = string.Empty;
            // With integrated authentication the Login and Password keys are not consumed, so if
            // present they stay in the dictionary and end up in the leftover parameters.
            if (authentication != SqlAuthenticationMethod.NotSpecified)
            {
                user = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Login));
                password = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Password));
                // An empty password is kept as is rather than decrypted, so a SQL login without a
                // password is accepted.
                if (!string.IsNullOrEmpty(password))
                {
                    password = DecryptPassword(password);
                }
            }
            // DatabaseName is optional; when the key is absent the provider gets an empty database
            // name instead.
            string databaseName = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(SqlServerConnectionProvider.DatabaseName)))
            {
                databaseName = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.DatabaseName));
            }
            // The arguments are instance, user, password, authentication, database, logger and
            // encryption flag; the last one is what this builder adds over the SQL Server helper.
            SqlServerConnectionProvider sqlConnectionProvider = new SqlServerConnectionProvider(instance, user, password, authentication, databaseName, _logger, isEncrypt);
            // The Url value goes to the discovery service and not to the provider, so the SQL
            // connection and the API endpoint are configured separately.
            var urlApi = connectivityParameters.GetValueAndDelete("Url");
            // The discovery service receives both the SQL provider and the SQL parser service held
            // by this factory.
            var discovery = new CognosDiscoveryService(sqlConnectionProvider, _sqlParserService, urlApi, _logger);
            return new CognosConnectivityConnector(discovery, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Get the flow table Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetFlowTableConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            // The technology named by TechnologyTable picks the helper that reads the rest of the
            // keys. For example, "Oracle" makes GetOracleDiscoverService read Server, Login,
            // Password, TypeTable, TimeOut and an optional Schema.
            _logger.Debug("Get Flow since a table connectivity connector");

            string technologyTable = connectivityParameters.GetValueAndDelete("TechnologyTable");

            IDatabaseDiscoveryService databaseDiscoveryService = null;
            // Only SqlServer, Snowflake and Oracle produce a database discovery service; any other
            // technology passes null on to FlowTableDiscoveryService.
            switch (technologyTable)
            {
                // String switch matching is exact and case sensitive, so a value such as
                // "sqlserver" matches no case and leaves the discovery service null.
                case "SqlServer":
                    databaseDiscoveryService = GetSqlDiscoveryService(connectivityParameters);
                    break;

                case "Snowflake":
                    databaseDiscoveryService = GetSnowflakeDiscoverService(connectivityParameters);
                    break;

                case "Oracle":
                    databaseDiscoveryService = GetOracleDiscoverService(connectivityParameters);
                    break;
            }

            // The technology name is passed on unchanged, together with the discovery service,
            // which may be null.
            var flowTableDiscoveryService = new FlowTableDiscoveryService(technologyTable, databaseDiscoveryService, _logger);
            // The connector's parameters are whatever keys the chosen helper did not read. When no
            // helper matched, that is every key except TechnologyTable.
            return new FlowTableConnectinityConnector(flowTableDiscoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Get the DataLakeGen2 Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetDataLakeGen2ConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            // Reads Account, TenantId, ApplicationId, ClientSecret and UseTimestamp, plus the two
            // timestamp formats when timestamps are switched on.
            _logger.Debug("Get DataLake gen2 connectivity connector");

            string account = connectivityParameters.GetValueAndDelete(nameof(DataLakeGen2ConnectionProvider.Account));
            string tenantId = connectivityParameters.GetValueAndDelete(nameof(DataLakeGen2ConnectionProvider.TenantId));
            string applicationId = connectivityParameters.GetValueAndDelete(nameof(DataLakeGen2ConnectionProvider.ApplicationId));
            // ClientSecret is always passed through DecryptPassword, with no empty check, unlike
            // the SQL Server style builders that skip decryption for an empty password.
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete("ClientSecret"));
            // Convert.ToBoolean parses the text case-insensitively and ignores surrounding white
            // space, so "True" and " true " both turn timestamps on.
            bool useTimestamp = Convert.ToBoolean(connectivityParameters.GetValueAndDelete(nameof(DataLakeGen2ConnectionProvider.UseTimestamp)));
            var TimestampFormatFile = string.Empty;
            var TimestampFormatFolder = string.Empty;
            // The timestamp formats are consumed only when UseTimestamp is true; otherwise they
            // stay empty and any such keys remain in the leftover parameters.
            if (useTimestamp)
            {
                TimestampFormatFile = connectivityParameters.GetValueAndDelete(nameof(DataLakeGen2ConnectionProvider.TimestampFormatFile));
                TimestampFormatFolder = connectivityParameters.GetValueAndDelete(nameof(DataLakeGen2ConnectionProvider.TimestampFormatFolder));
            }

            // The decrypted client secret fills the provider's password position. Both formats are
            // empty strings when useTimestamp is false.
            DataLakeGen2ConnectionProvider connectionProvider = new DataLakeGen2ConnectionProvider(account, tenantId, applicationId, password, useTimestamp, TimestampFormatFile, TimestampFormatFolder);
            IDatabaseDiscoveryService discoveryService = new DataLakeGen2DiscoveryService(connectionProvider, _logger);
            return new DataLakeGen2ConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region Snowflake

        /// <summary>
        /// Get the Snowflake Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetSnowflakeConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            // The keys that are read and decrypted all come from GetSnowflakeDiscoverService; this
            // method only wraps its result in a connector.
            _logger.Debug("Get snowflake connectivity connector");

            IDatabaseDiscoveryService discovery = GetSnowflakeDiscoverService(connectivityParameters);
            // The same dictionary the discovery helper consumed becomes the parameters, so only
            // keys the helper did not read are passed on.
            return new SnowflakeConnectivityConnector(discovery, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Get the Snowflake discovery service
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the service</returns>
        private IDatabaseDiscoveryService GetSnowflakeDiscoverService(Dictionary<string, string> connectivityParameters)
        {
            // Both the Snowflake connector and the flow table path use this helper, so both expect
            // the same key set.
            _logger.Debug("Get snowflake discovery service");

            // Account, Role, Login, Server, WareHouse and the authentication type are read
            // unconditionally. The optional keys below fall back to empty strings.
            string account = connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.Account));
            string role = connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.Role));
            string login = connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.Login));
            string server = connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.Server));
            string wareHouse = connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.WareHouse));
            string authenticationTypeSnowflake = connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.AuthenticationTypeSnowflake));

            string password = string.Empty;
            string passwordSnowflakeJwt = string.Empty;

            string databaseName = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(SnowflakeConnectionProvider.DatabaseName)))
            {
                databaseName = connectivityParameters.GetValueAndDelete(nameof(SnowflakeConnectionProvider.DatabaseName));
            }
            string schema = string.Empty;
            if (connectivityParameters.ContainsKey("Schema"))
            {
                schema = connectivityParameters.GetValueAndDelete("Schema");
            }
            // The three OAuth settings are read whatever the authentication type is. Together they
            // decide below whether an OAuth parameter is attached.
            string clientId = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(OAuthParameter.ClientId)))
            {
                clientId = connectivityParameters.GetValueAndDelete(nameof(OAuthParameter.ClientId));
            }
            string scope = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(OAuthParameter.Scope)))
            {
                scope = connectivityParameters.GetValueAndDelete(nameof(OAuthParameter.Scope));
            }
            string tokenEndPoint = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(OAuthParameter.TokenEndPoint)))
            {
                tokenEndPoint = connectivityParameters.GetValueAndDelete(nameof(OAuthParameter.TokenEndPoint));
            }

            // Exactly one secret key is read and decrypted, chosen by the authentication type; an
            // unlisted type leaves password empty and nothing is decrypted.
            switch (authenticationTypeSnowflake)
            {
                // Example: with "Snowflake Jwt", password holds the decrypted PrivateKey and
                // passwordSnowflakeJwt the decrypted PrivateKeyPwd. ClientSecret, TokenPat and
                // Password are not read and stay among the leftover parameters.
                case "OAuth":
                    password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.ClientSecret)));
                    break;
                // The case labels must match exactly, including spaces and capitals, for example
                // "Programmatic access tokens".
                case "Programmatic access tokens":
                    password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.TokenPat)));
                    break;
                case "Snowflake":
                    password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.Password)));
                    break;
                case "Snowflake Jwt":
                    password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.PrivateKey)));
                    // The private key passphrase is optional: it is decrypted only when the key is
                    // present and non-empty, otherwise the empty string is passed on.
                    if (connectivityParameters.ContainsKey(nameof(SnowflakeSettings.PrivateKeyPwd)))
                    {
                        string passwordJwt = connectivityParameters.GetValueAndDelete(nameof(SnowflakeSettings.PrivateKeyPwd));
                        if (!String.IsNullOrEmpty(passwordJwt))
                        {
                            passwordSnowflakeJwt = DecryptPassword(passwordJwt);
                        }
                    }
                    break;
            }

            // The arguments are account, secret, login, warehouse, schema, role, server,
            // authentication type, key passphrase, database and logger. The single password slot
            // carries whichever secret the switch decrypted.
            SnowflakeConnectionProvider connectionProvider = new SnowflakeConnectionProvider(account, password, login, wareHouse, schema, role, server, authenticationTypeSnowflake, passwordSnowflakeJwt, databaseName, _logger);
            // The OAuth parameter is attached only when client id, token endpoint and scope are
            // all non-blank; it reuses the value decrypted above as the client secret, which for
            // the OAuth mode is the decrypted ClientSecret.
            if (!string.IsNullOrWhiteSpace(clientId) && !string.IsNullOrWhiteSpace(tokenEndPoint) && !string.IsNullOrWhiteSpace(scope))
            {
                // OAuthParameter takes the token endpoint first, then client id, secret and scope.
                // For any mode other than OAuth, the secret passed here is that mode's decrypted
                // secret.
                connectionProvider.OAuthParameter = new OAuthParameter(tokenEndPoint, clientId, password, scope);
            }

            return new SnowflakeDiscoveryService(connectionProvider, _logger);
        }

        #endregion

        #region Oracle

        /// <summary>
        /// Get the Oracle Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetOracleConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get oracle connectivity connector");
            // The Oracle connector wraps GetOracleDiscoverService, the same helper the flow table
            // path uses for "Oracle".
            IDatabaseDiscoveryService oracleDiscoverService = GetOracleDiscoverService(connectivityParameters);
            return new OracleConnectivityConnector(oracleDiscoverService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Get the Oracle discovery service
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the service</returns>
        private IDatabaseDiscoveryService GetOracleDiscoverService(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get oracle discovery service");

            // Server, Login, Password and TypeTable are read unconditionally, and the password is
            // always decrypted; only Schema is optional.
            string server = connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.Server));
            string login = connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.Password)));
            string typeTable = connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.TypeTable));
            // Convert.ToInt32 gives 0 for a missing TimeOut value and throws for non-numeric text.
            int timeOut = Convert.ToInt32(connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.TimeOut)));

            string schema = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(OracleConnectionProvider.Schema)))
            {
                schema = connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.Schema));
            }

            // The arguments are server, login, password, schema, type table, timeout and logger.
            // Genio, ODI and SAP BODS build this same provider with a null type table.
            OracleConnectionProvider connectionProvider = new OracleConnectionProvider(server, login, password, schema, typeTable, timeOut, _logger);
            return new OracleDiscoveryService(connectionProvider, _logger);
        }

        #endregion

        #region MySql

        /// <summary>
        /// Get the MySql Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetMySqlConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get MySql connectivity connector");

            // Port stays as text for MySQL, whereas the PostgreSQL builder parses its port into an
            // int.
            string server = connectivityParameters.GetValueAndDelete(nameof(MySqlCompatibilityConnectionProvider.Server));
            string login = connectivityParameters.GetValueAndDelete(nameof(MySqlCompatibilityConnectionProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(MySqlCompatibilityConnectionProvider.Password)));
            string port = connectivityParameters.GetValueAndDelete(nameof(MySqlCompatibilityConnectionProvider.Port));

            string schema = string.Empty;
            if (connectivityParameters.ContainsKey("Schema"))
            {
                schema = connectivityParameters.GetValueAndDelete("Schema");
            }

            // MariaDB builds this same provider from the same keys; only the discovery service and
            // connector classes differ.
            var connectionProvider = new MySqlCompatibilityConnectionProvider(server, login, password, port, schema, _logger);
            var discoveryService = new MySqlDiscoveryService(connectionProvider, _logger);

            return new MySqlConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Get the MariaDB Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetMariaDBConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            // Reads exactly the same keys as the MySQL builder: Server, Login, an always-decrypted
            // Password, Port and an optional Schema.
            _logger.Debug("Get MariaDB connectivity connector");

            string server = connectivityParameters.GetValueAndDelete(nameof(MySqlCompatibilityConnectionProvider.Server));
            string login = connectivityParameters.GetValueAndDelete(nameof(MySqlCompatibilityConnectionProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(MySqlCompatibilityConnectionProvider.Password)));
            string port = connectivityParameters.GetValueAndDelete(nameof(MySqlCompatibilityConnectionProvider.Port));

            string schema = string.Empty;
            if (connectivityParameters.ContainsKey("Schema"))
            {
                schema = connectivityParameters.GetValueAndDelete("Schema");
            }

            var connectionProvider = new MySqlCompatibilityConnectionProvider(server, login, password, port, schema, _logger);
            // These classes are reached through the relative MariaDB namespace rather than a using
            // directive.
            var discoveryService = new MariaDB.MariaDBDiscoveryService(connectionProvider, _logger);

            return new MariaDB.MariaDBConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Builds a MongoDB connector from Server, Login, an always-decrypted Password, AppName and
        /// an optional DatabaseName.
        /// </summary>
        private IConnectivityConnector GetMongoDBConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get MongoDB connectivity connector");

            string server = connectivityParameters.GetValueAndDelete(nameof(MongoDbConnectionProvider.Server));
            string login = connectivityParameters.GetValueAndDelete(nameof(MongoDbConnectionProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(MongoDbConnectionProvider.Password)));
            string appName = connectivityParameters.GetValueAndDelete(nameof(MongoDbConnectionProvider.AppName));

            // DatabaseName is consumed so that it does not reach the leftover parameters, but it
            // is not passed to the provider.
            string databaseName = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(MongoDbConnectionProvider.DatabaseName)))
            {
                databaseName = connectivityParameters.GetValueAndDelete(nameof(MongoDbConnectionProvider.DatabaseName));
            }

            // The arguments are login, password, server and app name, unlike the server-first
            // order of the SQL builders. No logger is passed to this provider.
            var connectionProvider = new MongoDbConnectionProvider(login, password, server, appName);
            var discoveryService = new MongoDbDiscoveryService(connectionProvider, _logger);

            return new MongoDbConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region BigQuery
        /// <summary>
        /// Builds a BigQuery connector from ClientEmail, an always-decrypted Password and
        /// ProjectId. The email key is a literal name, while the other two come from provider
        /// property names.
        /// </summary>
        private IConnectivityConnector GetBigQueryConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get BigQuery connectivity connector");

            string email = connectivityParameters.GetValueAndDelete("ClientEmail");
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(BigQueryConnectionProvider.Password)));
            string projectId = connectivityParameters.GetValueAndDelete(nameof(BigQueryConnectionProvider.ProjectId));

            // The provider receives the email, the decrypted secret and the project id in that
            // order, with the logger last.
            var connectionProvider = new BigQueryConnectionProvider(email, password, projectId, _logger);
            IDatabaseDiscoveryService discoveryService = new BigQueryDiscoveryService(connectionProvider, _logger);

            return new BigQueryConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }
        #endregion

        #region SAPHana
        /// <summary>
        /// Builds a SAP HANA connector from Server, Login and an always-decrypted Password only. No
        /// database or schema key is read, so any such key reaches the connector as a leftover
        /// parameter.
        /// </summary>
        private IConnectivityConnector GetSapHanaConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get SAP Hana connectivity connector");

            string server = connectivityParameters.GetValueAndDelete(nameof(SapHanaConnectionProvider.Server));
            string login = connectivityParameters.GetValueAndDelete(nameof(SapHanaConnectionProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(SapHanaConnectionProvider.Password)));

            var connectionProvider = new SapHanaConnectionProvider(server, login, password, _logger);
            IDatabaseDiscoveryService discoveryService = new SapHanaDiscoveryService(connectionProvider, _logger);

            return new SapHanaConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }
        #endregion
        #region Startburst
        /// <summary>
        /// Builds a Starburst connector from Cluster, Login, an always-decrypted Password and an
        /// optional DatabaseName, which defaults to empty.
        /// </summary>
        private IConnectivityConnector GetStarburstConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get Starburst connectivity connector");

            string cluster = connectivityParameters.GetValueAndDelete(nameof(StarburstSettings.Cluster));
            string login = connectivityParameters.GetValueAndDelete(nameof(StarburstSettings.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(StarburstSettings.Password)));

            string databaseName = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(StarburstSettings.DatabaseName)))
            {
                databaseName = connectivityParameters.GetValueAndDelete(nameof(StarburstSettings.DatabaseName));
            }

            // The arguments are cluster, login, password, database name and logger.
            var connectionProvider = new StarburstConnectionProvider(cluster, login, password, databaseName, _logger);
            IDatabaseDiscoveryService discoveryService = new StarburstDiscoveryService(connectionProvider, _logger);

            return new StarburstConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }
        #endregion

        #region Strategy

        /// <summary>
        /// Get the Strategy Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetStrategyConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            // Strategy yields a reporting discovery service rather than a database one. It reads
            // Server, Login and an always-decrypted Password.
            _logger.Debug("Get Strategy connectivity connector");

            string server = connectivityParameters.GetValueAndDelete(nameof(StrategySettings.Server));
            string login = connectivityParameters.GetValueAndDelete(nameof(StrategySettings.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(StrategySettings.Password)));

            // The provider gets no logger; only the discovery service and the connector receive
            // one.
            StrategyConnectionProvider strategyConnectionProvider = new StrategyConnectionProvider(server, login, password);
            IReportingDiscoveryService discovery = new StrategyDiscoveryService(strategyConnectionProvider, _logger);
            return new StrategyConnectivityConnector(discovery, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region SqlServer

        /// <summary>
        /// Get the sql ServerConnectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetSqlServerConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get sql server connectivity connector");

            // The helper takes the SQL Server keys out of this dictionary, and then the same
            // dictionary becomes the connector's parameters.
            var sqlServerDiscoveryService = GetSqlDiscoveryService(connectivityParameters);
            return new SqlServerConnectivityConnector(sqlServerDiscoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Get the sql Server discovery service
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the service</returns>
        private IDatabaseDiscoveryService GetSqlDiscoveryService(Dictionary<string, string> connectivityParameters)
        {
            // This helper logs nothing itself; the SQL Server connector and the flow table path
            // both log before calling it.
            string instance = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Instance));
            SqlAuthenticationMethod authentication = ConverterAuthentication(connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Authentication)));

            string login = string.Empty;
            string password = string.Empty;
            if (authentication != SqlAuthenticationMethod.NotSpecified)
            {
                login = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Login));
                password = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Password));
                if (!string.IsNullOrEmpty(password))
                {
                    password = DecryptPassword(password);
                }
            }
            string databaseName = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(SqlServerConnectionProvider.DatabaseName)))
            {
                databaseName = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.DatabaseName));
            }

            // The provider is built without the encryption flag that the Cognos builder passes,
            // and with an empty DatabaseName when the key is absent.
            SqlServerConnectionProvider sqlConnectionProvider = new SqlServerConnectionProvider(instance, login, password, authentication, databaseName, _logger);
            var sqlServerDiscoveryService = new SqlServerDiscoveryService(sqlConnectionProvider, _logger);
            return sqlServerDiscoveryService;
        }

        /// <summary>
        /// Get the Dedicated Sql Pool Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetDedicatedSqlPoolConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            // Reads the same keys, in the same way, as GetSqlDiscoveryService, then creates the
            // dedicated SQL pool discovery service instead of the SQL Server one.
            _logger.Debug("Get Dedicated Sql Pool connectivity connector");

            string instance = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Instance));
            SqlAuthenticationMethod authentication = ConverterAuthentication(connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Authentication)));

            string login = string.Empty;
            string password = string.Empty;
            if (authentication != SqlAuthenticationMethod.NotSpecified)
            {
                login = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Login));
                password = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Password));
                if (!string.IsNullOrEmpty(password))
                {
                    password = DecryptPassword(password);
                }
            }

            string databaseName = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(SqlServerConnectionProvider.DatabaseName)))
            {
                databaseName = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.DatabaseName));
            }

            var sqlConnectionProvider = new SqlServerConnectionProvider(instance, login, password, authentication, databaseName, _logger);

            var dedicatedSqlPoolDiscoveryService = new DedicatedSqlPool.DedicatedSqlPoolDiscoveryService(sqlConnectionProvider, _logger);

            // The returned connector is the SQL Server one, so callers get the same connector
            // class for both enum values.
            return new SqlServerConnectivityConnector(dedicatedSqlPoolDiscoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Get the PostgreSQL Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetPostgreSQLConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get postgreSQL connectivity connector");

            // Reads Server, Login, an always-decrypted Password, Port, DatabaseName and an
            // optional Schema.
            string server = connectivityParameters.GetValueAndDelete(nameof(PostgreSQLConnectionProvider.Server));
            string login = connectivityParameters.GetValueAndDelete(nameof(PostgreSQLConnectionProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(PostgreSQLConnectionProvider.Password)));
            // int.Parse throws when Port is missing or not a number.
            int port = int.Parse(connectivityParameters.GetValueAndDelete(nameof(PostgreSQLConnectionProvider.Port)));
            // DatabaseName is read unconditionally here, whereas Schema here and DatabaseName in
            // the SQL Server builders are read only behind a ContainsKey check.
            string database = connectivityParameters.GetValueAndDelete("DatabaseName");

            string schema = string.Empty;
            if (connectivityParameters.ContainsKey(nameof(PostgreSQLConnectionProvider.Schema)))
            {
                schema = connectivityParameters.GetValueAndDelete(nameof(PostgreSQLConnectionProvider.Schema));
            }

            // The arguments are server, port, database, login, password, schema and logger.
            var connectionProvider = new PostgreSQLConnectionProvider(server, port, database, login, password, schema, _logger);
            var discoveryService = new PostgreSQLDiscoveryService(connectionProvider, _logger);

            return new PostgreSQLConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Get the sql authentication method by string
        /// </summary>
        /// <param name="strAuthentication">The authentication method in string</param>
        /// <returns>The authentication method</returns>
        private SqlAuthenticationMethod ConverterAuthentication(string strAuthentication)
        {
            // "Integrated" maps to NotSpecified, which the callers use as the signal to skip
            // reading Login and Password; any unknown or null value falls back to SqlPassword.
            switch (strAuthentication)
            {
                // Matching is exact. For example, "sql server" in lower case misses this case but
                // still ends in SqlPassword through the default.
                case "Sql Server":
                    return SqlAuthenticationMethod.SqlPassword;
                case "Windows":
                    // The "Windows" label maps to ActiveDirectoryPassword, so Login and Password
                    // are read and the password is decrypted, just as for SQL logins.
                    return SqlAuthenticationMethod.ActiveDirectoryPassword;
                case "Integrated":
                    return SqlAuthenticationMethod.NotSpecified;
                default:
                    return SqlAuthenticationMethod.SqlPassword;
            }
        }

        #endregion

        #region Csv

        /// <summary>
        /// Get the csv Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetCsvAutomaticConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get csv connectivity");

            // The CSV service takes only the logger. No key is read, so every supplied parameter
            // goes to the connector unchanged.
            ICsvDiscoveryService csvConnectivityService = new CsvConnectivityService(_logger);

            return new CsvConnectivityConnector(csvConnectivityService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region Genio

        /// <summary>
        /// Get the Genio Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetGenioConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get genio connectivity connector");

            // Genio reads Instance, Login, Password, Schema and TimeOut; Instance fills the
            // provider's server position.
            string instance = connectivityParameters.GetValueAndDelete("Instance");
            string login = connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.Password)));
            string schema = connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.Schema));
            // Convert.ToInt32 yields 0 when the TimeOut value is null and throws FormatException
            // for non-numeric text.
            int timeOut = Convert.ToInt32(connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.TimeOut)));

            // The type table argument is null here, unlike the Oracle discovery path which reads
            // TypeTable.
            OracleConnectionProvider connectionProvider = new OracleConnectionProvider(instance, login, password, schema, null, timeOut, _logger);
            // Here the Oracle provider feeds an ETL discovery service rather than a database one.
            IEtlDiscoveryService discoveryService = new GenioDiscoveryService(connectionProvider, _logger);

            return new GenioConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region IOdi

        /// <summary>
        /// Get the ODI Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetOdiConnnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get ODI connectivity connector");

            // ODI reads the same keys as Genio, plus WorkSchema.
            string instance = connectivityParameters.GetValueAndDelete("Instance");
            string login = connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.Password)));
            string schema = connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.Schema));
            int timeOut = Convert.ToInt32(connectivityParameters.GetValueAndDelete(nameof(OracleConnectionProvider.TimeOut)));
            // WorkSchema goes to the discovery service, not to the provider.
            string workSchema = connectivityParameters.GetValueAndDelete("WorkSchema");

            // The provider has the same shape as Genio's: Instance as server, a null type table
            // and the parsed timeout.
            OracleConnectionProvider connectionProvider = new OracleConnectionProvider(instance, login, password, schema, null, timeOut, _logger);
            IEtlDiscoveryService discoveryService = new OdiDiscoveryService(connectionProvider, workSchema, _logger);

            return new OdiConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region SAP BODS

        /// <summary>
        /// Get the SAP BODS Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetSapBodsConnnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get SAP BODS connectivity connector");

            // TypeTable names the repository database. It is compared exactly with "Oracle", so
            // any other text, including a null value, leads to a SQL Server provider.
            string repoTypeTable = connectivityParameters.GetValueAndDelete("TypeTable");
            string server = connectivityParameters.GetValueAndDelete("Server");
            string login = connectivityParameters.GetValueAndDelete("Login");
            // The password is always decrypted, and all five keys are read by literal name rather
            // than through nameof.
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete("Password"));
            string schema = connectivityParameters.GetValueAndDelete("Schema");

            // The repository type selects the provider: "Oracle" uses an Oracle provider with a
            // fixed timeout of 60, every other value uses SQL Server with SQL password
            // authentication, where schema is passed in the database name position.
            var connectionProvider = repoTypeTable == "Oracle" ?
                (IConnectionProvider<DbConnection>)new OracleConnectionProvider(server, login, password, schema, null, 60, _logger) :
                (IConnectionProvider<DbConnection>)new SqlServerConnectionProvider(server, login, password, SqlAuthenticationMethod.SqlPassword, schema, _logger);

            // The repository type is passed to the discovery service as well as deciding the
            // provider above.
            var discoveryService = new CalreVik.connectivity.SAPBODS.SAPBODSDiscoveryService(connectionProvider, repoTypeTable, _logger);

            return new CalreVik.connectivity.SAPBODS.SAPBODSConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region Java Proxy

        /// <summary>
        /// Get the java proxy Connectivity connector
        /// </summary>
        /// <param name="connectorType">The type of connector to ge. See <see cref="ConnectorTypeEnum"/></param>
        /// <param name="parameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetJavaProxyConnectivityConnector(ConnectorTypeEnum connectorType, IReadOnlyDictionary<string, string> parameters)
        {
            // Builds a connector that runs an external job through JavaProxyExecutor. The per-type
            // settings come from the dependency container rather than from a fixed set of keys.
            _logger.Debug("Get java proxy connectivity connector");

            // Settings are resolved from the static container on every call, so the container must
            // be configured before this runs.
            var javaProxySettings = DependencyLocator.Container.Resolve<JavaProxySettings>();
            // The first settings entry with a matching connector type is used; any later entry for
            // the same type is ignored.
            var connectorSettings = javaProxySettings.ConnectorsSetting.FirstOrDefault(c => c.ConnectorType == connectorType);

            if (connectorSettings == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.JAVAPROXYSETTINGSNOTFOUND, $"java proxy settings not found for {connectorType}");
            }

            // A new dictionary keyed by the mapped target names is filled. The input is never
            // modified, and input keys that have no mapping are dropped.
            Dictionary<string, string> connectivityParameters = new Dictionary<string, string>();

            // Example: a mapping from Login to user_name copies parameters["Login"] into the new
            // dictionary under "user_name".
            foreach (var key in connectorSettings.KeysMapping)
            {
                // The traverse target key is not copied as a parameter; its mapped value is used
                // below as the method name for the job executable.
                if (key.Key.Equals(connectorSettings.TraverseTargetKey, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // Every other mapped key must be supplied, otherwise a KeyNotFoundException stops
                // the build.
                if (!parameters.ContainsKey(key.Key))
                {
                    throw new KeyNotFoundException($"Key '{key}' not found in dictionary");
                }
                // The Password key is matched exactly and case sensitively, and its value is
                // decrypted before being stored under its mapped name.
                if (key.Key == "Password")
                {
                    connectivityParameters.Add(key.Value, DecryptPassword(parameters[key.Key]));
                }
                else if (key.Key == "Path")
                {
                    string pathAPI = parameters[key.Key];
                    // A UNC path starting with two backslashes has every backslash doubled, for
                    // example \\srv\share becomes \\\\srv\\share, and trailing backslashes are
                    // then trimmed.
                    if (pathAPI.StartsWith("\\\\"))
                    {
                        pathAPI = pathAPI.Replace("\\", "\\\\");
                    }
                    connectivityParameters.Add(key.Value, pathAPI.TrimEnd('\\'));
                }
                else if (parameters.ContainsKey(key.Key))
                {
                    // Every other mapped key is copied under its target name with its value
                    // unchanged.
                    connectivityParameters.Add(key.Value, parameters[key.Key]);
                }
            }

            // Ajout du context_param FolderTmp au vu du dossier Tmp dans les inputs
            connectivityParameters.Add("context_param FolderTmp", connectorSettings.FolderTmp);

            // ConnectorsBasePath comes from the proxy settings and may be either relative or
            // absolute.
            string connectorBasePathApi = javaProxySettings.ConnectorsBasePath;
            // A relative base path is resolved against the application base directory.
            if (!Path.IsPathRooted(connectorBasePathApi))
            {
                // Example: a base of "Connectors" with the application in C:\app becomes
                // C:\app\Connectors.
                connectorBasePathApi = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, connectorBasePathApi);
            }

            // The executable path joins base, connector type name, DirectoryName and FileName in
            // that order, for example C:\app\Connectors\TypeName\Dir\File.
            var jobExecutablePath = Path.Combine(connectorBasePathApi, connectorSettings.ConnectorType.ToString(), connectorSettings.DirectoryName, connectorSettings.FileName);

            // The indexer throws KeyNotFoundException when KeysMapping has no entry for
            // TraverseTargetKey.
            var jobExecutableMethodName = connectorSettings.KeysMapping[connectorSettings.TraverseTargetKey];

            // The temporary folder sits beside the executable under FolderTmp, the same value that
            // was added above as a job parameter.
            var javaProxyTmpFOlder = Path.Combine(connectorBasePathApi, connectorSettings.ConnectorType.ToString(), connectorSettings.DirectoryName, connectorSettings.FolderTmp);

            if (string.IsNullOrEmpty(javaProxyTmpFOlder))
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.JAVAPROXYSETTINGSNOTFOUND, $"java proxy settings temporary folder is missing for {connectorType}");
            }

            // The executor receives the mapped parameters wrapped as ConnectivityParameters, the
            // method name taken from the traverse target mapping, and the temporary folder.
            var proxy = new JavaProxyExecutor(jobExecutablePath, BuildConnectivityParameter(connectivityParameters), jobExecutableMethodName, javaProxyTmpFOlder);

            // Memory settings are also resolved from the static container at call time.
            var memorySettings = DependencyLocator.Container.Resolve<MemorySettings>();

            // Memory limits are applied only when memory settings resolve to an instance.
            if (memorySettings != null)
            {
                // Max and Min are copied to the executor as plain integers, without any range
                // check or comparison between them.
                int max = memorySettings.Max; 
                proxy.MemoryMax = max;
            }
            if (memorySettings != null)
            {
                int min = memorySettings.Min; 
                proxy.MemoryMin = min;
            }

            // The connector wrapper depends on the configured connectivity type; any other type
            // throws NotSupportedException.
            switch (connectorSettings.ConnectivityType)
            {
                // ConnectivityType from the settings chooses the wrapper class, independently of
                // which connector type was requested.
                case ConnectivityTypeEnum.Database:
                    return new DatabaseJavaProxyConnectivityConnector(proxy, _logger);

                case ConnectivityTypeEnum.Etl:
                    return new EtlJavaProxyConnectivityConnector(proxy, _logger);

                case ConnectivityTypeEnum.Reporting:
                    return new ReportingJavaProxyConnectivityConnector(proxy, _logger);

                default:
                    throw new NotSupportedException($"{connectorSettings.ConnectivityType} not supported");
            }
        }

        #endregion

        #region Power BI

        /// <summary>
        /// Get the Power Bi Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetPowerBiConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get Power Bi connectivity connector");

            // HostingType selects which credential set is read. The provider is passed both to the
            // discovery service and directly to the connector.
            string hostingType = connectivityParameters.GetValueAndDelete("HostingType");
            string server = string.Empty;
            string virtualFolder = string.Empty;
            string tenantId = string.Empty;
            string applicationSecret = string.Empty;
            string applicationId = string.Empty;
            // "On Premise" reads Server and Site; every other hosting type, including a missing
            // one, is treated as cloud and reads the tenant, application id and client secret.
            switch (hostingType)
            {
                // Example: "On Premise" sets OnPremise true and leaves tenant, application id and
                // secret empty. "Cloud" or a missing value leaves ServerName and VirtualFolder
                // empty and decrypts ClientSecret.
                case "On Premise":
                    server = connectivityParameters.GetValueAndDelete("Server");
                    virtualFolder = connectivityParameters.GetValueAndDelete("Site");
                    break;

                default:
                    tenantId = connectivityParameters.GetValueAndDelete("TenantId");
                    applicationSecret = DecryptPassword(connectivityParameters.GetValueAndDelete("ClientSecret"));
                    applicationId = connectivityParameters.GetValueAndDelete("ApplicationId");
                    break;
            }

            // OnPremise uses the same exact comparison as the switch, so it is true only for the
            // text "On Premise".
            var pbiConnectionProvider = new PBIConnectionProvider
            {
                OnPremise = hostingType == "On Premise",
                TenantId = tenantId,
                ApplicationSecret = applicationSecret,
                ApplicationId = applicationId,
                ServerName = server,
                VirtualFolder = virtualFolder,
            };

            IReportingDiscoveryService pbiDiscoveryService = new PBIDiscoveryService(pbiConnectionProvider, _logger);

            // Each connector gets its own new Power Query analyzer instance.
            return new PBIConnectivityConnector(pbiConnectionProvider, pbiDiscoveryService, BuildConnectivityParameter(connectivityParameters), new PowerBI.PBIPowerQueryAnalyzerService(), _logger);
        }

        #endregion

        #region SAP BI

        /// <summary>
        /// Get the SAP Bi Univers Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetSAPBiUniversConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get SAP Bi Univers connectivity connector");

            // Reads Server, PortCMS, PortRESTFull, Authentication, Login and an always-decrypted
            // Password; both ports stay as text.
            string server = connectivityParameters.GetValueAndDelete("Server");
            string portCMS = connectivityParameters.GetValueAndDelete("PortCMS");
            string portRESTFull = connectivityParameters.GetValueAndDelete("PortRESTFull");
            string authentication = connectivityParameters.GetValueAndDelete(nameof(InfostoreProvider.Authentication));
            string login = connectivityParameters.GetValueAndDelete(nameof(InfostoreProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(InfostoreProvider.Password)));

            // InfostoreProvider is filled through property setters. The IDT builder uses the same
            // shape, and the Document builder uses it without PortCms.
            var infostoreProvider = new InfostoreProvider(_logger)
            {
                ServerName = server,
                PortCms = portCMS,
                PortRestFull = portRESTFull,
                Login = login,
                Password = password,
                Authentication = authentication
            };

            // The Univers discovery service gets only the provider, with no logger or parser.
            var sapBIUniversDiscoveryService = new SAPBIUniversDiscoveryService(infostoreProvider);

            return new SapBiUniversConnectivityConnector(sapBIUniversDiscoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Get the SAP Bi Idt Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetSAPBiIdtConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get SAP Bi Idt connectivity connector");

            // Reads the same keys as the Univers builder.
            string server = connectivityParameters.GetValueAndDelete("Server");
            string portCMS = connectivityParameters.GetValueAndDelete("PortCMS");
            string portRESTFull = connectivityParameters.GetValueAndDelete("PortRESTFull");
            string authentication = connectivityParameters.GetValueAndDelete(nameof(InfostoreProvider.Authentication));
            string login = connectivityParameters.GetValueAndDelete(nameof(InfostoreProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(InfostoreProvider.Password)));

            var infostoreProvider = new InfostoreProvider(_logger)
            {
                ServerName = server,
                PortCms = portCMS,
                PortRestFull = portRESTFull,
                Login = login,
                Password = password,
                Authentication = authentication
            };

            // Unlike the Univers builder, the IDT discovery service also receives the logger and
            // the SQL parser service.
            var sapBIIdtDiscoveryService = new SapBiIdtDiscoveryService(infostoreProvider, _logger, _sqlParserService);

            return new SapBiIdtConnectivityConnector(sapBIIdtDiscoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Get the SAP Bi Document Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetSAPBiDocumentConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get SAP Bi Document connectivity connector");

            // Starts true so that the first call, when no service is cached yet, always creates
            // one.
            bool needUpdateAPIParameters = true;
            // No PortCMS key is read here, so if one is supplied it stays among the leftover
            // parameters.
            string server = connectivityParameters.GetValueAndDelete("Server");
            string portRESTFull = connectivityParameters.GetValueAndDelete("PortRESTFull");
            string authentication = connectivityParameters.GetValueAndDelete(nameof(InfostoreProvider.Authentication));
            string login = connectivityParameters.GetValueAndDelete(nameof(InfostoreProvider.Login));
            string password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(InfostoreProvider.Password)));

            var infostoreProvider = new InfostoreProvider(_logger)
            {
                ServerName = server,
                PortRestFull = portRESTFull,
                Login = login,
                Password = password,
                Authentication = authentication
            };

            // The cached discovery service is static, so it is shared by every ConnectorFactory
            // instance; it is reused only when login, decrypted password, server, REST port and
            // authentication all match the previous call, otherwise a new one replaces it.
            if (_sapBIDocumentDiscoveryService != null)
            {
                // Example: a second call that differs only in Authentication makes this true, and
                // a fresh service is built. The comparison uses decrypted passwords, so two
                // different cipher texts of the same secret still match.
                needUpdateAPIParameters = (!(_sapBIDocumentDiscoveryService.Login == login) ||
                    !(_sapBIDocumentDiscoveryService.Password == password) ||
                    !(_sapBIDocumentDiscoveryService.ServerName == server) ||
                    !(_sapBIDocumentDiscoveryService.PortRestFull == portRESTFull) ||
                    !(_sapBIDocumentDiscoveryService.Authentication == authentication));
            }

            if (needUpdateAPIParameters)
            {
                // The infostore provider built above is used only on this branch; when the cache
                // is reused, that provider is simply discarded.
                _sapBIDocumentDiscoveryService = new SAPBIDocumentDiscoveryService(infostoreProvider, _logger, null);
            }
            else
            {
                // When the cached service is reused, only its logger is swapped so that this
                // call's logger (possibly set through SetContext) receives its output.
                _sapBIDocumentDiscoveryService.UpdateLogger(_logger);
            }
            // The connector wraps whatever service the static field holds at this point, new or
            // reused.
            return new SAPBIDocumentConnectivityConnector(_sapBIDocumentDiscoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }
        #endregion

        #region Talend

        /// <summary>
        /// Get the Talend Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetTalendConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get Talend connectivity connector");

            // Path is read through the TalendSettings property name; the Stambia builder reads its
            // path through the same name.
            string path = connectivityParameters.GetValueAndDelete(nameof(TalendSettings.Path));
            string project = string.Empty;

            // When Project is present it replaces Path entirely as the location handed to the path
            // provider.
            if (connectivityParameters.ContainsKey("Project"))
            {
                project = connectivityParameters.GetValueAndDelete("Project");
                path = project;
            }
            // The path provider receives either Path or, when Project was given, the project
            // value.
            var talendPathProvider = new TalendPathProvider(path, _logger);

            IEtlDiscoveryService discoveryService = new TalendDiscoveryService(talendPathProvider, _logger);
            return new TalendConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region SSIS

        /// <summary>
        /// Get the SSIS Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetSSISConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get SSIS connectivity connector");

            // Path is read by literal name. The resolved path and optional PropertiesPath go
            // straight to the discovery service, with no path provider in between.
            string path = connectivityParameters.GetValueAndDelete("Path");
            string project = string.Empty;

            // Same precedence as Talend: a Project value overrides Path.
            if (connectivityParameters.ContainsKey("Project"))
            {
                project = connectivityParameters.GetValueAndDelete("Project");
                path = project;
            }
            // PropertiesPath is optional and defaults to empty.
            String propertiesPath = string.Empty;
            if (connectivityParameters.ContainsKey("PropertiesPath"))
            {
                propertiesPath = connectivityParameters.GetValueAndDelete("PropertiesPath");
            }
            // The SSIS discovery service gets no logger; only the connector receives one.
            IEtlDiscoveryService discoveryService = new SSIS.SSISDiscoveryService(path, propertiesPath);
            return new SSISConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region SSRS

        /// <summary>
        /// Get the SSRS Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetQlikSenseConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            // Builds a Qlik Sense connector from ServerName and an always-decrypted ApiKey, both
            // set through property initializers.
            _logger.Debug("Get Qlik Sense connectivity connector");

            var provider = new QlikSenseConnectionProvider
            {
                ServerName = connectivityParameters.GetValueAndDelete(nameof(QlikSenseConnectionProvider.ServerName)),
                ApiKey = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(QlikSenseConnectionProvider.ApiKey)))
            };
            // The discovery service also receives the SQL parser service held by this factory.
            var discoveryService = new QlikSenseDiscoveryService(provider, _logger, _sqlParserService);
            return new QlikSenseConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        /// <summary>
        /// Builds an SSRS connector over a SQL Server connection, reading credentials the same way
        /// GetSqlDiscoveryService does.
        /// </summary>
        private IConnectivityConnector GetSSRSConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get SSRS connectivity connector");

            // Instance and Authentication are read by literal names here, rather than through
            // nameof as in the SQL Server helper.
            string instance = connectivityParameters.GetValueAndDelete("Instance");
            SqlAuthenticationMethod authentication = ConverterAuthentication(connectivityParameters.GetValueAndDelete("Authentication"));

            string login = string.Empty;
            string password = string.Empty;
            if (authentication != SqlAuthenticationMethod.NotSpecified)
            {
                login = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Login));
                password = connectivityParameters.GetValueAndDelete(nameof(SqlServerConnectionProvider.Password));
                if (!string.IsNullOrEmpty(password))
                {
                    password = DecryptPassword(password);
                }
            }

            string databaseName = string.Empty;
            if (connectivityParameters.ContainsKey("DatabaseName"))
            {
                databaseName = connectivityParameters.GetValueAndDelete("DatabaseName");
            }

            // As in the SQL Server helper, no encryption flag is passed, and DatabaseName is empty
            // when the key is absent.
            SqlServerConnectionProvider sqlConnectionProvider = new SqlServerConnectionProvider(instance, login, password, authentication, databaseName, _logger);
            var ssrsDiscoveryService = new SSRSDiscoveryService(sqlConnectionProvider, _logger, null);
            return new SSRSConnectivityConnector(ssrsDiscoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region Stambia

        /// <summary>
        /// Get the Stambia Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetStambiaConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get Stambia connectivity connector");

            // Only Path is read; every other key becomes a connector parameter.
            var path = connectivityParameters.GetValueAndDelete(nameof(TalendSettings.Path));

            var stambiaPathProvider = new StambiaPathProvider(path, _logger);

            IEtlDiscoveryService discoveryService = new StambiaDiscoveryService(stambiaPathProvider, _logger);
            return new StambiaConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region DataBricks

        /// <summary>
        /// Get the DataBricks Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetDatabricksConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get Databricks connectivity connector");

            // Reads Url, ClientId and an always-decrypted ClientSecret.
            string url = connectivityParameters.GetValueAndDelete(nameof(DataBricksProvider.Url));
            string clientId = connectivityParameters.GetValueAndDelete(nameof(DataBricksProvider.ClientId));
            string clientSecret = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(DataBricksProvider.ClientSecret)));


            // The provider takes url, client id and secret with no logger; the discovery service
            // and connector receive one.
            var databriksProvider = new DataBricksProvider(url, clientId, clientSecret);
            var databricksDiscoverService = new DataBricksDiscoverService(databriksProvider, _logger);
            return new DataBricksConnectivityConnector(databricksDiscoverService, BuildConnectivityParameter(connectivityParameters), _logger);
        }
        #endregion

        #region Dbt

        /// <summary>
        /// Get the dbt Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetDbtConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get dbt connectivity connector");

            // Only Path is read, through the DbtSettings property name; everything else is passed
            // on as a parameter.
            var path = connectivityParameters.GetValueAndDelete(nameof(DbtSettings.Path));

            var dbtProvider = new DbtProvider(path, _logger);

            IEtlDiscoveryService discoveryService = new DbtDiscoveryService(dbtProvider, _logger);
            return new DbtConnectivityConnector(discoveryService, BuildConnectivityParameter(connectivityParameters), _logger);
        }

        #endregion

        #region Tableau

        /// <summary>
        /// Get the Tableau Connectivity connector
        /// </summary>
        /// <param name="connectivityParameters">The connectivity parameters</param>
        /// <returns>Instance of the connector</returns>
        private IConnectivityConnector GetTableauConnectivityConnector(Dictionary<string, string> connectivityParameters)
        {
            _logger.Debug("Get tableau connectivity connector");

            // Reads Server, AuthenticationTypeTableau, Login, an always-decrypted Password,
            // Address and Version.
            var server = connectivityParameters.GetValueAndDelete(nameof(TableauSettings.Server));
            // Authentication type is read with the extra false argument, unlike the other keys
            // here.
            var authenticationTableau = connectivityParameters.GetValueAndDelete(nameof(TableauSettings.AuthenticationTypeTableau), false);
            string password = String.Empty;
            var login = connectivityParameters.GetValueAndDelete(nameof(TableauSettings.Login));
            // The empty initial value is overwritten straight away, so password always ends up as
            // the decrypted Password value.
            password = DecryptPassword(connectivityParameters.GetValueAndDelete(nameof(TableauSettings.Password)));
            var address = connectivityParameters.GetValueAndDelete(nameof(TableauSettings.Address));
            var version = connectivityParameters.GetValueAndDelete(nameof(TableauSettings.Version));
            // The arguments are server, address, login, password, version and authentication type;
            // no logger is passed.
            var tableauConnectionProvider = new TableauConnectionProvider(server, address, login, password, version, authenticationTableau);
            // Temporary files go to a Temp folder next to the executing assembly.
            string pathLocation = Assembly.GetExecutingAssembly().Location;
            string parentDirectory = Path.GetDirectoryName(pathLocation);
            string folderProject = Path.Combine(parentDirectory, "Temp");
            tableauConnectionProvider.Pathtemp = folderProject;
            // Unlike every other builder, the Tableau connector gets no discovery service, no
            // logger and no leftover parameters, so any key not read above is dropped.
            return new TableauConnectivityConnector(tableauConnectionProvider);
        }

        #endregion

        /// <summary>
        /// Convert key value dictionary to connectivity parameters
        /// </summary>
        /// <param name="connectivityParameters">The dictionary source</param>
        /// <remarks>This method is useful to manage connectivity parameters without the factory</remarks>
        /// <returns>The connectivity parameters</returns>
        private ConnectivityParameters BuildConnectivityParameter(Dictionary<string, string> connectivityParameters)
        {
            // Called once per builder, on the same dictionary that builder has been taking keys
            // out of.
            var copiedConnectivityParameters = new ConnectivityParameters();

            // Select is lazy, so Parameters enumerates the dictionary each time it is read; any
            // key still removed or added on that same dictionary afterwards changes what the
            // connector sees.
            copiedConnectivityParameters.Parameters = connectivityParameters.Select(c => new ConnectivityParameter
            {
                Key = c.Key,
                Value = c.Value
            });
            return copiedConnectivityParameters;
        }

        /// <summary>
        /// Decrypt a cipher password
        /// </summary>
        /// <param name="cipherPassword">The password to decrypt</param>
        /// <returns>The password decrypted</returns>
        private string DecryptPassword(string cipherPassword)
        {
            try
            {
                // Logged at Trace level, without the cipher text or the decrypted result.
                _logger.Trace("Decrypting the password");
                // Every connector secret is decrypted with the same connector salt and key.
                return _rijndaelCryptographyService.DecryptString(cipherPassword, Cryptography.ConnectorSalt(), Cryptography.ConnectorKey());
            }
            catch (Exception ex)
            {
                // The same fixed message is used for every failure, whether the cipher text is
                // null or malformed or the cryptography service is missing.
                string message = "Impossible to decrypt password";
                _logger.Warn(ex, message);
                // The original exception is kept only in the log.
                throw new Exception(message);
            }
        }
    }
}
