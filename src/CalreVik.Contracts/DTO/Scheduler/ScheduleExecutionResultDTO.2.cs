/*
 * Serializable per-item result of a schedule execution. It has optional association and metadata
 * ids, required execution and result-status ids, an optional message id, and an approval time and
 * user.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleExecutionResultDTO Id={Id}")]
    [DataContract(Name="ScheduleExecutionResult")]
    public class ScheduleExecutionResultDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? AssociationId { get; set; }
        [DataMember]
        public long? MetadataId { get; set; }
        [DataMember]
        public long ScheduleExecutionId { get; set; }
        /// <summary>
        /// A plain long, so this status id is always sent, as 0 when unset.
        /// </summary>
        [DataMember]
        public long ScheduleExecutionResultStatusId { get; set; }
        [DataMember]
        public long? ScheduleExecutionResultMessageId { get; set; }
        [DataMember]
        public DateTime? ApproveTime { get; set; }
        [DataMember]
        public long? ApproveUserId { get; set; }
    }
}
