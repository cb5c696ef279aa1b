/*
 * Exposes the flow-table source to the cartography pipeline by forwarding each request to its
 * discovery service and wrapping the returned elements in a CartographyResult. Discover and
 * ExtendDiscover cast the injected service to FlowTableDiscoveryService, so any other
 * implementation throws InvalidCastException there, while TestConnection and EtlTraverse use only
 * base members. Every method logs its start, and on failure logs the message and stack trace
 * before rethrowing the original exception.
 */
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;

using NLog;

namespace CalreVik.Connecticity.FlowTable
{
    public class FlowTableConnectinityConnector : EtlConnectivityConnectorBase
    {
        public FlowTableConnectinityConnector(IEtlDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger = null) : base(discoveryService, parameters, logger)
        {
        }

        /// <summary>
        /// Lists the databases visible to the wrapped database discovery, one result element per
        /// database.
        /// </summary>
        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from flow table");
                CartographyResult result = new();
                foreach (var database in ((FlowTableDiscoveryService)DiscoveryService).GetDatabases())
                {
                    result.AddElement(database);
                }
                Logger.Info("End of data processing from flow table");
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Drills one level down from a Discover result: a database name yields its tables and
        /// views, a dotted name yields sample rows.
        /// </summary>
        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            try
            {
                Logger.Info("Processing data from flow table");
                CartographyResult result = new();

                // Any dot routes to the preview, so "Sales.dbo.Orders" gives rows while "Sales"
                // gives tables; a dotted name without exactly three parts produces an empty result
                // rather than an error.
                if (identifiant.Contains('.'))
                {
                    foreach (var row in ((FlowTableDiscoveryService)DiscoveryService).GetPreviewTable(identifiant))
                    {
                        result.AddElement(row);
                    }
                }
                else
                {
                    foreach (var table in ((FlowTableDiscoveryService)DiscoveryService).GetTables(identifiant))
                    {
                        result.AddElement(table);
                    }
                }

                Logger.Info("End of data processing from flow table");
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from flow table");
                return DiscoveryService.TestConnection();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// The parameter carries the JSON flow-table model; the result holds a single project whose
        /// transformations come from the flow table's rows.
        /// </summary>
        protected override ICartographyResult EtlTraverse(string flowTableModel)
        {
            try
            {
                Logger.Info("Processing data from flow table");
                CartographyResult result = new();

                ProjectElement project = DiscoveryService.GetProject(flowTableModel);
                result.AddElement(project);

                Logger.Info("End of data processing from flow table");
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                throw;
            }
        }
    }
}
