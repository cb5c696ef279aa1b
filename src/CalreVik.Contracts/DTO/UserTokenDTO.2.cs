/*
 * Serializable data contract for a user token, holding the owning user's id, the token string, a
 * usage label and three optional timestamps; it carries data only and checks nothing.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO;

/// <summary>
/// Transfer object model for UserToken entities.
/// </summary>
[DebuggerDisplay("UserTokenDTO Id={Id}")]
[DataContract(Name = "UserToken")]
public class UserTokenDTO
{
    #region attributes

    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Not nullable, so a token whose user was never set is sent with user id 0.
    /// </summary>
    [DataMember]
    public Int64 UserId { get; set; }

    [DataMember]
    public String TokenValue { get; set; }

    [DataMember]
    public DateTime? DateUsage { get; set; }

    [DataMember]
    public DateTime? DateDisabled { get; set; }

    [DataMember]
    public DateTime? CreationTime { get; set; }

    [DataMember]
    public String Usage { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of UserTokenDTO.
    /// </summary>
    public UserTokenDTO()
    {
    }

    #endregion constructors
}
