/*
 * Serializable record placing one metadata item in an association through one element definition;
 * every member is a nullable id.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    [DebuggerDisplay("AssociationInstanceElementDTO Id={Id}")]
    [DataContract(Name = "AssociationElement")]
    public class AssociationInstanceElementDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? AssociationId { get; set; }
        [DataMember]
        public long? MetadataId { get; set; }
        [DataMember]
        public long? AssociationElementDefinitionId { get; set; }
    }
}
