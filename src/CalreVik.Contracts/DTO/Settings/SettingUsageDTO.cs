/*
 * Serializes a setting usage under the contract name "SettingUsage". It has the same shape as
 * SettingCategoryDTO: id, internal name, description and a nullable display order.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Settings;

[DebuggerDisplay("SettingUsageDTO Id={Id}")]
[DataContract(Name = "SettingUsage")]
public class SettingUsageDTO
{
    [DataMember] public long?   Id                  { get; set; }
    [DataMember] public string  InternalName        { get; set; }            
    [DataMember] public string  InternalDescription { get; set; }
    [DataMember] public int?    DisplayOrder        { get; set; }
}
