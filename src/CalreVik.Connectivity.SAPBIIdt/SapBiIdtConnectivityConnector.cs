/*
 * Connector entry point for the IDT semantic layer source. It tests the connection, lists
 * repositories and analyses one semantic layer on request, all through the discovery service
 * handed to the base class. ReportingTraverse also turns certain warnings on the semantic layer
 * into global error messages on the result.
 */
using System;
using CalreVik.Connectivity.Core.Cartography.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Connectivity.Models.Connection;
using CalreVik.Connectivity.Models.Parameter;

namespace CalreVik.Connectivity.SAPBIIdt
{
    public class SapBiIdtConnectivityConnector : ReportingConnectorBase
    {
        public SapBiIdtConnectivityConnector(IReportingDiscoveryService discoveryService, ConnectivityParameters parameters, NLog.ILogger logger) : base(discoveryService, parameters, logger)
        {
        }

        /// <summary>
        /// Logs any exception together with its stack trace and rethrows it unchanged.
        /// </summary>
        public override IConnectionResult TestConnection()
        {
            try
            {
                Logger.Info("Processing test connection from SAP BI Idt");
                return DiscoveryService.TestConnection();
            }
            catch (Exception exception)
            {
                Logger.Error(exception.Message + " " + exception.StackTrace);
                throw;
            }
        }

        public override ICartographyResult Discover()
        {
            Logger.Info("Processing data from SAP BI Idt");
            var result = new CartographyResult();
            try
            {
                Logger.Debug("Processing Semantic Layer");
                var infostore = new CalreVik.Connectivity.SAPBI.InfostoreProvider(Logger);
                // The cast requires the injected discovery service to be a
                // SapBiIdtDiscoveryService; any other implementation throws InvalidCastException,
                // which the catch below logs and rethrows. Its settings are copied into a separate
                // provider created just for this listing.
                var sapBiIdtDiscoverServices = (SapBiIdtDiscoveryService)DiscoveryService;
                infostore.Login = sapBiIdtDiscoverServices.Login;
                infostore.Password = sapBiIdtDiscoverServices.Password;
                infostore.ServerName = sapBiIdtDiscoverServices.ServerName;
                infostore.PortCms = sapBiIdtDiscoverServices.PortCms;
                infostore.PortRestFull = sapBiIdtDiscoverServices.PortRestFull;
                infostore.Authentication = sapBiIdtDiscoverServices.Authentication;
                Logger.Debug("Connect To Infostore");
                infostore.Connect();

                Logger.Debug("Get Repository SemanticLayer");
                foreach (var repository in infostore.GetRepositorySemanticLayer())
                {
                    result.AddElement(repository);
                }

                Logger.Info("End of data processing from SAP BI Idt.");
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug("Result found : " + result.BuildTextSummary());
                }

                infostore.Disconnect();
            }
            catch (Exception exception)
            {
                // Failures are logged at Debug level and rethrown, so the caller gets the original
                // exception.
                Logger.Debug("Discover : " + exception.Message + " " + exception.StackTrace);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Returns an empty result for any identifier.
        /// </summary>
        public override ICartographyResult ExtendDiscover(string identifiant)
        {
            return new CartographyResult();
        }

        /// <summary>
        /// Fetches one semantic layer by uid through the discovery service and adds it to the
        /// result before scanning its warnings.
        /// </summary>
        protected override ICartographyResult ReportingTraverse(string uidElement)
        {
            Logger.Info("Processing data from SAP BI Idt");
            var result = new CartographyResult();
            Logger.Debug("Processing semantic layer " + uidElement);
            var semanticLayerElement = DiscoveryService.GetSemanticLayer(uidElement);

            result.AddElement(semanticLayerElement);

            foreach (var messages in semanticLayerElement.MessageElements.WarningMessages)
            {
                // Only warnings keyed ProcessingConnectivityError are promoted, each into an
                // InError global message that carries the warning text; other warnings stay on the
                // element only.
                if (messages.Key == "ProcessingConnectivityError")
                {
                    var globalConnectivityMessage = new GlobalConnectivityMessage();
                    globalConnectivityMessage.ComplementMessage = messages.Value;
                    globalConnectivityMessage.ScheduleMessageKey = messages.Key;
                    globalConnectivityMessage.StatusMessage = CalreVik.Contracts.Constants.Scheduler.ScheduleExecutionResultStatusEnum.InError;
                    result.GlobalConnectivityMessages.Add(globalConnectivityMessage);
                }
            }

            Logger.Info("End of data processing from from SAP BI Idt.");
            return result;
        }
    }
}
