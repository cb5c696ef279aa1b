/*
 * Serializes a setting category under the contract name "SettingCategory": an internal name and
 * description, plus a display order that may be null.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Settings;

[DebuggerDisplay("SettingCategoryDTO Id={Id}")]
[DataContract(Name = "SettingCategory")]
public class SettingCategoryDTO
{
    [DataMember] public long?   Id                  { get; set; }
    [DataMember] public string  InternalName        { get; set; }    
    [DataMember] public string  InternalDescription { get; set; }    
    [DataMember] public int?    DisplayOrder        { get; set; }    
}
