using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO;

/// <summary>
/// Transfer object model for UserRole entities.
/// </summary>
[DebuggerDisplay("UserRoleDTO Id={Id}")]
[DataContract(Name = "UserRole")]
public class UserRoleDTO
{
    #region attributes

    /// <summary>
    /// UserRole identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// User foreign key
    /// </summary>
    [DataMember]
    public Int64 UserId { get; set; }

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
    /// Creates an empty instance of UserRoleDTO.
    /// </summary>
    public UserRoleDTO()
    {
    }

    #endregion constructors
}
