namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// UserGroupRole
/// </summary>
[DebuggerDisplay("UserGroupRoleDTO Id={Id}")]
[DataContract(Name = "UserGroupRole")]
public class UserGroupRoleDTO
{
    /// <summary>
    /// Unique identifier of the UserGroupRole
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the UserGroupId property value
    /// </summary>
    /// <value>
    /// The Id:UserGroup property value
    /// </value>
    [DataMember]
    public long UserGroupId { get; set; }
    /// <summary>
    /// Gets or sets the RoleId property value
    /// </summary>
    /// <value>
    /// The Id:Role property value
    /// </value>
    [DataMember]
    public long RoleId { get; set; }
    /// <summary>
    /// Gets or sets the DomainId property value
    /// </summary>
    /// <value>
    /// The Id:Domain property value
    /// </value>
    [DataMember]
    public long DomainId { get; set; }
}
