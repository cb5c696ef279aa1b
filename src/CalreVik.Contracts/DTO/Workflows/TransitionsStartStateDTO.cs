namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Links a transition to one of its possible start state.
/// </summary>
[DebuggerDisplay("TransitionsStartStateDTO Id={Id}")]
[DataContract(Name = "TransitionsStartState")]
public class TransitionsStartStateDTO
{
    /// <summary>
    /// Unique identifier of the TransitionsStartState
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the StateId property value
    /// </summary>
    [DataMember]
    public Nullable<long> StateId { get; set; }
    /// <summary>
    /// Gets or sets the TransitionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> TransitionId { get; set; }
}
