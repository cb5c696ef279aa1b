/*
 * Adapts the reporting connector base to the server's discovery service. Discover and
 * ReportingTraverse open the connection, delegate to the service cast to StrategyDiscoveryService,
 * and close the connection in finally whatever the outcome. TestConnection hands over directly.
 * Every entry point logs a failure with its stack trace and rethrows it unchanged.
 */
using System;
using System.Linq;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using NLog;

namespace CalreVik.Connectivity.Strategy
{
    /// <summary>
    /// Connector for a Strategy server: Discover lists the projects with their folders, a traverse
    /// of "projectId.folderId" maps the dossiers and reports of that folder.
    /// </summary>
    public class StrategyConnectivityConnector : ReportingConnectorBase
    {
        public StrategyConnectivityConnector(IReportingDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger) : base(discoveryService, parameters, logger)
        {
        }

        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from Strategy");
                DiscoveryService.OpenConnection();
                // The cast requires the injected service to be a StrategyDiscoveryService. Any
                // other type throws InvalidCastException, which is logged and rethrown like other
                // errors.
                var result = ((StrategyDiscoveryService)DiscoveryService).GenerateDiscoverElement();
                Logger.Info("End of data processing from Strategy.");
                return result;
            }
            catch (Exception error)
            {
                Logger.Error(error.Message + " " + error.StackTrace);
                throw;
            }
            finally
            {
                // Runs after success and failure alike, including when OpenConnection itself
                // threw.
                DiscoveryService.CloseConnection();
            }
        }

        /// <summary>
        /// Extended discovery adds nothing for this connector and returns an empty result.
        /// </summary>
        public override ICartographyResult ExtendDiscover(string identifiant) => new CartographyResult();

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from Strategy");
                // Opening and closing are left to the discovery service's own TestConnection.
                return DiscoveryService.TestConnection();
            }
            catch (Exception error)
            {
                Logger.Error(error.Message + " " + error.StackTrace);
                throw;
            }
        }

        protected override ICartographyResult ReportingTraverse(string uidElement)
        {
            try
            {
                Logger.Info("Processing data from Strategy");
                DiscoveryService.OpenConnection();
                // The first segment is the project id and the last is the folder id, so "P1.F7"
                // and "P1.X.F7" both give P1 and F7. A uid without a dot passes the same value
                // twice.
                var parts = uidElement.Split('.');
                var result = ((StrategyDiscoveryService)DiscoveryService).GenerateCartographyElement(parts[0], parts.Last());
                Logger.Info("End of data processing from Strategy");
                return result;
            }
            catch (Exception error)
            {
                Logger.Error(error.Message + " " + error.StackTrace);
                throw;
            }
            finally
            {
                DiscoveryService.CloseConnection();
            }
        }
    }
}
