namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Holds the different states a Metadata or an Association had 
/// </summary>
[DebuggerDisplay("MetadataStatesHistoryDTO Id={Id}")]
[DataContract(Name = "MetadataStatesHistory")]
public class MetadataStatesHistoryDTO
{
    /// <summary>
    /// Unique identifier of the MetadataStatesHistory
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the StateId property value
    /// </summary>
    [DataMember]
    public Nullable<long> StateId { get; set; }
    /// <summary>
    /// Gets or sets the MetadataId property value
    /// </summary>
    [DataMember]
    public Nullable<long> MetadataId { get; set; }
    /// <summary>
    /// Gets or sets the AssociationId property value
    /// </summary>
    [DataMember]
    public Nullable<long> AssociationId { get; set; }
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
    /// <summary>
    /// Gets or sets the AutomaticTransition property value
    /// </summary>
    [DataMember]
    public bool AutomaticTransition { get; set; }
}
