namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Defines which actions must be run when executing a transition
/// </summary>
[DebuggerDisplay("TransitionActionDTO Id={Id}")]
[DataContract(Name = "TransitionAction")]
public class TransitionActionDTO
{
    /// <summary>
    /// Unique identifier of the TransitionAction
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the TransitionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> TransitionId { get; set; }
    /// <summary>
    /// Gets or sets the ActionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> ActionId { get; set; }
    /// <summary>
    /// Gets or sets the ExecutionOrder property value
    /// </summary>
    [DataMember]
    public Nullable<int> ExecutionOrder { get; set; }
}
