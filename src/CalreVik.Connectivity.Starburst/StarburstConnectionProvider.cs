/*
 * Builds ODBC connections to a Starburst cluster from the cluster, user and password held on the
 * provider. Each GetConnection call logs, assembles a fresh connection string from the current
 * property values and wraps it in a new OdbcConnection. The driver name, port 443, password
 * authentication and SSL are fixed in the string, and only the server and credentials vary.
 */
using CalreVik.Connectivity.Core;
using NLog;
using System.Data.Common;
using System.Data.Odbc;
using ILogger = NLog.ILogger;

namespace CalreVik.Connectivity.Startburst
{
    public class StarburstConnectionProvider : IConnectionProvider<DbConnection>
    {
        const string DriverName = "Starburst ODBC Driver";

        private readonly ILogger _logger;
        public string Cluster { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string Catalog { get; set; }

        public StarburstConnectionProvider(string cluster, string user, string password, string catalog = null, ILogger logger = null)
        {
            Cluster = cluster;
            Password = password;
            User = user;
            Catalog = catalog;
            // With no logger supplied, NLog's logger for this class is used, so _logger is never
            // null afterwards.
            _logger = logger ?? LogManager.GetCurrentClassLogger();

        }

        /// <summary>
        /// The string is rebuilt on every call, so Cluster, User or Password set after construction
        /// apply to the next connection.
        /// </summary>
        private string CreateConnectionString()
        {
            OdbcConnectionStringBuilder csBuilder = new OdbcConnectionStringBuilder();

            csBuilder["Driver"] = DriverName;
            csBuilder["Server"] = Cluster;
            csBuilder["Port"] = 443;
            csBuilder["AuthenticationType"] = "Password";
            csBuilder["UID"] = User;
            csBuilder["PWD"] = Password;
            csBuilder["SSL"] = 1;

            return csBuilder.ConnectionString;
        }

        public DbConnection GetConnection()
        {
            _logger.Info("Create connection to Starburst");
            // A new, unopened connection is returned on each call; the caller opens and disposes
            // it.
            return new OdbcConnection(CreateConnectionString());
        }

        public void SetSchema(string schema)
        {
            Catalog = schema;
            _logger.Info("Schema set to: " + Catalog);
        }

    }
}
