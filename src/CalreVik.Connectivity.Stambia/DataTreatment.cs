/*
 * Bundles the treatment element, node lists, namespace manager and context manager passed together
 * to analysis code.
 */
using System.Xml;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;

namespace CalreVik.Connectivity.Stambia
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
