/*
 * Represents an ETL package with project and file details. Its parent is the Project set on
 * EtlElementBase, which is null if never assigned and is not serialized.
 */
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.ETL
{
    [DataContract]
    public class PackageElement : EtlElementBase, IHasParent
    {
        [DataMember]
        public string ProjectName { get; set; }
        [DataMember]
        public string PathFile { get; set; }
        [DataMember]
        public string? PhysicalName { get; set; }
        [DataMember]
        public string Type { get; set; }
        public ICartographyElement GetParent() => Project;
    }
}
