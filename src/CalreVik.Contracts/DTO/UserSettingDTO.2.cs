using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO;

/// <summary>
/// Transfer object model for UserSetting entities.
/// </summary>
[DebuggerDisplay("UserSettingDTO Id={Id}")]
[DataContract(Name = "UserSetting")]
public class UserSettingDTO
{
    #region attributes

    /// <summary>
    /// Id
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Setting definition foreign key
    /// </summary>
    [DataMember]
    public Int64? SettingDefinitionId { get; set; }

    /// <summary>
    /// User foreign key; nullable, so an absent value deserializes as null rather than zero.
    /// </summary>
    [DataMember]
    public Int64? UserId { get; set; }

    /// <summary>
    /// The value is carried as an unparsed string; interpreting it is left to the setting
    /// definition.
    /// </summary>
    [DataMember]
    public String SettingRawValue { get; set; }

    /// <summary>
    /// Stays null until the service supplies it.
    /// </summary>
    [DataMember]
    public DateTime? CreationTime { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of UserSettingDTO.
    /// </summary>
    public UserSettingDTO()
    {
    }

    #endregion constructors
}
