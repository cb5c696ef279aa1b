/*
 * Bundles a treatment element with the XML connection and component nodes, namespace manager and
 * context manager needed to analyse it.
 */
using System.Xml;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;

namespace CalreVik.Connectivity.SSIS
{
    public class DataTreatment
    {

        public TreatmentElement treatment;
        public XmlNodeList ConnectionNode;
        public XmlNodeList ComponentNode;
        public XmlNamespaceManager NsManager;
        public ContextManager ContextManager;
    }
}
