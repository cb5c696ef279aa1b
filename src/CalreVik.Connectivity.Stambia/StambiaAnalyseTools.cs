/*
 * Holds the treatment list and context manager used during analysis, and skips any component whose
 * name is in a fixed list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;

namespace CalreVik.Connectivity.Stambia
{
    public class StambiaAnalyseTools
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Compared case-sensitively against each node's componentName attribute.
        /// </summary>
        private readonly List<string> _notAnalysedComponents = new List<string>
        {
            "tDie",
            "tPrejob",
            "tSetProxy",
            "tWarn"
        };

        public List<TreatmentElement> TreatmentElements;

        public ContextManager ContextManager;

        public void AnalyseTransformation(TransformationElement transformation, XmlNode node, DataTreatment dataTreatment)
        {
            // The node must carry a componentName attribute, otherwise the dereference throws.
            var componentName = node.Attributes["componentName"].Value;
            if (_notAnalysedComponents.Contains(componentName))
                return;
        }

    }
}
