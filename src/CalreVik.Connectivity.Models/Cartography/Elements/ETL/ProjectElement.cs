/*
 * Represents an ETL project that holds connections, schemata and parameters in the base element
 * collection, each read as a new filtered list. Packages and treatments return the project they
 * reference from GetParent, so it sits at the top of that parent chain for them.
 */
using System.Runtime.Serialization;

using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.Connectivity.Models.Cartography.Elements.ETL
{
    [DataContract]
    public class ProjectElement : EtlElementBase
    {
        [DataMember]
        public string VersionNumber { get; set; }
        [DataMember]
        public string VersionName { get; set; }
        [DataMember]
        public string Folder { get; set; }
        [DataMember]
        public List<ConnectionElement> Connections
        {
            get => GetElements<ConnectionElement>().ToList();
            set => AddElements(value);
        }

        [DataMember]
        public List<SchemaElement> Schema
        {
            get => GetElements<SchemaElement>().ToList();
            set => AddElements(value);
        }

        [DataMember]
        public List<ParameterElement> Parameters
        {
            get => GetElements<ParameterElement>().ToList();
            set => AddElements(value);
        }
    }
}
