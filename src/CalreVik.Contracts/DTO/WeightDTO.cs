namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Weight
/// </summary>
[DebuggerDisplay("WeightDTO Id={Id}")]
[DataContract(Name = "Weight")]
public class WeightDTO
{
    /// <summary>
    /// Unique identifier of the Weight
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
    /// <summary>
    /// Gets or sets the IsDefault property value
    /// </summary>
    [DataMember]
    public bool IsDefault { get; set; }
    /// <summary>
    /// Gets or sets the IsVisible property value
    /// </summary>
    [DataMember]
    public bool IsVisible { get; set; }
}
