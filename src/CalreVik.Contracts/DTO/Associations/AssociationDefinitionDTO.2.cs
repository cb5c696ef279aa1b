/*
 * Serializable record of an association definition: its link type, display order, visibility and
 * behaviour flags, and who created or deleted it and when. Every id, time and the order are
 * nullable, so null means not set. The bool flags are false when missing from incoming data.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    /// <summary>
    /// The contract name drops the DTO suffix. Members have no Order, so DataContractSerializer
    /// writes them alphabetically rather than in declaration order.
    /// </summary>
    [DebuggerDisplay("AssociationDefinitionDTO Id={Id}")]
    [DataContract(Name = "AssociationDefinition")]
    public class AssociationDefinitionDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? AssociationLinkTypeId { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public bool ShowInPortalMenu { get; set; }
        [DataMember]
        public bool UserDeletable { get; set; }
        [DataMember]
        public bool IsVisible { get; set; }
        [DataMember]
        public bool IsDataQuality { get; set; }
        [DataMember]
        public bool RegroupInImpactAnalysis { get; set; }
        [DataMember]
        public bool IsReferenceData { get; set; }
        [DataMember]
        public long? ReferenceDataLinkTerminationId { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
    }
}
