// Stand-in: reading the data model part (an Analysis Services backup) needs the local Analysis
// Services server, which is not rebuilt here.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace CalreVik.Connectivity.PowerBI.Tools.Converter
{
    public class PowerBIPartConverters
    {
        public PowerBIPartConverters(string pbixName, AnalysisServicesServer.AnalysisServicesServer analysisServicesServer)
        {
            DataModel = new DataModelConverter(pbixName, analysisServicesServer);
        }

        public DataModelConverter DataModel { get; }
    }

    public class DataModelConverter
    {
        private readonly string _pbixName;

        public DataModelConverter(string pbixName, AnalysisServicesServer.AnalysisServicesServer analysisServicesServer)
        {
            _pbixName = pbixName;
        }

        /// <summary>
        /// The data model part is restored into the Analysis Services server to read its schema.
        /// </summary>
        public JObject FromPackagePart(Stream dataModelStream)
        {
            throw new NotSupportedException($"The data model of {_pbixName} can only be read by the Analysis Services server of Power BI Desktop.");
        }
    }
}
