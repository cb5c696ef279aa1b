namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// UserInUserGroup
/// </summary>
[DebuggerDisplay("Id={Id}")]
[DataContract]
public class UserInUserGroupDTO
{
    /// <summary>
    /// Automatic identifier of the UserInUserGroup
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the UserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> UserId { get; set; }
    /// <summary>
    /// Gets or sets the UserGroupId property value
    /// </summary>
    [DataMember]
    public Nullable<long> UserGroupId { get; set; }
}
