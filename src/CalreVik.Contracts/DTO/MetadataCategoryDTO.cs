/*
 * Describes a metadata category under the contract name MetadataCategory, linked to a family by
 * MetadataFamilyId, with a name, description, optional display order and a colour kept as a
 * string.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "MetadataCategory")]
    [DebuggerDisplay("MetadataCategoryDTO Id={Id}")]
    public class MetadataCategoryDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? MetadataFamilyId { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public string Color { get; set; }
    }

}
