/*
 * Serializes a stored setting value under the contract name "ApplicationSetting". It points to its
 * definition by id and keeps the value as raw text with a creation time.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Settings;

[DebuggerDisplay("ApplicationSettingDTO Id={Id}")]
[DataContract(Name = "ApplicationSetting")]
public class ApplicationSettingDTO
{
    [DataMember] public long?    Id                   { get; set; }
    [DataMember] public long?    SettingDefinitionId  { get; set; }    
    [DataMember] public string   SettingRawValue      { get; set; }    
    [DataMember] public DateTime?CreationTime         { get; set; }        
}
