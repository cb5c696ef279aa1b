/*
 * Returns the "ConnectivityProcessing" NLog logger wrapped so that every event carries the given
 * id as ConnectivityProcessingId. This lets layouts or targets separate the lines of one run.
 */
using System;
using NLog;

namespace CalreVik.Connectivity.Core.Logger
{
    public static class ConnectivityProcessingLogger
    {
        public static ILogger Get(Guid connectivityProcessingId)
        {
            return LogManager.GetLogger("ConnectivityProcessing")
                .WithProperty("ConnectivityProcessingId", connectivityProcessingId);
        }
    }
}
