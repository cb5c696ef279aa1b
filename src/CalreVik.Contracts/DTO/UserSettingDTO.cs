namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// All the possible users settings
/// </summary>
[DebuggerDisplay("UserSettingDTO Id={Id}")]
[DataContract(Name = "UserSetting")]
public class UserSettingDTO
{
    /// <summary>
    /// Unique identifier of the UserSetting
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the SettingDefinitionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> SettingDefinitionId { get; set; }
    /// <summary>
    /// Gets or sets the UserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> UserId { get; set; }
    /// <summary>
    /// Gets or sets the SettingRawValue property value
    /// </summary>
    [DataMember]
    public string SettingRawValue { get; set; }
    /// <summary>
    /// Gets or sets the CreationTime property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> CreationTime { get; set; }
}
