/*
 * Builds cartography results for SSRS on top of the discovery service held by the base class.
 * Discover opens the service's connection, collects every element kind and adds all repositories
 * to a new result. ExtendDiscover adds only the repository matching one identifier.
 * ReportingTraverse collects document-related kinds and, for each document of one repository, adds
 * its semantic-layer and extra elements before the document itself. Discover and ReportingTraverse
 * cast DiscoveryService to SSRSDiscoveryService, so they throw InvalidCastException with any other
 * service type.
 */
using CalreVik.Connectivity.Connection;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using NLog;
using System;
using System.Linq;
using System.Net.Http;

namespace CalreVik.Connectivity.SSRS
{
    public class SSRSConnectivityConnector : ReportingConnectorBase
    {
        /// <summary>
        /// Static, so one value is shared by every connector instance and any code that sets it.
        /// </summary>
        public static HttpClient Client { get; set; }

        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        public SSRSConnectivityConnector(IReportingDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger) : base(discoveryService, parameters, logger)
        {
        }

        /// <summary>
        /// Builds a full inventory: a single result holding every repository that the SSRS service
        /// returns after a complete collection.
        /// </summary>
        public override Models.Cartography.Result.ICartographyResult Discover()
        {
            try
            {
                Logger.Info("Processing data from SSRS");
                var retour = new Models.Cartography.Result.CartographyResult();
                DiscoveryService.OpenConnection();
                var ssrsService = ((SSRSDiscoveryService)DiscoveryService);
                // CollectData must run before GetRepositories, since the repositories are read
                // from what was collected here.
                ssrsService.CollectData(Models.Cartography.Elements.Databases.DatabaseElementsEnum.All);
                var ssrsRepositories = ssrsService.GetRepositories().ToList();
                foreach (var element in ssrsRepositories)
                {
                    retour.AddElement(element);
                }
                Logger.Info("End of data processing from SSRS.");
                return retour;
            }
            catch (Exception error)
            {
                // Message and stack trace go into one log line, and the bare throw below keeps the
                // original stack for callers.
                Logger.Error(error.Message + " " + error.StackTrace);
                throw;
            }
        }

        public override Models.Cartography.Result.ICartographyResult ExtendDiscover(string identifiant)
        {
            Logger.Info("Processing data from SAPBIDocument ExtendDiscover");
            var retour = new Models.Cartography.Result.CartographyResult();
            Logger.Debug("Processing reporting");
            DiscoveryService.OpenConnection();
            // This path does not cast DiscoveryService, so it works with any
            // IReportingDiscoveryService and skips a collection step.
            var repositoryElement = DiscoveryService.GetRepository(identifiant);
            retour.AddElement(repositoryElement);
            Logger.Info("End of data processing from SAPBIDocument ExtendDiscover.");
            return retour;
        }

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from SSRS");
                var ssrsService = DiscoveryService;
                // Delegates directly to the service without calling OpenConnection first, unlike
                // the discovery methods.
                return ssrsService.TestConnection();
            }
            catch (Exception error)
            {
                Logger.Error(error.Message + " " + error.StackTrace);
                throw;
            }
        }
        protected override Models.Cartography.Result.ICartographyResult ReportingTraverse(string uidElement)
        {
            try
            {
                Logger.Info("Processing data from SSRS");
                var retour = new Models.Cartography.Result.CartographyResult();
                DiscoveryService.OpenConnection();
                var ssrsService = ((SSRSDiscoveryService)DiscoveryService);
                // The document kinds are OR-ed into one flags value, so a single CollectData call
                // gathers all five at once.
                ssrsService.CollectData(Models.Cartography.Elements.Databases.DatabaseElementsEnum.Document | Models.Cartography.Elements.Databases.DatabaseElementsEnum.DocumentContent | Models.Cartography.Elements.Databases.DatabaseElementsEnum.DocumentTotalField | Models.Cartography.Elements.Databases.DatabaseElementsEnum.DocumentObject | Models.Cartography.Elements.Databases.DatabaseElementsEnum.DocumentVariable);
                var ssrsRepository = ssrsService.GetRepository(uidElement);
                foreach (var report in ssrsRepository.Documents)
                {
                    // Each document's related elements are added to the result before the document
                    // itself.
                    foreach (var element in ((SSRSDiscoveryService)DiscoveryService).GetSemanticLayerAndMoreDocumentInformation(report))
                    {
                        retour.AddElement(element);
                    }
                    retour.AddElement(report);
                }
                Logger.Info("End of data processing from from SSRS");
                return retour;
            }
            catch (Exception error)
            {
                // The exception is logged at Debug level here, not Error, and is then rethrown
                // unchanged.
                Logger.Debug(error.Message, "An exception occurred during the reporting traverse");
                throw;
            }
        }
    }
}
