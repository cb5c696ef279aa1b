/*
 * Serializable definition of one setting. It holds the setting's key, its category, usage and
 * data-type ids, a default value, a description, a display order, and flags for null values,
 * technical-admin use and schedule identification.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Settings
{
    [DebuggerDisplay("SettingDefinitionDTO Id={Id}")]
    [DataContract(Name="SettingDefinition")]
    public class SettingDefinitionDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long? SettingCategoryId { get; set; }
        [DataMember]
        public long? SettingUsageId { get; set; }
        [DataMember]
        public long? DataTypeId { get; set; }
        [DataMember]
        public string SettingKey { get; set; }
        /// <summary>
        /// This and the other two flags are plain bools, so each one deserializes as false when
        /// absent.
        /// </summary>
        [DataMember]
        public bool AllowNullValue { get; set; }
        [DataMember]
        public string DefaultValue { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public bool OnlyForTechnicalAdmin { get; set; }
        [DataMember]
        public bool IsScheduleIdentifier { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
    }
}
