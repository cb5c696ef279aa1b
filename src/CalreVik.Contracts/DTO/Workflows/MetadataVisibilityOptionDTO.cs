namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Defines each visibility option that can be assigned to a metadata depending on its state
/// </summary>
[DebuggerDisplay("MetadataVisibilityOptionDTO Id={Id}")]
[DataContract(Name = "MetadataVisibilityOption")]
public class MetadataVisibilityOptionDTO
{
    /// <summary>
    /// Unique identifier of the MetadataVisibilityOption
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the InternalName property value
    /// </summary>
    [DataMember]
    public string InternalName { get; set; }
    /// <summary>
    /// Gets or sets the InternalDescription property value
    /// </summary>
    [DataMember]
    public string InternalDescription { get; set; }
    /// <summary>
    /// Gets or sets the DisplayOrder property value
    /// </summary>
    [DataMember]
    public Nullable<int> DisplayOrder { get; set; }
}
