/*
 * Serializable message definition for schedule execution results, carrying an internal name and
 * description and a separate MessageComplement string. All four members are either nullable or
 * reference types, so each may be absent.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleExecutionResultMessageDTO Id={Id}")]
    [DataContract(Name="ScheduleExecutionResultMessage")]
    public class ScheduleExecutionResultMessageDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public string MessageComplement { get; set; }
    }
}
