namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// UserToken
/// </summary>
[DebuggerDisplay("UserTokenDTO Id={Id}")]
[DataContract(Name = "UserToken")]
public class UserTokenDTO
{
    /// <summary>
    /// Unique identifier of the UserToken
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the UserId property value
    /// </summary>
    /// <value>
    /// The Id:User property value
    /// </value>
    [DataMember]
    public long UserId { get; set; }
    /// <summary>
    /// Gets or sets the TokenValue property value
    /// </summary>
    [DataMember]
    public string TokenValue { get; set; }
    /// <summary>
    /// Gets or sets the DateUsage property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> DateUsage { get; set; }
    /// <summary>
    /// Gets or sets the DateDisabled property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> DateDisabled { get; set; }
    /// <summary>
    /// Gets or sets the CreationTime property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> CreationTime { get; set; }
    /// <summary>
    /// Gets or sets the Usage property value
    /// </summary>
    [DataMember]
    public string Usage { get; set; }
}
