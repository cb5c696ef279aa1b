/*
 * Serializable record of one schedule run. It holds schedule and user ids, start and end times, a
 * status id, a final status, a follow-up Guid, and counters for metadata, associations and general
 * errors and warnings.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleExecutionDTO Id={Id}")]
    [DataContract(Name="ScheduleExecution")]
    public class ScheduleExecutionDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? UserId { get; set; }
        [DataMember]
        public long? ScheduleId { get; set; }
        [DataMember]
        public DateTime? StartTime { get; set; }
        [DataMember]
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// This is the only non-nullable id in the class, so it is always written out, as 0 when
        /// never set.
        /// </summary>
        [DataMember]
        public long ScheduleExecutionStatusId { get; set; }
        [DataMember]
        public int? FinalStatus { get; set; }
        [DataMember]
        public Guid? ConnectivityFollowUpProcessingId { get; set; }
        /// <summary>
        /// Every counter from here down is a nullable int, so a null count stays distinct from a
        /// count of 0.
        /// </summary>
        [DataMember]
        public int? MetadataInError { get; set; }
        [DataMember]
        public int? MetadataInWarning { get; set; }
        [DataMember]
        public int? MetadataInAdd { get; set; }
        [DataMember]
        public int? MetadataInUpdate { get; set; }
        [DataMember]
        public int? MetadataInTotal { get; set; }
        [DataMember]
        public int? AssociationInError { get; set; }
        [DataMember]
        public int? AssociationInWarning { get; set; }
        [DataMember]
        public int? AssociationInAdd { get; set; }
        [DataMember]
        public int? AssociationInUpdate { get; set; }
        [DataMember]
        public int? AssociationInTotal { get; set; }
        /// <summary>
        /// No Order is set on any member, so the serializer writes members alphabetically and the
        /// order in this class does not fix the wire order.
        /// </summary>
        [DataMember]
        public int? AssociationInDelete { get; set; }
        [DataMember]
        public int? MetadataInDelete { get; set; }
        [DataMember]
        public int? GeneralError { get; set; }
        [DataMember]
        public int? GeneralWarning { get; set; }
    }
}
