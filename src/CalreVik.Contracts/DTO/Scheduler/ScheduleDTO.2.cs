/*
 * Serializable schedule record tying a user to a schedule technology and a trigger. It also has
 * optional domain and agent ids, an alias, a description, a priority and a paused flag.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleDTO Id={Id}")]
    [DataContract(Name="Schedule")]
    public class ScheduleDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long UserId { get; set; }
        [DataMember]
        public long ScheduleTechnologyId { get; set; }
        /// <summary>
        /// Required references are plain longs, so an unset one serializes as 0 rather than as a
        /// missing id.
        /// </summary>
        [DataMember]
        public long ScheduleTriggerId { get; set; }
        [DataMember]
        public long? DomainId { get; set; }
        [DataMember]
        public string Alias { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int Priority { get; set; }
        [DataMember]
        public long? ScheduleAgentId { get; set; }
        [DataMember]
        public bool IsPaused { get; set; }
    }
}
