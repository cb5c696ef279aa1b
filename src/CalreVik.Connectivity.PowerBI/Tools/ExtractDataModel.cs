/*
 * Extracts the data model of a Power BI package as JSON by running a local Analysis Services
 * server for the life of the object. The server starts, with its window hidden, in the constructor
 * and stops in Dispose. One instance can therefore serve several Extract calls and must be
 * disposed afterwards.
 */
using System;
using System.IO;
using CalreVik.Connectivity.PowerBI.Tools;
using CalreVik.Connectivity.PowerBI.Tools.AnalysisServicesServer;
using CalreVik.Connectivity.PowerBI.Tools.Utils;
using Newtonsoft.Json.Linq;
using NLog;

namespace CalreVik.Connectivity.PowerBI.Tools
{
    public class ExtractDataModel : IDisposable
    {
        private readonly AnalysisServicesServer.AnalysisServicesServer _analysisServiceServer;
        private readonly ILogger Log = LogManager.GetCurrentClassLogger();

        public ExtractDataModel()
        {
            var dependenciesResolver = new DependenciesResolver();
            _analysisServiceServer = new AnalysisServicesServer.AnalysisServicesServer(new ASInstanceConfig(), dependenciesResolver) { HideWindow = true };
            _analysisServiceServer.Start();
        }

        public void Dispose()
        {
            try
            {
                _analysisServiceServer.Dispose();
            }
            catch (Exception ex)
            {
                // Shutdown failures are logged and swallowed, so Dispose does not throw.
                Log.Error(ex, "Error stopping Analysis Services Server");
            }
        }

        public JObject Extract(string pbixName, Stream pbixStream)
        {
            // The reader disposes pbixStream along with the package, so the caller's stream is
            // closed when Extract returns.
            using (var reader = new PbixReader(pbixName, pbixStream, _analysisServiceServer))
            {
                return reader.ReadDataModel();
            }
        }
    }
}
