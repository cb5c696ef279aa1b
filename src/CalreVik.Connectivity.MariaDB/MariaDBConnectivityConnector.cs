/*
 * Adds no behaviour of its own: a MariaDB server is read entirely through the MySQL-compatible
 * base connector, which receives the discovery service, the parameters and the optional logger
 * unchanged.
 */
using CalreVik.Connectivity.Core.Cartography.Database;
using CalreVik.Connectivity.Models.Parameter;
using CalreVik.Connectivity.MySQLCompatibility;
using NLog;

namespace CalreVik.Connectivity.MariaDB
{
    public class MariaDBConnectivityConnector : MySqlCompatibilityConnectivityConnector
    {
        public MariaDBConnectivityConnector(IDatabaseDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger = null)
            : base(discoveryService, parameters, logger)
        {
        }
    }
}
