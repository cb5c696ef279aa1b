namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// User
/// </summary>
[DebuggerDisplay("UserDTO Id={Id}")]
[DataContract(Name = "User")]
public class UserDTO
{
    /// <summary>
    /// Unique identifier of the User
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the LastName property value
    /// </summary>
    [DataMember]
    public string LastName { get; set; }
    /// <summary>
    /// Gets or sets the FirstName property value
    /// </summary>
    [DataMember]
    public string FirstName { get; set; }
    /// <summary>
    /// Gets or sets the Login property value
    /// </summary>
    [DataMember]
    public string Login { get; set; }
    /// <summary>
    /// Gets or sets the Email property value
    /// </summary>
    [DataMember]
    public string Email { get; set; }
    /// <summary>
    /// Gets or sets the LastConnection property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> LastConnection { get; set; }
    /// <summary>
    /// Gets or sets the AccountEnabled property value
    /// </summary>
    [DataMember]
    public bool AccountEnabled { get; set; }
    /// <summary>
    /// Gets or sets the DefaultLanguageId property value
    /// </summary>
    [DataMember]
    public Nullable<long> DefaultLanguageId { get; set; }
    /// <summary>
    /// Gets or sets the PictureKey property value
    /// </summary>
    [DataMember]
    public string PictureKey { get; set; }
    /// <summary>
    /// Gets or sets the VisibleForCustomer property value
    /// </summary>
    [DataMember]
    public bool VisibleForCustomer { get; set; }
    /// <summary>
    /// Gets or sets the CreationTime property value
    /// </summary>
    [DataMember]
    public Nullable<System.DateTime> CreationTime { get; set; }
    /// <summary>
    /// Gets or sets the CreationUserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> CreationUserId { get; set; }
    /// <summary>
    /// Gets or sets the UpdateTime property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> UpdateTime { get; set; }
    /// <summary>
    /// Gets or sets the UpdateUserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> UpdateUserId { get; set; }
    /// <summary>
    /// Gets or sets the DeleteTime property value
    /// </summary>
    [DataMember]
    public Nullable<System.DateTime> DeleteTime { get; set; }
    /// <summary>
    /// Gets or sets the DeleteUserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> DeleteUserId { get; set; }
}
