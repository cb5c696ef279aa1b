using CalreVik.Connectivity.MySQLCompatibility;
using NLog;

namespace CalreVik.Connectivity.MySQL
{
    /// <summary>
    /// MySQL discovery reuses the MySQL-compatible logic unchanged under the "MySQL" label.
    /// </summary>
    public class MySqlDiscoveryService : MySqlCompatibilityDiscoveryService
    {
        public MySqlDiscoveryService(MySqlCompatibilityConnectionProvider dbConnectionProvider, ILogger logger = null)
            : base(dbConnectionProvider, "MySQL", logger)
        {
        }
    }
}
