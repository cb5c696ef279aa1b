/*
 * Adapts the MySQL-compatible discovery service to MariaDB by passing the base constructor the
 * label "MariaDB" along with the connection provider.
 */
using CalreVik.Connectivity.Models;
using NLog;
using CalreVik.Connectivity.MySQLCompatibility;

namespace CalreVik.Connectivity.MariaDB
{
    public class MariaDBDiscoveryService : MySqlCompatibilityDiscoveryService
    {
        /// <summary>
        /// The logger is optional and is handed to the base unchanged, even when null.
        /// </summary>
        public MariaDBDiscoveryService(MySqlCompatibilityConnectionProvider dbConnectionProvider, ILogger logger = null)
            : base(dbConnectionProvider, "MariaDB", logger)
        {
        }
    }
}
