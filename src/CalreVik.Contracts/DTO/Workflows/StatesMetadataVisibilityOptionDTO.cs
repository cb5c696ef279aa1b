namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Defines the visibility options that can be assigned to a metadata based upon its state
/// </summary>
[DebuggerDisplay("StatesMetadataVisibilityOptionDTO Id={Id}")]
[DataContract(Name = "StatesMetadataVisibilityOption")]
public class StatesMetadataVisibilityOptionDTO
{
    /// <summary>
    /// Unique identifier of the StatesMetadataVisibilityOption
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the StateId property value
    /// </summary>
    [DataMember]
    public Nullable<long> StateId { get; set; }
    /// <summary>
    /// Gets or sets the MetadataVisibilityOptionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> MetadataVisibilityOptionId { get; set; }
}
