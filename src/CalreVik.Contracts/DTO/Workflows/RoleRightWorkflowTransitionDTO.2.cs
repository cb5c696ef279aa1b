using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Workflows;

/// <summary>
/// Transfer object model for RoleRightWorkflowTransition entities.
/// </summary>
[DebuggerDisplay("RoleRightWorkflowTransitionDTO Id={Id}")]
[DataContract(Name = "RoleRightWorkflowTransition")]
public class RoleRightWorkflowTransitionDTO
{
    #region attributes

    /// <summary>
    /// RoleRightWorkflowTransition identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// Role foreign key
    /// </summary>
    [DataMember]
    public Int64? RoleId { get; set; }

    /// <summary>
    /// Transition foreign key.
    /// </summary>
    [DataMember]
    public Int64? TransitionId { get; set; }

    /// <summary>
    /// Right granted.
    /// </summary>
    [DataMember]
    public Boolean AllowExecution { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of RoleRightWorkflowTransitionDTO.
    /// </summary>
    public RoleRightWorkflowTransitionDTO()
    {
    }

    #endregion constructors
}
