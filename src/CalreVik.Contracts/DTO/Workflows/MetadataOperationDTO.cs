namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Holds the different possible operations run on Metadata
/// </summary>
[DebuggerDisplay("MetadataOperationDTO Id={Id}")]
[DataContract(Name = "MetadataOperation")]
public class MetadataOperationDTO
{
    /// <summary>
    /// Unique identifier of the MetadataOperation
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
