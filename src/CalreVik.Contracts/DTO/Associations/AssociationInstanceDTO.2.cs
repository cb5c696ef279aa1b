/*
 * Serializable record of one association instance: its link type, definition, event trigger and
 * composite key, plus creation, update and deletion audit fields.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Associations
{
    /// <summary>
    /// The contract name is Association, so serialized data never shows the word Instance;
    /// AssociationInstanceElementDTO does the same with AssociationElement.
    /// </summary>
    [DebuggerDisplay("AssociationInstanceDTO Id={Id}")]
    [DataContract(Name = "Association")]
    public class AssociationInstanceDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? AssociationLinkTypeId { get; set; }
        [DataMember]
        public long? AssociationDefinitionId { get; set; }
        [DataMember]
        public long? EventTriggerId { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public long? UpdateUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
        [DataMember]
        public string CompositeKey { get; set; }
    }
}
