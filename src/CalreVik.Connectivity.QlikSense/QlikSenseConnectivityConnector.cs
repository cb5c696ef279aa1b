/*
 * Connects the reporting framework to Qlik Sense through the injected discovery service. Discover
 * and ReportingTraverse cast it to QlikSenseDiscoveryService, so any other service type throws
 * InvalidCastException. Both open the connection before querying, then log and rethrow any error.
 * ExtendDiscover always throws NotImplementedException.
 */
using Kendo.Mvc.Extensions;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;


namespace CalreVik.Connectivity.QlikSense
{
    public class QlikSenseConnectivityConnector : ReportingConnectorBase
    {
        public QlikSenseConnectivityConnector(IReportingDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger) : base(discoveryService, parameters, logger)
        {
        }

        public override IConnectionResult TestConnection()
        {
            return DiscoveryService.TestConnection();
        }

        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            throw new NotImplementedException();
        }

        public override ICartographyResult Discover()
        {
            try
            {
                DiscoveryService.OpenConnection();
                return ((QlikSenseDiscoveryService)DiscoveryService).GenerateCartographyElement();
            }
            catch (Exception ex)
            {
                // The rethrow keeps the original stack trace after the trace-level log.
                Logger.Trace("Error while attempting to Discover elements :" + ex.Message);
                throw;
            }
        }

        protected override ICartographyResult ReportingTraverse(string spaceId)
        {
            try 
            {
                CartographyResult result = new CartographyResult();
                var discoveryService = (QlikSenseDiscoveryService)DiscoveryService;
                discoveryService.OpenConnection();
                Logger.Debug("Sart to get the space with id " + spaceId + " and transform to document metadata");
                // An unknown or inaccessible space id yields an empty result rather than an error.
                CalreVik.Connectivity.QlikSense.Model.Space space = discoveryService.GetAccessibleSpaces().FirstOrDefault(w => w.Id == spaceId);
                if (space != null)
                {
                    var apps = discoveryService.TraverseApps(space);
                    // Every element returned by TraverseApps for the space is added to the result.
                    result.CartographyElements.AddRange(apps);
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.Debug(e.Message, "An exception occurred during the reporting traverse");
                throw;
            }
        }
    }
}
