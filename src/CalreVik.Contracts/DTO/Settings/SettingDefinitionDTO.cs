/*
 * Serializes a setting definition under the contract name "SettingDefinition". It holds the key
 * and the category, usage and data type ids, the default value, and flags for null values,
 * mandatory status and technical-admin use. An optional condition can refer to another definition.
 * Values are plain strings and flags, and nothing here parses them against the data type.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Settings;

[DebuggerDisplay("SettingDefinitionDTO Id={Id}")]
[DataContract(Name = "SettingDefinition")]
public class SettingDefinitionDTO
{
    [DataMember] public long?   Id                                   { get; set; }
    [DataMember] public long?   SettingCategoryId                    { get; set; }    
    [DataMember] public long?   SettingUsageId                       { get; set; }    
    [DataMember] public long?   DataTypeId                           { get; set; }    
    [DataMember] public string  SettingKey                           { get; set; }    
    [DataMember] public bool    AllowNullValue                       { get; set; }    
    [DataMember] public string  DefaultValue                         { get; set; }        
    [DataMember] public string  InternalDescription                  { get; set; }            
    [DataMember] public bool    OnlyForTechnicalAdmin                { get; set; }            
    [DataMember] public bool    IsScheduleIdentifier                 { get; set; }                
    [DataMember] public int?    DisplayOrder                         { get; set; }                    
    /// <summary>
    /// ConditionSettingDefinitionId and ConditionSettingDefinitionValue form a pair: an id of
    /// another definition and a string value for it. Nothing here requires them to be set together.
    /// </summary>
    [DataMember] public long?   ConditionSettingDefinitionId         { get; set; }  
    [DataMember] public string  ConditionSettingDefinitionValue      { get; set; }    
    [DataMember] public bool    IsMandatory                          { get; set; }      
}
