
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    /// <summary>
    /// Association Instance DTO
    /// </summary>
    [DebuggerDisplay("AssociationInstanceDTO Id={Id}")]
    [DataContract(Name = "Association")]
    public class AssociationInstanceDTO
    {
        /// <summary>
        /// Gets or sets Id of this entity
        /// </summary>
        [DataMember]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the Association link type identifier.
        /// </summary>
        /// <value>
        /// The Association link type identifier.
        /// </value>
        [DataMember]
        public long? AssociationLinkTypeId { get; set; }

        /// <summary>
        /// Gets or sets the Association definition identifier.
        /// </summary>
        /// <value>
        /// The Association definition identifier.
        /// </value>
        [DataMember]
        public long? AssociationDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the event trigger identifier.
        /// </summary>
        /// <value>
        /// The event trigger identifier.
        /// </value>
        [DataMember]
        public long? EventTriggerId { get; set; }

        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        /// <value>
        /// The creation time.
        /// </value>
        [DataMember]
        public DateTime? CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the creation user id.
        /// </summary>
        /// <value>
        /// The creation user id.
        /// </value>
        [DataMember]
        public long? CreationUserId { get; set; }

        /// <summary>
        /// Gets or sets the update time.
        /// </summary>
        /// <value>
        /// The update time.
        /// </value>
        [DataMember]
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// Gets or sets the update user id.
        /// </summary>
        /// <value>
        /// The update user id.
        /// </value>
        [DataMember]
        public long? UpdateUserId { get; set; }

        /// <summary>
        /// Gets or sets the delete time.
        /// </summary>
        /// <value>
        /// The delete time.
        /// </value>
        [DataMember]
        public DateTime? DeleteTime { get; set; }

        /// <summary>
        /// Gets or sets the delete user id.
        /// </summary>
        /// <value>
        /// The delete user id.
        /// </value>
        [DataMember]
        public long? DeleteUserId { get; set; }

        /// <summary>
        /// Gets or sets the deletion identifier.
        /// </summary>
        /// <value>
        /// The deletion identifier.
        /// </value>
        [DataMember]
        public long? DeletionId { get; set; }

        /// <summary>
        /// Sql generated composite key
        ///
        /// bigint Id;
        /// varchar AssociationDefinitionComputedIdentifier;
        ///
        /// Unique key on InternalIdentifier + AssociationDefinition
        /// </summary>
        [DataMember]
        public string CompositeKey { get; set; }

        /// <summary>
        /// Gets or sets the elements signature.
        ///
        /// ElementSource_11_ElementTarget_11 ...
        /// </summary>
        /// <value>
        /// The elements signature.
        /// </value>
        [DataMember]
        public string ElementsSignature { get; set; }
    }
}
