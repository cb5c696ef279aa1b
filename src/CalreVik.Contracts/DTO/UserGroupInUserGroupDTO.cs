namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// UserGroupInUserGroup
/// </summary>
[DebuggerDisplay("UserGroupInUserGroupDTO Id={Id}")]
[DataContract(Name = "UserGroupInUserGroup")]
public class UserGroupInUserGroupDTO
{
    /// <summary>
    /// Unique identifier of the UserGroupInUserGroup
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the ParentUserGroupId property value
    /// </summary>
    [DataMember]
    public Nullable<long> ParentUserGroupId { get; set; }
    /// <summary>
    /// Gets or sets the ChildUserGroupId property value
    /// </summary>
    [DataMember]
    public Nullable<long> ChildUserGroupId { get; set; }
}
