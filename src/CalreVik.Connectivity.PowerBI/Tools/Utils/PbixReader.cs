/*
 * Opens a Power BI package from a stream and converts its data model part to JSON through the part
 * converters, which use the given Analysis Services server. The reader owns the stream: Dispose
 * closes the package and then the stream.
 */
using System;
using System.IO;
using Microsoft.PowerBI.Packaging;
using Newtonsoft.Json.Linq;
using CalreVik.Connectivity.PowerBI.Tools.Converter;
using CalreVik.Connectivity.PowerBI.Tools.AnalysisServicesServer;

namespace CalreVik.Connectivity.PowerBI.Tools.Utils
{
    public class PbixReader : IDisposable
    {
        private readonly Stream _pbixStream;
        private readonly IPowerBIPackage _package;
        private readonly PowerBIPartConverters _converters;

        public PbixReader(string pbixName, Stream pbixStream, AnalysisServicesServer.AnalysisServicesServer analysisServiceServer)
        {
            _pbixStream = pbixStream;
            _package = PowerBIPackager.Open(_pbixStream);
            _converters = new PowerBIPartConverters(pbixName, analysisServiceServer);
        }

        public JObject ReadDataModel()
        {
            // Returns null when the package has no data model part.
            return _package.DataModel != null ? _converters.DataModel.FromPackagePart(_package.DataModel.GetStream()) : null;
        }

        public void Dispose()
        {
            _package.Dispose();
            _pbixStream?.Dispose();
        }
    }
}
