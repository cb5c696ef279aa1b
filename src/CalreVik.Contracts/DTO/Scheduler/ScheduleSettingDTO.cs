
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    /// <summary>
    /// Schedule settings values
    /// </summary>
    [DebuggerDisplay("ScheduleSettingDTO Id={Id}")]
    [DataContract(Name = "ScheduleSetting")]
    public class ScheduleSettingDTO
    {
        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        /// <value>
        /// The id of the setting
        /// </value>
        [DataMember]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the setting definition identifier.
        /// </summary>
        /// <value>
        /// The setting definition identifier.
        /// </value>
        [DataMember]
        public long SettingDefinitionId { get; set; }

        /// <summary>
        /// Gets or sets the schedule identifier.
        /// </summary>
        /// <value>
        /// The schedule identifier.
        /// </value>
        [DataMember]
        public long? ScheduleId { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [DataMember]
        public string SettingValue { get; set; }

        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        /// <value>
        /// The creation time.
        /// </value>
        [DataMember]
        public DateTime? CreationTime { get; set; }

        /// <summary>
        /// Gets or sets setting raw value or password hash
        /// </summary>
        /// <value>
        /// The setting raw value.
        /// </value>
        [DataMember]
        public string SettingRawValue { get; set; }

        /// <summary>
        /// Gets or sets the connector identifier.
        /// </summary>
        /// <value>
        /// The connector identifier.
        /// </value>
        [DataMember]
        public long? ConnectorId { get; set; }
    }
}
