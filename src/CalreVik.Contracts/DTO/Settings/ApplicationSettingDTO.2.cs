/*
 * Serializable application-wide setting value with an optional definition id, the value as a raw
 * string and a creation time. Unlike ScheduleSettingDTO, it has no SettingValue member.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Settings
{
    [DebuggerDisplay("ApplicationSettingDTO Id={Id}")]
    [DataContract(Name="ApplicationSetting")]
    public class ApplicationSettingDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? SettingDefinitionId { get; set; }
        [DataMember]
        public string SettingRawValue { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
    }
}
