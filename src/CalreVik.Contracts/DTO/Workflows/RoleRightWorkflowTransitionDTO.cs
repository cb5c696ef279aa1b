namespace CalreVik.Contracts.DTO.Workflows;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Links a user role with a tansition to give the right or not for executing this transition
/// </summary>
[DebuggerDisplay("RoleRightWorkflowTransitionDTO Id={Id}")]
[DataContract(Name = "RoleRightWorkflowTransition")]
public class RoleRightWorkflowTransitionDTO
{
    /// <summary>
    /// Unique identifier of the RoleRightWorkflowTransition
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the RoleId property value
    /// </summary>
    [DataMember]
    public Nullable<long> RoleId { get; set; }
    /// <summary>
    /// Gets or sets the TransitionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> TransitionId { get; set; }
    /// <summary>
    /// Gets or sets the AllowExecution property value
    /// </summary>
    [DataMember]
    public bool AllowExecution { get; set; }
}
