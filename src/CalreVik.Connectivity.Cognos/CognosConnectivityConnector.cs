/*
 * Bridges the reporting framework to Cognos by delegating to the injected discovery service, cast
 * to CognosDiscoveryService to reach its Cognos-specific calls. Discover and ReportingTraverse
 * each call CollectData on that service before querying it, passing false and true respectively.
 * Discover returns every repository as a top-level element. ReportingTraverse gathers documents
 * and dashboards from one repository and all of its nested repositories, then adds semantic layers
 * and extra elements. TestConnection turns failures into a result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.Extensions;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using NLog;

namespace CalreVik.Connectivity.Cognos
{
    public class CognosConnectivityConnector : ReportingConnectorBase
    {
        /// <summary>
        /// When no logger is passed, the class's static NLog logger is handed to the base class.
        /// </summary>
        public CognosConnectivityConnector(IReportingDiscoveryService discoveryService, ConnectivityParameters parameters,
            ILogger logger = null) :
            base(discoveryService, parameters, logger ?? _logger)
        {
        }
        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        public override ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from Cognos");
                 CartographyResult cartographyResult =
                    new CartographyResult();
                // The cast throws InvalidCastException if another service type was injected; the
                // catch below logs it and rethrows.
                var dService = (CognosDiscoveryService)DiscoveryService;
                dService.CollectData(false);
                
                List<RepositoryElement> repositories = DiscoveryService.GetRepositories().ToList();
                
                foreach (var repository in repositories)
                {
                    cartographyResult.AddElement(repository);
                }

                Logger.Info("End of data processing from Cognos.");
                
                return cartographyResult;
            }
            catch (Exception ex)
            {
                Logger.Error(ex,"Error during Cognos discovery");
                // A bare throw keeps the original stack trace for callers.
                throw;
            }
        }

        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            Logger.Info($"Processing extended discovery from Cognos for '{identifiant}'");
      
            return new CartographyResult();
        }

        protected override ICartographyResult ReportingTraverse(string uidElement)
        {
            Logger.Info($"Processing traverse from Cognos for '{uidElement}'");
            CartographyResult cartographyResult = new CartographyResult();
            try
            {
                var dService = (CognosDiscoveryService)DiscoveryService;
                dService.CollectData(true);
                // If this lookup returns null, the nested-repository loop below throws and the
                // catch rethrows.
                var repository = DiscoveryService.GetRepository(uidElement);

                List<DocumentElement> documents = DiscoveryService.GetDocuments(uidElement).ToList();
                List<DashboardElement> dashboards = dService.GetDashboards(uidElement).ToList();

                // SelectRecursive flattens children at every depth. For a repository A containing
                // B, which contains C, A's items come from the two calls above and B's and C's
                // from this loop.
                foreach (var rep in repository.Repositories.SelectRecursive(r => r.Repositories))
                {
                    documents.AddRange(DiscoveryService.GetDocuments(rep.Uid));
                    dashboards.AddRange(dService.GetDashboards(rep.Uid));
                }

                List<SemanticLayerElement> semanticLayers = dService.GetSemanticLayers();
                var additionalElements = dService.GetAdditionnalCartographyElement();

                // Elements are appended in this order: additional elements, semantic layers,
                // documents, dashboards.
                cartographyResult.CartographyElements.AddRange(additionalElements);
                cartographyResult.CartographyElements.AddRange(semanticLayers);
                cartographyResult.CartographyElements.AddRange(documents);
                cartographyResult.CartographyElements.AddRange(dashboards);

                Logger.Info("End of traverse processing from Cognos.");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error during Cognos traverse");
                throw;
            }

            // Returned only when the try block completes, since every exception is rethrown.
            return cartographyResult;
        }

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info($"Processing test connection from Cognos");
                return DiscoveryService.TestConnection();
            }
            catch (Exception e)
            {
                Logger.Error(e,"Error testing Cognos connection");
                // The exception is not propagated; callers get IsConnectionOk false with the
                // exception message and a message key.
                return new ConnectionResult()
                {
                    IsConnectionOk = false,
                    ReturnMessages = new List<GlobalConnectivityMessage>()
                    {
                        new GlobalConnectivityMessage()
                        {
                            ComplementMessage = e.Message,
                            ScheduleMessageKey = "LoggingConnectivityError"
                        }
                    }
                };
            }
        }
    }
}
