/*
 * Serializable setting value bound to one schedule and one setting definition. The value is kept
 * both as a SettingValue string and a SettingRawValue string, alongside a creation time.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleSettingDTO Id={Id}")]
    [DataContract(Name="ScheduleSetting")]
    public class ScheduleSettingDTO
    {
        [DataMember]
        public long? Id { get; set; }
        /// <summary>
        /// Both ids are plain longs, so an unset one serializes as 0.
        /// </summary>
        [DataMember]
        public long SettingDefinitionId { get; set; }
        [DataMember]
        public long ScheduleId { get; set; }
        [DataMember]
        public string SettingValue { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public string SettingRawValue { get; set; }
    }
}
