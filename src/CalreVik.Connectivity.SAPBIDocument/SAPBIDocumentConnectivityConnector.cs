/*
 * Adapts a reporting discovery service to the cartography connector contract. Discover,
 * ExtendDiscover and ReportingTraverse each open the service's connection, pull repository or
 * document elements from it and add them to a new CartographyResult. Discover collects every
 * repository the service returns, ExtendDiscover one repository by identifier, and
 * ReportingTraverse the documents under one repository uid. TestConnection delegates to the
 * service, logging and rethrowing any exception. The connector keeps no state of its own beyond
 * what the base class exposes.
 */
using NLog;
using CalreVik.Connectivity.Core.Cartography;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;
using System;
using System.Collections.Generic;

namespace CalreVik.Connectivity.SAPBIDocument
{
    public class SAPBIDocumentConnectivityConnector : ReportingConnectorBase
    {
        /// <summary>
        /// Hands the service, parameters and logger to the base class, which exposes the
        /// DiscoveryService and Logger used below.
        /// </summary>
        public SAPBIDocumentConnectivityConnector(IReportingDiscoveryService discoveryService, ConnectivityParameters parameters, ILogger logger) : base(discoveryService, parameters, logger)
        {
        }

        public override ICartographyResult Discover()
        {
            Logger.Info("Processing data from SAPBIDocument");
            var result = new CartographyResult();
            Logger.Debug("Processing reporting");

            // Opened before querying, so the repository read runs against a connected provider.
            DiscoveryService.OpenConnection();
            foreach (var repository in DiscoveryService.GetRepositories())
            {
                // With SAPBIDocumentDiscoveryService, GetRepositories yields one repository, so
                // this loop adds exactly one element.
                result.AddElement(repository);
            }
            Logger.Info("End of data processing from SAPBIDocument.");
            return result;
        }

        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            Logger.Info("Processing data from SAPBIDocument ExtendDiscover");
            var result = new CartographyResult();
            Logger.Debug("Processing reporting");

            DiscoveryService.OpenConnection();
            // Only the repository matching identifiant is added, as returned, with no null check
            // before AddElement.
            RepositoryElement repository = DiscoveryService.GetRepository(identifiant);
            result.AddElement(repository);
            Logger.Info("End of data processing from SAPBIDocument ExtendDiscover.");
            return result;
        }

        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from SAPBIDocument");
                // With SAPBIDocumentDiscoveryService, connect failures come back inside the
                // returned result rather than as exceptions.
                return DiscoveryService.TestConnection();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + " " + ex.StackTrace);
                // A bare throw rethrows with the original stack trace intact after logging.
                throw;
            }
        }

        protected override ICartographyResult ReportingTraverse(string uidElement)
        {
            Logger.Info("Processing data from SAPBIDocument");
            var result = new CartographyResult();

            DiscoveryService.OpenConnection();
            // uidElement is the repository uid; the service forwards it to the provider together
            // with the flag true.
            IEnumerable<DocumentElement> documents = DiscoveryService.GetDocuments(uidElement);
            Logger.Debug("Processing database " + uidElement);
            foreach (DocumentElement document in documents)
            {
                result.AddElement(document);
            }
            Logger.Info("End of data processing from SAPBIDocument.");
            return result;
        }
    }
}
