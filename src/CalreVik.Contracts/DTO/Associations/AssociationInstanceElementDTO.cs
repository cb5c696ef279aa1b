
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    /// <summary>
    /// Association Instance Link DTO
    /// </summary>
    [DebuggerDisplay("AssociationInstanceElementDTO Id={Id}")]
    [DataContract(Name = "AssociationElement")]
    public class AssociationInstanceElementDTO
    {
        /// <summary>
        /// Gets or sets Id of this entity
        /// </summary>
        [DataMember]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the Association identifier.
        /// </summary>
        /// <value>
        /// The Association identifier.
        /// </value>
        [DataMember]
        public long? AssociationId { get; set; }

        /// <summary>
        /// Gets or sets the metadata identifier.
        /// </summary>
        /// <value>
        /// The metadata identifier.
        /// </value>
        [DataMember]
        public long? MetadataId { get; set; }

        /// <summary>
        /// Gets or sets the Association element definition identifier.
        /// </summary>
        /// <value>
        /// The Association element definition identifier.
        /// </value>
        [DataMember]
        public long? AssociationElementDefinitionId { get; set; }
    }
}
