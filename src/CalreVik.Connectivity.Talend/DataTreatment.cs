/*
 * Groups one treatment with its connection and component XML node lists, a namespace manager for
 * querying them, and a context resolver.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using System.Xml;

namespace CalreVik.Connectivity.Talend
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
