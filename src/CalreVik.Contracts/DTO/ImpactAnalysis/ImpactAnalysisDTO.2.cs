/*
 * Serializable impact-analysis record linked to an optional metadata id. It holds a description, a
 * publish flag and content, plus creation, update and deletion pairs of time and user id.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.ImpactAnalysis
{
    [DebuggerDisplay("ImpactAnalysisDTO Id={Id}")]
    [DataContract(Name="ImpactAnalysis")]
    public class ImpactAnalysisDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? MetadataId { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        /// <summary>
        /// A plain bool, so when this member is absent from incoming data it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsPublished { get; set; }
        [DataMember]
        public string Content { get; set; }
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
    }
}
