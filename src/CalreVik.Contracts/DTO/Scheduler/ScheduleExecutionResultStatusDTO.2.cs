/*
 * Serializable lookup record for a result status, holding an identifier, internal name,
 * description and nullable display order. It has the same member set as the execution-status and
 * frequency lookups.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleExecutionResultStatusDTO Id={Id}")]
    [DataContract(Name="ScheduleExecutionResultStatus")]
    public class ScheduleExecutionResultStatusDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
    }
}
