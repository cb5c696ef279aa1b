/*
 * Serializable link type record: id, internal name and description, and a nullable display order,
 * under the contract name AssociationLinkType.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    [DebuggerDisplay("AssociationLinkTypeDTO Id={Id}")]
    [DataContract(Name = "AssociationLinkType")]
    public class AssociationLinkTypeDTO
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
