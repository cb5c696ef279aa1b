
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    /// <summary>
    /// Association Element Definition DTO
    /// </summary>
    [DebuggerDisplay("AssociationElementDefinitionDTO Id={Id}")]
    [DataContract(Name = "AssociationElementDefinition")]
    public class AssociationElementDefinitionDTO
    {
        /// <summary>
        /// Gets or sets Id of this entity
        /// </summary>
        [DataMember]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the Association definition identifier.
        /// </summary>
        /// <value>
        /// The Association definition identifier.
        /// </value>
        [DataMember]
        public long? AssociationDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the metadata type identifier.
        ///
        /// This field indicates which metadata type must be associated.
        /// </summary>
        /// <value>
        /// The metadata type identifier.
        /// </value>
        [DataMember]
        public long? MetadataTypeId { get; set; }

        /// <summary>
        /// Gets or sets the Association link termination identifier.
        /// </summary>
        /// <value>
        /// The Association link termination identifier.
        /// </value>
        [DataMember]
        public long? AssociationLinkTerminationId { get; set; }
    }
}
