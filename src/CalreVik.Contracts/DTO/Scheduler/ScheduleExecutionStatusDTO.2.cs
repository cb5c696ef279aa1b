/*
 * Serializable lookup record for an execution status, holding an identifier, internal name,
 * description and nullable display order, under the contract name "ScheduleExecutionStatus".
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleExecutionStatusDTO Id={Id}")]
    [DataContract(Name="ScheduleExecutionStatus")]
    public class ScheduleExecutionStatusDTO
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
