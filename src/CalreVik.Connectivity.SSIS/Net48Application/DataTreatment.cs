/*
 * Groups one treatment element with its connection and component XML nodes, the namespace manager
 * for querying them and a context manager for substitution.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using System.Xml;

namespace CalreVik.Connectivity.SSIS.Net48Application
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
