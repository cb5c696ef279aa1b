namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Keeps a trace of the executed actions
/// </summary>
[DebuggerDisplay("ActionsHistoryDTO Id={Id}")]
[DataContract(Name = "ActionsHistory")]
public class ActionsHistoryDTO
{
    /// <summary>
    /// Unique identifier of the ActionsHistory
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the AssociationId property value
    /// </summary>
    [DataMember]
    public Nullable<long> AssociationId { get; set; }
    /// <summary>
    /// Gets or sets the MetadataId property value
    /// </summary>
    [DataMember]
    public Nullable<long> MetadataId { get; set; }
    /// <summary>
    /// Gets or sets the ActionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> ActionId { get; set; }
    /// <summary>
    /// Gets or sets the Status property value
    /// </summary>
    [DataMember]
    public Nullable<int> Status { get; set; }
    /// <summary>
    /// Gets or sets the Message property value
    /// </summary>
    [DataMember]
    public string Message { get; set; }
    /// <summary>
    /// Gets or sets the CreationTime property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> CreationTime { get; set; }
    /// <summary>
    /// Gets or sets the CreationUserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> CreationUserId { get; set; }
}
