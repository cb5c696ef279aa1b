/*
 * Serializable log entry of a schedule execution, linked to a history id and carrying a message,
 * exception text and an event time.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleExecutionDetailDTO Id={Id}")]
    [DataContract(Name="ScheduleExecutionDetail")]
    public class ScheduleExecutionDetailDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long ScheduleExecutionHistoryId { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string Exception { get; set; }
        /// <summary>
        /// Not nullable, so an unset EventTime serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EventTime { get; set; }
    }
}
