namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// A transition from a state to another
/// </summary>
[DebuggerDisplay("TransitionDTO Id={Id}")]
[DataContract(Name = "Transition")]
public class TransitionDTO
{
    /// <summary>
    /// Unique identifier of the Transition
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the ArrivalStateId property value
    /// </summary>
    [DataMember]
    public Nullable<long> ArrivalStateId { get; set; }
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
    /// Gets or sets the IsStart property value
    /// </summary>
    [DataMember]
    public bool IsStart { get; set; }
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
    /// Gets or sets the DeleteTime property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> DeleteTime { get; set; }
    /// <summary>
    /// Gets or sets the DeleteUserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> DeleteUserId { get; set; }
}
