/*
 * Serializable lookup record for a schedule frequency with an identifier, internal name,
 * description and display order. DisplayOrder is nullable, so a frequency can carry no order at
 * all.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleFrequencyDTO Id={Id}")]
    [DataContract(Name="ScheduleFrequency")]
    public class ScheduleFrequencyDTO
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
