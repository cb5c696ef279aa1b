namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// UserGridOption
/// </summary>
[DebuggerDisplay("UserGridOptionDTO Id={Id}")]
[DataContract(Name = "UserGridOption")]
public class UserGridOptionDTO
{
    /// <summary>
    /// Unique identifier of the UserGridOption
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the MetadataTypeId property value
    /// </summary>
    [DataMember]
    public long MetadataTypeId { get; set; }
    /// <summary>
    /// Gets or sets the LanguageId property value
    /// </summary>
    [DataMember]
    public long LanguageId { get; set; }
    /// <summary>
    /// Gets or sets the DomainId property value
    /// </summary>
    [DataMember]
    public Nullable<long> DomainId { get; set; }
    /// <summary>
    /// Gets or sets the UserId property value
    /// </summary>
    [DataMember]
    public long UserId { get; set; }
    /// <summary>
    /// Gets or sets the Parameters property value
    /// </summary>
    [DataMember]
    public string Parameters { get; set; }
}
