/*
 * Runs the ODI connection test through the discovery service and returns its result, logging the
 * start and any failure.
 */
using CalreVik.Connectivity.Models.Connection;

namespace CalreVik.Connectivity.Odi;

public partial class OdiConnectivityConnector
{
    /// <summary>
    /// Testing connection to the source
    /// </summary>
    public override IConnectionResult TestConnection()
    {
        try
        {
            Logger.Info("Processing test connection from ODI");
            var result = DiscoveryService.TestConnection();
            return result;
        }
        catch (Exception exception)
        {
            Logger.Error(exception.Message + " " + exception.StackTrace);
            // A bare throw rethrows the original exception with its stack trace intact.
            throw;
        }
    }
}
