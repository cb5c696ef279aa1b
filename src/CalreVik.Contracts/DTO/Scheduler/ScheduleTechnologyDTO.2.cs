/*
 * Serializable lookup record for a schedule technology. It adds job and category internal names
 * and an optional default agent id to the usual name, description and display order.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleTechnologyDTO Id={Id}")]
    [DataContract(Name="ScheduleTechnology")]
    public class ScheduleTechnologyDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public string JobInternalName { get; set; }
        [DataMember]
        public string CategoryInternalName { get; set; }
        /// <summary>
        /// Nullable, so a technology may have no default agent.
        /// </summary>
        [DataMember]
        public long? DefaultScheduleAgentId { get; set; }
    }
}
