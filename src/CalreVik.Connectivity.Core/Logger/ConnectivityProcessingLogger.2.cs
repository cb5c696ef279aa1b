/*
 * Returns the shared "ConnectivityProcessing" NLog logger tagged with one run's id, so each entry
 * carries ConnectivityProcessingId.
 */
using NLog;

namespace CalreVik.Connectivity.Core.Logger
{
    public static class ConnectivityProcessingLogger
    {
        public static ILogger Get(System.Guid connectivityProcessingId)
        {
            return LogManager.GetLogger("ConnectivityProcessing").WithProperty("ConnectivityProcessingId", connectivityProcessingId);
        }
    }}
