/*
 * Builds a cartography result for one reporting element by fetching its semantic layer from the
 * discovery service and turning certain warnings into error-status global messages. Exceptions are
 * caught and recorded as a message rather than thrown, so callers always receive a result.
 */
using Microsoft.VisualBasic.CompilerServices;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Contracts.Constants.Scheduler;
using System;

namespace CalreVik.Connectivity.SAPBIUnivers
{
    public class SAPBIUniversConnectivityConnector
    {
        private SAPBIUniversDiscoveryService _discoveryService;

        public SAPBIUniversConnectivityConnector(SAPBIUniversDiscoveryService discoveryService)
        {
            _discoveryService = discoveryService;
        }

        public ICartographyResult ReportingTraverse(string uidElement)
        {
            var result = new CartographyResult(); // valeur par défaut
            try
            {
                var semanticLayer = _discoveryService.GetSemanticLayer(uidElement);
                // The layer is added before its warnings are read, so it stays in the result even
                // if the warning loop throws.
                result.AddElement(semanticLayer);
                Console.WriteLine("before each in traverse");
                foreach (var warningMessage in semanticLayer.MessageElements.WarningMessages)
                {
                    // Only this warning key is copied; its key becomes the schedule key and its
                    // value the complement text.
                    if (warningMessage.Key == "ProcessingConnectivityError")
                    {
                        var trav = new GlobalConnectivityMessage();
                        trav.ComplementMessage = warningMessage.Value;
                        trav.ScheduleMessageKey = warningMessage.Key;
                        trav.StatusMessage = ScheduleExecutionResultStatusEnum.InError;
                        result.GlobalConnectivityMessages.Add(trav);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is registered with Visual Basic's Err state and cleared once the
                // message has been added.
                ProjectData.SetProjectError(ex);
                {
                    var withBlock = ex;
                    var trav = new GlobalConnectivityMessage();
                    trav.ComplementMessage = withBlock.Message;
                    trav.ScheduleMessageKey = "TraverseConnectivityError";
                    trav.StatusMessage = ScheduleExecutionResultStatusEnum.InError;
                    result.GlobalConnectivityMessages.Add(trav);
                }
                ProjectData.ClearProjectError();
            }

            // The result may hold both the semantic layer and error messages.
            return result;
        }
    }
}
