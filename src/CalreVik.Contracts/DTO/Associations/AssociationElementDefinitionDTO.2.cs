/*
 * Serializable record of one element of an association definition, holding only nullable ids: the
 * definition, a metadata type and a link termination.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    [DebuggerDisplay("AssociationElementDefinitionDTO Id={Id}")]
    [DataContract(Name = "AssociationElementDefinition")]
    public class AssociationElementDefinitionDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? AssociationDefinitionId { get; set; }
        [DataMember]
        public long? MetadataTypeId { get; set; }
        [DataMember]
        public long? AssociationLinkTerminationId { get; set; }
    }
}
