namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// UserRole
/// </summary>
[DebuggerDisplay("UserRoleDTO Id={Id}")]
[DataContract(Name = "UserRole")]
public class UserRoleDTO
{
    /// <summary>
    /// Unique identifier of the UserRole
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
