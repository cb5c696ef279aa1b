/*
 * Describes a metadata family under the contract name MetadataFamily with a nullable id, a name, a
 * description and a nullable display order.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "MetadataFamily")]
    [DebuggerDisplay("MetadataFamilyDTO Id={Id}")]
    public class MetadataFamilyDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
    }

}
