using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO;

/// <summary>
/// Transfer object model for UserGroupRole entities.
/// </summary>
[DebuggerDisplay("UserGroupRoleDTO Id={Id}")]
[DataContract(Name = "UserGroupRole")]
public class UserGroupRoleDTO
{
    #region attributes

    /// <summary>
    /// UserGroupRole identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// User group foreign key
    /// </summary>
    [DataMember]
    public Int64 UserGroupId { get; set; }

    /// <summary>
    /// Role foreign key.
    /// </summary>
    [DataMember]
    public Int64 RoleId { get; set; }

    /// <summary>
    /// Domain foreign key.
    /// </summary>
    [DataMember]
    public Int64 DomainId { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of UserGroupRoleDTO.
    /// </summary>
    public UserGroupRoleDTO()
    {
    }

    #endregion constructors
}
