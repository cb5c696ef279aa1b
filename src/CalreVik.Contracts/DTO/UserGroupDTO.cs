namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// UserGroup
/// </summary>
[DebuggerDisplay("UserGroupDTO Id={Id}")]
[DataContract(Name = "UserGroup")]
public class UserGroupDTO
{
    /// <summary>
    /// Unique identifier of the UserGroup
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the InternalName property value
    /// </summary>
    [DataMember]
    public string InternalName { get; set; }
    /// <summary>
    /// Gets or sets the IsAdministrator property value
    /// </summary>
    [DataMember]
    public bool IsAdministrator { get; set; }
    /// <summary>
    /// Gets or sets the IsTechnicalAdministrator property value
    /// </summary>
    [DataMember]
    public bool IsTechnicalAdministrator { get; set; }
    /// <summary>
    /// Gets or sets the VisibleForCustomer property value
    /// </summary>
    [DataMember]
    public bool VisibleForCustomer { get; set; }
    /// <summary>
    /// Gets or sets the LDAPGuid1 property value
    /// </summary>
    [DataMember]
    public Nullable<Guid> LDAPGuid1 { get; set; }
    /// <summary>
    /// Gets or sets the LDAPGuid2 property value
    /// </summary>
    [DataMember]
    public Nullable<Guid> LDAPGuid2 { get; set; }
    /// <summary>
    /// Gets or sets the LDAPId property value
    /// </summary>
    [DataMember]
    public string LDAPId { get; set; }
    /// <summary>
    /// Gets or sets the InternalDescription property value
    /// </summary>
    [DataMember]
    public string InternalDescription { get; set; }
    /// <summary>
    /// Gets or sets the UserDeletable property value
    /// </summary>
    [DataMember]
    public bool UserDeletable { get; set; }
    /// <summary>
    /// Gets or sets the IsVisible property value
    /// </summary>
    [DataMember]
    public bool IsVisible { get; set; }
    /// <summary>
    /// Gets or sets the DisplayOrder property value
    /// </summary>
    [DataMember]
    public Nullable<int> DisplayOrder { get; set; }
    /// <summary>
    /// Gets or sets the IsActiveDirectoryGroup property value
    /// </summary>
    [DataMember]
    public bool IsActiveDirectoryGroup { get; set; }
}
