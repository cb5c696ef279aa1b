/*
 * Carries one stored value of a field under the contract name FieldValue, with optional links to a
 * schedule execution, metadata, association and language, plus creation and deletion audit stamps.
 */
using CalreVik.Connectivity.Common;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{

    [DataContract(Name = "FieldValue")]
    [DebuggerDisplay("FieldValueDTO Id={Id}")]
    public class FieldValueDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? ScheduleExecutionId { get; set; }
        /// <summary>
        /// FieldId is the only non-nullable id in this class, so it is always present in the
        /// serialized form, as 0 when never set.
        /// </summary>
        [DataMember]
        public long FieldId { get; set; }
        [DataMember]
        public long? MetadataId { get; set; }
        [DataMember]
        public long? AssociationId { get; set; }
        [DataMember]
        public long? LanguageId { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
        [DataMember]
        public long? DeletionId { get; set; }
        [DataMember]
        public string FullTextComputedValue { get; set; }
        [DataMember]
        public bool IsIndexed { get; set; }
    }

}
