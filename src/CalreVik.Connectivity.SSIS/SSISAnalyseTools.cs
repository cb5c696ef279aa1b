using System.Collections.Generic;
using System.Xml;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;

namespace CalreVik.Connectivity.SSIS
{
    public class SSISAnalyseTools
    {
        public List<TreatmentElement> TreatmentElements;
        public ContextManager ContextManager;

        /// <summary>
        /// Component types listed here are left out of the analysis.
        /// </summary>
        private readonly List<string> _notAnalysedComponents = new List<string>
        {
            "tDie", //Permit to create a specific exception. Like this analysis is to mask
            "tPrejob", // This is a component talend about the beginning of a job pipeline
            "tSetProxy", // Manage a proxy on a job
            "tWarn" //Permit to create a specific exception. Like this analysis is to mask
        };


        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Has no body, so it never changes the transformation.
        /// </summary>
        public void AnalyseTransformation(TransformationElement transformation, XmlNode node, DataTreatment dataTreatment)
        {
        }
    }
}
