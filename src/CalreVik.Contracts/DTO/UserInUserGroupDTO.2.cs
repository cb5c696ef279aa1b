/*
 * Serializable data contract that links one user to one user group by identifier, with every
 * member nullable.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO;

/// <summary>
/// The debugger shows only Id, and with no Name the contract name defaults to the class name.
/// </summary>
[DebuggerDisplay("Id={Id}")]
[DataContract]
public class UserInUserGroupDTO
{
    #region Attributes

    /// <summary>
    /// Internal propose identifier
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    [DataMember]
    public Int64? UserId { get; set; }

    [DataMember]
    public Int64? UserGroupId { get; set; }

    #endregion Attributes

    #region Constructors

    public UserInUserGroupDTO()
    {
    }

    #endregion Constructors
}
